/*
 * Concrete UIText backed by a legacy Unity Text component on the same GameObject:
 * FindTextComponent caches it during Initialize, and each property reads or writes the matching
 * Text field directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CyleBex.UI
{
	public class UIUnityText : UIText
	{
		#region Public Properties
		/// <summary>
		/// Null until Initialize has run, so the forwarding properties below need initialization
		/// first. Virtual so a subclass can supply a different Text without using this setter.
		/// </summary>
		public virtual Text UnityText { get; private set; } = null;
		public override Graphic Graphic
		{
			get { return UnityText; }
		}

		#region HasTextComponent
		public override bool HasTextComponent
		{
			// Unity's object-to-bool conversion makes a missing or destroyed Text report false.
			get { return UnityText; }
		}
		#endregion
		#region Text
		public override string Text
		{
			get { return UnityText.text; }
			set { UnityText.text = value; }
		}
		#endregion
		#region Size
		public override int Size
		{
			get { return UnityText.fontSize; }
			set { UnityText.fontSize = value; }
		}
		#endregion
		#region Layout
		#region Alignment
		public override TextAnchor Alignment
		{
			get { return UnityText.alignment; }
			set { UnityText.alignment = value; }
		}
		#endregion
		#region AlignByGeometry
		public override bool AlignByGeometry
		{
			get { return UnityText.alignByGeometry; }
			set { UnityText.alignByGeometry = value; }
		}
		#endregion
		#region HorizontalOverflow
		public override HorizontalWrapMode HorizontalOverflow
		{
			get { return UnityText.horizontalOverflow; }
			set { UnityText.horizontalOverflow = value; }
		}
		#endregion
		#region VerticalOverflow
		public override VerticalWrapMode VerticalOverflow
		{
			get { return UnityText.verticalOverflow; }
			set { UnityText.verticalOverflow = value; }
		}
		#endregion
		#region Best Fit
		#region BestFit
		/// <summary>
		/// Maps to Text.resizeTextForBestFit; BestFitMaxSize and BestFitMinSize below bound the
		/// font size used while it is on.
		/// </summary>
		public override bool BestFit
		{
			get { return UnityText.resizeTextForBestFit; }
			set { UnityText.resizeTextForBestFit = value; }
		}
		#endregion
		#region BestFitMaxSize
		public override int BestFitMaxSize
		{
			get { return UnityText.resizeTextMaxSize; }
			set { UnityText.resizeTextMaxSize = value; }
		}
		#endregion
		#region BestFitMinSize
		public override int BestFitMinSize
		{
			get { return UnityText.resizeTextMinSize; }
			set { UnityText.resizeTextMinSize = value; }
		}
		#endregion
		#endregion
		#endregion
		#region Appearance
		#region Color
		public override Color Color
		{
			get { return UnityText.color; }
			set { UnityText.color = value; }
		}
		#endregion
		#endregion
		#endregion

		#region Search Methods
		protected override void FindTextComponent()
		{
			// Searches only this GameObject, not its children.
			UnityText = GetComponent<Text>();
		}
		#endregion
	}
}
