/*
 * Button that flips an on/off state on each click: Initialize hooks the Button's click to Toggle,
 * which flips IsToggled, raises OnToggled and shows whichever of the on and off graphics matches.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CyleBex.UI
{
	public class UIToggleButton : UIButton
	{
		#region Public Variables
		public OnToggleStateChangedEvent OnToggled;
		#endregion

		#region Public Properties
		public RectTransform OnGraphic { get; private set; } = null;
		public RectTransform OffGraphic { get; private set; } = null;
		public bool IsToggled { get; private set; }
		public bool Toggleable { get { return Button.interactable; } set { Button.interactable = value; } }
		#endregion

		#region Initialization
		public override void Initialize()
		{
			base.Initialize();

			// Every toggle button starts on, and OnToggled is created fresh here, so listeners
			// added before Initialize are lost.
			IsToggled = true;
			OnToggled = new OnToggleStateChangedEvent();

			this.Button.onClick.AddListener(Button_OnClick);
		}
		#endregion

		#region Toggling Methods
		/// <summary>
		/// Refuses with a warning when the Button is not interactable, leaving state and graphics
		/// unchanged.
		/// </summary>
		public virtual void Toggle()
		{
			if (!Toggleable)
			{
				Debug.LogWarning("[UIToggleButton] Toggle called, but Toggleable is false. Ignoring Toggle call...", this);
				return;
			}
			IsToggled = !IsToggled;
			OnToggled.Invoke(IsToggled);
			UpdateVisualState();
		}
		#endregion

		#region Event Methods
		protected virtual void Button_OnClick()
		{
			Toggle();
		}
		#endregion

		#region Graphic Setter Methods
		/// <summary>
		/// Graphics not yet assigned are skipped.
		/// </summary>
		protected virtual void UpdateVisualState()
		{
			if (OnGraphic != null) { OnGraphic.gameObject.SetActive(IsToggled); }
			if (OffGraphic != null) { OffGraphic.gameObject.SetActive(!IsToggled); }
		}
		public virtual void SetOnGraphic(RectTransform graphic)
		{
			OnGraphic = graphic;
			UpdateVisualState();
		}
		public virtual void SetOffGraphic(RectTransform graphic)
		{
			OffGraphic = graphic;
			UpdateVisualState();
		}


		/// <summary>
		/// Unlike Toggle, this sets the state silently: OnToggled is not raised, and an unchanged
		/// value does nothing.
		/// </summary>
		public virtual void SetToggledState(bool toggled)
		{
			if (toggled == IsToggled) { return; }
			IsToggled = toggled;
			UpdateVisualState();
		}
		#endregion

		#region Events
		[System.Serializable]
		public class OnToggleStateChangedEvent : UnityEvent<bool> { }
		#endregion
	}
}
