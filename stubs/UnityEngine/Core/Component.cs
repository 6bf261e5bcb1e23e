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
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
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
		public bool TryGetComponent<T>(out T component) { return m_GameObject.TryGetComponent(out component); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public void GetComponents<T>(List<T> results) { m_GameObject.GetComponents(results); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type t) { return m_GameObject.GetComponentInChildren(t, false); }
		public Component GetComponentInChildren(Type t, bool includeInactive) { return m_GameObject.GetComponentInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { m_GameObject.GetComponentsInChildren(includeInactive, result); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(false); }
		public T GetComponentInParent<T>(bool includeInactive) { return m_GameObject.GetComponentInParent<T>(includeInactive); }
		public T[] GetComponentsInParent<T>() { return m_GameObject.GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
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
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in Engine.coroutines) if (co.owner == this && co.routine == routine) co.done = true;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Engine.coroutines) if (co.owner == this && co.methodName == methodName) co.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Engine.coroutines) if (ReferenceEquals(co.owner, this)) co.done = true;
		}

		public void Invoke(string methodName, float time) { StartCoroutine(InvokeRoutine(methodName, time, -1f)).methodName = "\0" + methodName; }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { StartCoroutine(InvokeRoutine(methodName, time, repeatRate)).methodName = "\0" + methodName; }
		public void CancelInvoke() { foreach (Coroutine co in Engine.coroutines) if (co.owner == this && co.methodName != null && co.methodName.StartsWith("\0")) co.done = true; }
		public void CancelInvoke(string methodName) { StopCoroutine("\0" + methodName); }
		public bool IsInvoking(string methodName)
		{
			foreach (Coroutine co in Engine.coroutines) if (co.owner == this && !co.done && co.methodName == "\0" + methodName) return true;
			return false;
		}
		IEnumerator InvokeRoutine(string methodName, float time, float repeat)
		{
			if (time > 0f) yield return new WaitForSeconds(time);
			while (true)
			{
				Messages.Call(this, methodName);
				if (repeat < 0f) yield break;
				yield return new WaitForSeconds(repeat);
			}
		}

		public static void print(object message) { Debug.Log(message); }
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
