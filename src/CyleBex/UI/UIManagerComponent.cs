/*
 * Base for builders that hold a UI manager and an optional parent transform, both fixed at
 * construction, and create their UI in BuildComponent; the non-generic form fixes the manager type
 * to UIManager.
 */
using UnityEngine;

namespace CyleBex.UI
{
	public abstract class UIManagerComponent<TManager> where TManager : UIManager
	{
		#region Constructors
		public UIManagerComponent(TManager manager, RectTransform parent = null)
		{
			Manager = manager;
			Parent = parent;
		}
		#endregion

		#region Protected Properties
		protected TManager Manager { get; private set; } = null;
		protected RectTransform Parent { get; private set; } = null;
		#endregion


		#region Abstract Methods
		public abstract void BuildComponent();
		#endregion
	}
	public abstract class UIManagerComponent : UIManagerComponent<UIManager>
	{
		public UIManagerComponent(UIManager manager, RectTransform parent = null) : base(manager, parent) { }
	}
}
