// Stand-in for UnityEngine (Unity engine): Object.Instantiate's copy of serialized state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		sealed class RefEq : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool usePose, Vector3 pos, Quaternion rot)
		{
			if (ReferenceEquals(original, null) || original.destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject)
			{
				ScriptableObject n = (ScriptableObject)Activator.CreateInstance(original.GetType(), true);
				var m = new Dictionary<Object, Object>(new RefEq());
				m[original] = n;
				CopyFields(original, n, m, 0);
				n.name = original.name + "(Clone)";
				Engine.RegisterScriptable(n);
				return n;
			}
			GameObject srcGo = original as GameObject;
			if (ReferenceEquals(srcGo, null) && original is Component) srcGo = ((Component)original).gameObject;
			if (ReferenceEquals(srcGo, null))
			{
				Object c = original.InstantiateCopy();
				c.name = original.name + "(Clone)";
				return c;
			}

			var map = new Dictionary<Object, Object>(new RefEq());
			GameObject root;
			Engine.wakeSuspended++;
			try
			{
				root = CloneTree(srcGo, map);
				foreach (var kv in new List<KeyValuePair<Object, Object>>(map))
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map, 0);
				root.name = srcGo.name + "(Clone)";
				if (!ReferenceEquals(parent, null))
				{
					root.transform.SetParent(parent, false);
					if (worldSpace)
					{
						root.transform.position = srcGo.transform.position;
						root.transform.rotation = srcGo.transform.rotation;
					}
				}
				if (usePose)
				{
					root.transform.position = pos;
					root.transform.rotation = rot;
				}
			}
			finally { Engine.wakeSuspended--; }
			Engine.SyncTree(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, src.transform.GetType(), true);
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.activeRaw = src.activeSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.CopyLocalFrom(src.transform);
			foreach (Component c in src.components)
			{
				if (c.destroyed || c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = dst;
				dst.components.Add(n);
				Engine.components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in src.transform.children)
			{
				GameObject cc = CloneTree(ch.gameObject, map);
				cc.transform.m_Parent = dst.transform;
				dst.transform.children.Add(cc.transform);
			}
			return dst;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		// Copies the serialized fields of src (a Unity object, a serializable class or a boxed struct) into dst.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f)) continue;
					object v;
					if (TryCopy(f.GetValue(src), f.FieldType, map, depth, out v)) f.SetValue(dst, v);
				}
			}
		}

		static bool IsSystemType(Type t)
		{
			return t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"));
		}

		static bool TryCopy(object v, Type declared, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = null;
			if (depth > 10 || typeof(Delegate).IsAssignableFrom(declared)) return false;
			// A null field is copied as null, unlike Unity, whose serializer cannot store null for
			// a plain serializable class and gives the clone a new instance there.
			if (v == null) return !typeof(Events.UnityEventBase).IsAssignableFrom(declared);
			Type vt = v.GetType();
			if (v is Object)
			{
				Object m;
				copy = map.TryGetValue((Object)v, out m) ? m : v;
				return true;
			}
			if (v is Delegate) return false;
			// Each UnityEvent field gets a new empty event, so the clone has no listeners, unlike
			// Unity, which keeps an event's serialized persistent listeners in the clone.
			if (v is Events.UnityEventBase) { copy = Activator.CreateInstance(vt, true); return true; }
			if (vt.IsPrimitive || vt.IsEnum || v is string || v is decimal) { copy = v; return true; }
			if (vt.IsArray)
			{
				if (vt.GetArrayRank() != 1) return false;
				Array a = (Array)v;
				Type et = vt.GetElementType();
				Array na = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (TryCopy(a.GetValue(i), et, map, depth + 1, out e)) na.SetValue(e, i);
				}
				copy = na;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = vt.GetGenericArguments()[0];
				IList nl = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)v)
				{
					object e;
					nl.Add(TryCopy(item, et, map, depth + 1, out e) ? e : null);
				}
				copy = nl;
				return true;
			}
			if (vt.IsValueType)
			{
				copy = v; // a boxed copy already
				if (vt.IsSerializable && !IsSystemType(vt) && vt.Namespace != "UnityEngine") CopyFields(v, copy, map, depth + 1);
				return true;
			}
			if (vt.IsSerializable && !IsSystemType(vt))
			{
				object n;
				try { n = Activator.CreateInstance(vt, true); }
				catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(vt); }
				CopyFields(v, n, map, depth + 1);
				copy = n;
				return true;
			}
			return false;
		}
	}
}
