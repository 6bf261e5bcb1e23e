/*
 * Top-level UI element whose Show and Hide also set the application's target frame rate and fire
 * OnShown or OnHidden.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CyleBex.UI
{
	public class UIScreen : UIElement
	{
		#region Public Variables
		[Header("Prefab References")]
		public UIText Title;
		public RectTransform ContentArea;

		[Header("Events")]
		[Tooltip("Called when the screen is shown")]
		public UnityAction OnShown;
		[Tooltip("Called when the screen is hidden")]
		public UnityAction OnHidden;

		[HideInInspector]
		public int TargetFramerate = 30;
		#endregion

		public void SetTitleText(string text)
		{
			if (Title != null) { Title.Text = text; }
		}

		/// <summary>
		/// The guard is repeated before base.Show so the frame rate and OnShown change only on an
		/// actual hidden-to-shown transition.
		/// </summary>
		public override void Show()
		{
			if (Shown) { return; }
			base.Show();

			if (Application.targetFrameRate != TargetFramerate) { Application.targetFrameRate = TargetFramerate; }
			if (OnShown != null) { OnShown(); }
		}
		public override void Hide()
		{
			if (!Shown) { return; }
			base.Hide();

			// Hiding always sets 60 frames per second, whatever rate was in effect before Show.
			if (Application.targetFrameRate != 60) { Application.targetFrameRate = 60; }
			if (OnHidden != null) { OnHidden(); }
		}
	} 
}
