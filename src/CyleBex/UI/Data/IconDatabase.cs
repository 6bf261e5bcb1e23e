using System.Collections.Generic;
using UnityEngine;

namespace CyleBex.UI.Data
{
	/// <summary>
	/// The UI's icon sprites, looked up by sprite name (Constants.UI.Icons).
	/// </summary>
	[CreateAssetMenu(fileName = "Icon Database", menuName = "UI/Icon Database")]
	public class IconDatabase : ScriptableObject
	{
		[Tooltip("The icons; each is found by its sprite's name")]
		public Sprite[] Icons;

		private Dictionary<string, Sprite> nameToIcon;

		/// <summary>
		/// Builds the name lookup from Icons; a later call rebuilds it. A repeated name keeps the
		/// last sprite.
		/// </summary>
		public void Initialize()
		{
			nameToIcon = new Dictionary<string, Sprite>();
			for (int i = 0; i < Icons.Length; i++)
			{
				nameToIcon[Icons[i].name] = Icons[i];
			}
		}

		/// <summary>
		/// An unknown name is logged and gives null.
		/// </summary>
		public Sprite GetIcon(string name)
		{
			Sprite icon;
			if (name == null || !nameToIcon.TryGetValue(name, out icon))
			{
				Debug.LogErrorFormat(this, "[IconDatabase] No icon named \"{0}\"!", name);
				return null;
			}
			return icon;
		}
	}
}
