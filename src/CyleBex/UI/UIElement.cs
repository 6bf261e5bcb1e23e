/*
 * Base for every UI component here: it initializes once on Awake unless already initialized, shows
 * and hides by toggling its GameObject, and keeps a notification count that propagates upward
 * through navigation parents. Notify and ResetNotify change this element's count by one and then
 * recurse into each parent, so a parent's count includes the notifications raised on its
 * descendants. The optional icon is active exactly while the count is non-zero.
 */
using CyleBex.Core.Interfaces;
using System.Collections.Generic;
using UnityEngine;

namespace CyleBex.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class UIElement : MonoBehaviour, IInitializable
	{
		#region Public Variables
		public string Style;
		public RectTransform NotificationIcon;
		#endregion

		#region Public Properties
		public bool IsInitialized { get; private set; } = false;
		public RectTransform RectTransform { get { return (RectTransform)transform; } }
		public bool Shown { get { return gameObject.activeSelf; } }

		public uint Notifications { get; private set; } = 0;
		public bool IsNotifying { get { return (Notifications != 0); } }
		public List<UIElement> NavigationParents { get; private set; } = null;
		public int NavigationParentCount { get { return (NavigationParents == null) ? 0 : NavigationParents.Count; } }
		#endregion


		#region Initialization
		protected virtual void Awake()
		{
			if (!IsInitialized) { Initialize(); }
		}
		public virtual void Initialize()
		{
			IsInitialized = true;
			Notifications = 0;
		}
		#endregion

		#region Hiding / Showing Helper Methods
		public virtual void Show()
		{
			if (Shown) { return; }
			gameObject.SetActive(true);
		}
		public virtual void Hide()
		{
			if (!Shown) { return; }
			gameObject.SetActive(false);
		}
		#endregion

		#region Notification Methods
		public virtual void AddNavParent(UIElement parent)
		{
			if (NavigationParents == null) { NavigationParents = new List<UIElement>(); }
			else if (NavigationParents.Contains(parent))
			{
				Debug.LogError("[UIElement](AddNavParent) Provided parent is already in this element's navigation parents list");
				return;
			}
			NavigationParents.Add(parent);
		}
		protected virtual void UpdateNotificationIcon()
		{
			if (NotificationIcon && NotificationIcon.gameObject.activeSelf != IsNotifying)
			{
				NotificationIcon.gameObject.SetActive(IsNotifying);
			}
		}
		/// <summary>
		/// Example: a child with two parents, each at 0, goes to 1 and so does each parent; a
		/// second child sharing one of those parents then raises that parent to 2.
		/// </summary>
		public virtual void Notify()
		{
			Notifications++;
			for (int i = 0; i < NavigationParentCount; i++)
			{
				NavigationParents[i].Notify();
			}
			UpdateNotificationIcon();
		}
		/// <summary>
		/// At zero this logs and returns before touching the parents, so their counts stay
		/// unchanged.
		/// </summary>
		public virtual void ResetNotify()
		{
			if (!IsNotifying) { Debug.LogError("[UIElement](ResetNotify) Element does not have any notifications to reset!"); return; }
			Notifications--;
			for (int i = 0; i < NavigationParentCount; i++)
			{
				NavigationParents[i].ResetNotify();
			}
			UpdateNotificationIcon();
		}
		#endregion
	} 
}
