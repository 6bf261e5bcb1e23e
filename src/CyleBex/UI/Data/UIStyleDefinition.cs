using System;
using UnityEngine;

namespace CyleBex.UI.Data
{
	/// <summary>
	/// A named UI style: the prefab of each element kind that UIManager clones for it. A style may
	/// leave a prefab empty; building that element kind in the style is then logged as an error.
	/// </summary>
	[Serializable]
	public class UIStyleDefinition
	{
		[Tooltip("The name this style is looked up by")]
		public string Name;
		public UIScreen Screen;
		public UIText Text;
		public UIButton Button;
		public UIImage Image;
	}
}
