// Stand-in for UnityEngine (Unity engine): Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool awoken, enabledState, started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }
		public override string name
		{
			get { return ReferenceEquals(m_GameObject, null) ? "" : m_GameObject.name; }
			set { if (!ReferenceEquals(m_GameObject, null)) m_GameObject.name = value; }
		}
		public bool CompareTag(string t) { return m_GameObject.CompareTag(t); }

		/// <summary>Whether messages like Update run: Behaviours override with their enabled flag.</summary>
		internal virtual bool EnabledFlag { get { return true; } }

		internal override void DestroyNow()
		{
			if (this is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			Engine.DestroyComponent(this, true);
		}

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { m_GameObject.GetComponentsInChildren(includeInactive, result); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(false); }
		public T GetComponentInParent<T>(bool includeInactive) { return m_GameObject.GetComponentInParent<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Engine.Sync(this);
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && !ReferenceEquals(m_GameObject, null) && m_GameObject.activeInHierarchy; } }
		internal override bool EnabledFlag { get { return m_Enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// A null routine is logged here and gives null, unlike Unity, which throws a
			// NullReferenceException.
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			Engine.Advance(co);
			return co;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Messages.Find(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			Coroutine co = StartCoroutine(e);
			if (co != null) co.methodName = methodName;
			return co;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Engine.coroutines) if (ReferenceEquals(co.owner, this)) co.done = true;
		}
	}

	public class ScriptableObject : Object
	{
		internal bool awoken, enabledState;

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.RegisterScriptable(so);
			return so;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (enabledState) { enabledState = false; Messages.Call(this, "OnDisable"); }
			if (awoken) Messages.Call(this, "OnDestroy");
			destroyed = true;
		}
	}
}
