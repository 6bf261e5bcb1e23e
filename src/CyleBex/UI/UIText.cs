/*
 * Abstract text element over a concrete text component: subclasses locate it in FindTextComponent
 * and forward every property to it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CyleBex.UI
{
	public abstract class UIText : UIElement
	{
		#region Public Properties
		/// <summary>
		/// Subclasses decide what counts as found; the dropshadow variant needs two texts.
		/// </summary>
		public abstract bool HasTextComponent { get; }
		public abstract string Text { get; set; }
		public abstract int Size { get; set; }
		public abstract Graphic Graphic { get; }

		// Layout
		public abstract TextAnchor Alignment { get; set; }
		public abstract bool AlignByGeometry { get; set; }
		public abstract HorizontalWrapMode HorizontalOverflow { get; set; }
		public abstract VerticalWrapMode VerticalOverflow { get; set; }
		#region Best Fit
		public abstract bool BestFit { get; set; }
		public abstract int BestFitMaxSize { get; set; }
		public abstract int BestFitMinSize { get; set; }
		#endregion

		// Appearance
		public abstract Color Color { get; set; }
		#endregion


		#region Abstract Methods
		protected abstract void FindTextComponent();
		#endregion

		#region Initialization
		/// <summary>
		/// The component is searched and checked before the base step marks the element
		/// initialized; a missing component is only logged, and initialization still completes.
		/// </summary>
		public override void Initialize()
		{
			FindTextComponent();
			CheckTextComponentFound();

			base.Initialize();
		}

		protected virtual void CheckTextComponentFound()
		{
			if (!HasTextComponent)
			{
				Debug.LogError("[UIText](Awake) Could not find any text component attached to this UIText element", this);
			}
		}
		#endregion
	}
}
