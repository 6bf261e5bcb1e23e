// Stand-in for UnityEngine (Unity engine): Object (identity, destroyed-as-null, Destroy, Find, Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int m_InstanceID = ++nextId;
		string m_Name = "";
		internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o)
		{
			Object other = o as Object;
			if (o != null && ReferenceEquals(other, null)) return false;
			return this == other;
		}
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys now: runs OnDisable/OnDestroy where they apply. Stand-ins may extend it.</summary>
		internal virtual void DestroyNow() { destroyed = true; }

		/// <summary>Copy used by Instantiate for objects that are neither GameObjects, Components nor
		/// ScriptableObjects (materials and the like). Stand-ins may override for deep copies.</summary>
		internal virtual Object InstantiateCopy()
		{
			Object o = (Object)MemberwiseClone();
			o.m_InstanceID = ++nextId;
			o.destroyed = false;
			return o;
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// allowDestroyingAssets is ignored, so any object is destroyed. Unity refuses to
			// destroy an asset with an error unless the flag is true.
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).gameObject;
			if (IsNull(go)) return;
			if (!ReferenceEquals(go.transform.parent, null))
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.sceneHandle = SceneManagement.SceneManager.DontDestroyHandle;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T), false); }
		public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return (T)FindObjectOfType(typeof(T), includeInactive); }
		public static Object FindObjectOfType(Type type) { return FindObjectOfType(type, false); }
		public static Object FindObjectOfType(Type type, bool includeInactive)
		{
			List<Object> l = Find(type, includeInactive, true);
			return l.Count > 0 ? l[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			List<Object> l = Find(typeof(T), includeInactive, false);
			T[] r = new T[l.Count];
			for (int i = 0; i < r.Length; i++) r[i] = (T)l[i];
			return r;
		}
		public static Object[] FindObjectsOfType(Type type) { return Find(type, false, false).ToArray(); }
		public static Object[] FindObjectsOfType(Type type, bool includeInactive) { return Find(type, includeInactive, false).ToArray(); }

		static List<Object> Find(Type type, bool includeInactive, bool first)
		{
			List<Object> r = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in Engine.gameObjects)
					if (!go.destroyed && (includeInactive || go.activeInHierarchy)) { r.Add(go); if (first) break; }
				return r;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				foreach (ScriptableObject so in Engine.scriptables)
					if (!so.destroyed && type.IsInstanceOfType(so)) { r.Add(so); if (first) break; }
				return r;
			}
			// Every other type, Object itself included, is matched against components only. So
			// FindObjectsOfType(typeof(Object)) finds no GameObjects or ScriptableObjects here,
			// whereas Unity returns all loaded objects of that type.
			foreach (Component c in Engine.components)
			{
				if (c.destroyed || !type.IsInstanceOfType(c)) continue;
				if (!includeInactive && !c.gameObject.activeInHierarchy) continue;
				r.Add(c);
				if (first) break;
			}
			return r;
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Instantiate(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, false, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Instantiate(original, parent, false, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }
	}
}
