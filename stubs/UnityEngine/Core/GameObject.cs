// Stand-in for UnityEngine (Unity engine): GameObject (components, activation, tags, layers, scene membership).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		Transform m_Transform;
		bool m_Active = true;
		string m_Tag = "Untagged";
		internal int sceneHandle;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, typeof(Transform), true) { }
		public GameObject(string name, params Type[] components) : this(name, typeof(Transform), true)
		{
			if (components != null) foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, Type transformType, bool register)
		{
			this.name = name;
			sceneHandle = SceneManagement.SceneManager.ActiveHandle;
			Transform t = (Transform)Activator.CreateInstance(transformType, true);
			t.m_GameObject = this;
			components.Add(t);
			m_Transform = t;
			Engine.gameObjects.Add(this);
			Engine.components.Add(t);
		}

		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any integer is stored as the layer, unlike Unity, which logs an error for a layer
		/// outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
		/// in the project's tag list.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// An undefined tag just compares as unequal here, unlike Unity, which also logs an error
		/// that the tag is not defined.
		/// </summary>
		public bool CompareTag(string t) { return m_Tag == t; }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
				{
					GameObject g = t.m_GameObject;
					if (!g.m_Active || g.destroyed) return false;
				}
				return true;
			}
		}
		internal bool activeRaw { get { return m_Active; } set { m_Active = value; } }

		public void SetActive(bool value)
		{
			if (m_Active == value || destroyed) return;
			m_Active = value;
			Engine.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (destroyed) return null;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1 })
					if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(m_Transform is RectTransform)) MakeRectTransform();
				return m_Transform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			components.Add(c);
			Engine.components.Add(c);
			Engine.Sync(c);
			return c;
		}

		// Replaces the Transform by a RectTransform in place, keeping parent, children and local values.
		void MakeRectTransform()
		{
			Transform old = m_Transform;
			RectTransform rt = new RectTransform();
			rt.m_GameObject = this;
			rt.m_Parent = old.m_Parent;
			if (!ReferenceEquals(old.m_Parent, null))
			{
				List<Transform> sib = old.m_Parent.children;
				sib[sib.IndexOf(old)] = rt;
			}
			rt.children.AddRange(old.children);
			foreach (Transform ch in rt.children) ch.m_Parent = rt;
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			components[components.IndexOf(old)] = rt;
			m_Transform = rt;
			rt.localPosition = old.m_LocalPosition;
			old.destroyed = true;
			Engine.components.Add(rt);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			GetComponents(l);
			return l.ToArray();
		}
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in components) if (!c.destroyed && c is T) results.Add((T)(object)c);
		}
		public Component[] GetComponents(Type type)
		{
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> into, bool first)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (!c.destroyed && type.IsInstanceOfType(c)) { into.Add(c); if (first) return; }
			foreach (Transform ch in go.m_Transform.children)
			{
				Collect(ch.m_GameObject, type, includeInactive, into, first);
				if (first && into.Count > 0) return;
			}
		}
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> l = new List<Component>();
			Collect(this, type, includeInactive, l, true);
			return l.Count > 0 ? l[0] : null;
		}
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			GetComponentsInChildren(includeInactive, l);
			return l.ToArray();
		}
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			List<Component> l = new List<Component>();
			Collect(this, typeof(T), includeInactive, l, false);
			result.Clear();
			foreach (Component c in l) result.Add((T)(object)c);
		}
		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
		public T GetComponentInParent<T>(bool includeInactive)
		{
			T[] all = GetComponentsInParent<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
			{
				GameObject g = t.m_GameObject;
				if (!includeInactive && !g.activeInHierarchy) continue;
				foreach (Component c in g.components) if (!c.destroyed && c is T) l.Add((T)(object)c);
			}
			return l.ToArray();
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform ch in m_Transform.children.ToArray()) ch.m_GameObject.DestroyNow();
			for (int i = components.Count - 1; i >= 0; i--)
				if (i < components.Count) Engine.DestroyComponent(components[i], false);
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			Transform p = m_Transform.m_Parent;
			if (!ReferenceEquals(p, null)) { p.children.Remove(m_Transform); m_Transform.m_Parent = null; }
		}
	}
}
