/*
 * Text element drawn as two legacy Text components, a foreground and a shadow behind it, kept in
 * step: every setter except Color writes both, and every getter reads the foreground. The two
 * references come from the inspector or, when either is missing, from a child search during
 * Initialize. Because it also runs in edit mode, Update moves the shadow whenever the X or Y
 * offset slider changes, scaled by the font size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CyleBex.UI
{
	[ExecuteInEditMode]
	internal class UIUnityTextDropshadow : UIUnityText
	{
		#region Private Variables
		[SerializeField] private Text foregroundText;
		[SerializeField] private Text backgroundText;
		#endregion

		#region Public Variables
		[Range(0, 1)] public float XOffset = 0;
		/// <summary>
		/// Last applied offsets, which Update compares against. Both start at 0, so zero slider
		/// values trigger no repositioning.
		/// </summary>
		private float currentXOffset;
		[Range(0, 1)] public float YOffset = 0;
		private float currentYOffset;
		#endregion

		#region Public Properties
		public Text ForegroundText { get { return foregroundText; } }
		public Text BackgroundText { get { return backgroundText; } }
		/// <summary>
		/// Overrides the base getter, so the base's cached field stays null and callers of
		/// UnityText get the foreground.
		/// </summary>
		public override Text UnityText
		{
			get
			{ return ForegroundText; }
		}
		public override Graphic Graphic
		{
			get
			{ return ForegroundText; }
		}
		public override bool HasTextComponent
		{
			get { return ForegroundText && BackgroundText; }
		}
		public override string Text
		{
			get { return ForegroundText.text; }
			set
			{
				ForegroundText.text = value;
				BackgroundText.text = value;
			}
		}
		public override int Size
		{
			get { return ForegroundText.fontSize; }
			set
			{
				ForegroundText.fontSize = value;
				BackgroundText.fontSize = value;
			}
		}
		#region Layout
		public override TextAnchor Alignment
		{
			get { return ForegroundText.alignment; }
			set
			{
				ForegroundText.alignment = value;
				BackgroundText.alignment = value;
			}
		}
		public override bool AlignByGeometry
		{
			get { return ForegroundText.alignByGeometry; }
			set
			{
				ForegroundText.alignByGeometry = value;
				BackgroundText.alignByGeometry = value;
			}
		}
		public override HorizontalWrapMode HorizontalOverflow
		{
			get { return ForegroundText.horizontalOverflow; }
			set
			{
				ForegroundText.horizontalOverflow = value;
				BackgroundText.horizontalOverflow = value;
			}
		}
		public override VerticalWrapMode VerticalOverflow
		{
			get { return ForegroundText.verticalOverflow; }
			set
			{
				ForegroundText.verticalOverflow = value;
				BackgroundText.verticalOverflow = value;
			}
		}
		#region Best Fit
		public override bool BestFit
		{
			get { return ForegroundText.resizeTextForBestFit; }
			set
			{
				ForegroundText.resizeTextForBestFit = value;
				BackgroundText.resizeTextForBestFit = value;
			}
		}
		public override int BestFitMaxSize
		{
			get { return ForegroundText.resizeTextMaxSize; }
			set
			{
				ForegroundText.resizeTextMaxSize = value;
				BackgroundText.resizeTextMaxSize = value;
			}
		}
		public override int BestFitMinSize
		{
			get { return ForegroundText.resizeTextMinSize; }
			set
			{
				ForegroundText.resizeTextMinSize = value;
				BackgroundText.resizeTextMinSize = value;
			}
		}
		#endregion
		#endregion
		#region Appearance
		public override Color Color
		{
			get { return ForegroundText.color; }
			// Only the foreground takes the color, so the shadow keeps its own.
			set { ForegroundText.color = value; }
		}
		#endregion
		#endregion


		#region Search Methods
		protected override void FindTextComponent()
		{
			// GetComponentsInChildren covers this object and its active children, so exactly two
			// Text components may exist across them; the first in hierarchy order becomes the
			// shadow.
			if (!HasTextComponent)
			{
				var texts = GetComponentsInChildren<Text>();
				if (texts.Length != 2)
				{
					Debug.LogError("Unexpected number of Text components attached to UnityTextDropshadow", this);
					return;
				}
				backgroundText = texts[0];
				foregroundText = texts[1];
			}
		}
		#endregion

		private void Update()
		{
			if (BackgroundText && ForegroundText && (XOffset != currentXOffset || YOffset != currentYOffset)) { UpdateOffset(); }
		}

		/// <summary>
		/// Example: Size 20, XOffset 0.5 and YOffset 0.25 put the shadow at x 5 and y -5, so it
		/// moves right and down as the sliders rise.
		/// </summary>
		private void UpdateOffset()
		{
			Debug.Log("Updating offset");
			BackgroundText.rectTransform.SetXPos(XOffset * Size / 2);
			BackgroundText.rectTransform.SetYPos(-YOffset * Size);
			currentXOffset = XOffset;
			currentYOffset = YOffset;
		}
	}
}
