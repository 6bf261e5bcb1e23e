/*
 * UI element exposing an inspector-assigned Image for the manager to configure.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CyleBex.UI
{
	public class UIImage : UIElement
	{
		#region Public Variables
		[Tooltip("The attached image element")]
		public Image ImageElement;
		#endregion
	}
}
