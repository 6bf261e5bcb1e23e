/*
 * Wraps a Unity Button: Initialize caches the required Button component before the base step marks
 * the element initialized.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace CyleBex.UI
{
	[RequireComponent(typeof(Button))]
	public class UIButton : UIElement
	{
		#region Public Properties
		public Button Button { get; private set; }
		#endregion


		#region Initialization
		public override void Initialize()
		{
			Button = GetComponent<Button>();
			base.Initialize();
		}
		#endregion
	} 
}
