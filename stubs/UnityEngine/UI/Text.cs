// Stand-in for UnityEngine.UI (Unity UI): Text. Keeps its settings; preferred sizes are estimated from the font size,
// line spacing and word wrapping in its rect (a character is taken as half the font size wide).
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        /// <summary>Average character width as a fraction of the font size.</summary>
        public const float CharWidthFactor = 0.5f;
        /// <summary>Line height as a multiple of the font size (before line spacing).</summary>
        public const float LineHeightFactor = 1.15f;

        [SerializeField] private string m_Text = "";
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
        [SerializeField] private bool m_BestFit;
        [SerializeField] private int m_MinSize = 10;
        [SerializeField] private int m_MaxSize = 40;
        /// <summary>
        /// Unity's Text exposes this flag as supportRichText, but this stub has no property for it.
        /// </summary>
        [SerializeField] private bool m_RichText = true;
        [SerializeField] private bool m_AlignByGeometry;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
        public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
        public HorizontalWrapMode horizontalOverflow { get { return m_HorizontalOverflow; } set { m_HorizontalOverflow = value; } }
        public VerticalWrapMode verticalOverflow { get { return m_VerticalOverflow; } set { m_VerticalOverflow = value; } }
        public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }
        public int resizeTextMinSize { get { return m_MinSize; } set { m_MinSize = value; } }
        public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; } }
        public bool alignByGeometry { get { return m_AlignByGeometry; } set { m_AlignByGeometry = value; } }

        private float CharWidth { get { return m_FontSize * CharWidthFactor; } }

        private string[] Paragraphs()
        {
            string t = m_Text ?? "";
            if (m_RichText) t = Regex.Replace(t, "</?(b|i|size|color|material|quad)(=[^>]*)?>", "");
            return t.Replace("\r", "").Split('\n');
        }

        /// <summary>Width of the longest line, without wrapping.</summary>
        public virtual float preferredWidth
        {
            get
            {
                if (string.IsNullOrEmpty(m_Text)) return 0f;
                int longest = 0;
                foreach (var p in Paragraphs()) longest = Mathf.Max(longest, p.Length);
                return longest * CharWidth;
            }
        }

        /// <summary>Height of the lines after wrapping the words in the rect's width (when wrapping is on).</summary>
        public virtual float preferredHeight
        {
            get
            {
                if (string.IsNullOrEmpty(m_Text)) return 0f;
                float width = rectTransform != null ? rectTransform.rect.width : 0f;
                bool wrap = m_HorizontalOverflow == HorizontalWrapMode.Wrap && width > 0f;
                int maxChars = wrap ? Mathf.Max(1, Mathf.FloorToInt(width / CharWidth)) : int.MaxValue;
                int lines = 0;
                foreach (var p in Paragraphs()) lines += wrap ? WrappedLines(p, maxChars) : 1;
                float lineHeight = m_FontSize * LineHeightFactor;
                return lineHeight + (lines - 1) * lineHeight * m_LineSpacing;
            }
        }

        /// <summary>
        /// Unity breaks lines from the font's glyph widths, while here every character counts as
        /// one unit against maxChars and an overlong word runs on over several lines. For example,
        /// "ab cdefg" with maxChars 3 gives 3 lines: "ab" fits, "cdefg" starts a second line and
        /// its last 2 characters spill onto a third.
        /// </summary>
        private static int WrappedLines(string paragraph, int maxChars)
        {
            int lines = 1, len = 0;
            foreach (var word in paragraph.Split(' '))
            {
                int w = word.Length;
                int need = len == 0 ? w : len + 1 + w;
                if (need <= maxChars) { len = need; continue; }
                if (len > 0) { lines++; len = 0; }
                while (w > maxChars) { lines++; w -= maxChars; }
                len = w;
            }
            return lines;
        }
    }
}
