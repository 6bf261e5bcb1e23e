// Stand-in for UnityEngine (Unity engine): the player loop (frames, messages, coroutines, destroys) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The frame loop that the host drives (Unity's player loop).</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<ScriptableObject> scriptables = new List<ScriptableObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int wakeSuspended;
		static bool inEndOfFrame;

		/// <summary>Raised first in each frame (2D physics hooks in here).</summary>
		public static event Action PhysicsStep;
		/// <summary>Raised each frame before Update.</summary>
		public static event Action BeforeUpdate;

		/// <summary>Every live root GameObject (scene ones and DontDestroyOnLoad ones), in creation order.</summary>
		public static IEnumerable<GameObject> RootObjects
		{
			get
			{
				foreach (GameObject go in gameObjects.ToArray())
					if (!go.destroyed && ReferenceEquals(go.transform.m_Parent, null)) yield return go;
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60.0);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			Time.Advance();
			SceneManagement.SceneManager.ProcessPending();
			// Physics gets exactly one step per frame here, unlike Unity, which runs FixedUpdate
			// and physics at a fixed interval (0.02 s by default) zero or more times per frame.
			if (PhysicsStep != null) PhysicsStep();

			Component[] snap = components.ToArray();
			foreach (Component c in snap)
			{
				if (c.destroyed || c.started || !c.enabledState) continue;
				c.started = true;
				Messages.Call(c, "Start");
			}
			if (BeforeUpdate != null) BeforeUpdate();
			snap = components.ToArray();
			foreach (Component c in snap)
				if (!c.destroyed && c.started && c.enabledState) Messages.Call(c, "Update");
			RunCoroutines(false);
			snap = components.ToArray();
			foreach (Component c in snap)
				if (!c.destroyed && c.started && c.enabledState) Messages.Call(c, "LateUpdate");
			inEndOfFrame = true;
			RunCoroutines(true);
			inEndOfFrame = false;
			Compact();
		}

		static void Compact()
		{
			gameObjects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			scriptables.RemoveAll(s => s.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		// Brings a component's Awake/OnEnable/OnDisable in line with its object's activity and enabled flag.
		internal static void Sync(Component c)
		{
			if (wakeSuspended > 0 || c.destroyed || ReferenceEquals(c.m_GameObject, null)) return;
			GameObject go = c.m_GameObject;
			bool active = go.activeInHierarchy;
			if (active && !c.awoken)
			{
				c.awoken = true;
				Messages.Call(c, "Awake");
				if (c.destroyed) return;
				active = go.activeInHierarchy;
			}
			bool en = active && c.EnabledFlag;
			if (en && !c.enabledState)
			{
				c.enabledState = true;
				Messages.Call(c, "OnEnable");
			}
			else if (!en && c.enabledState)
			{
				c.enabledState = false;
				Messages.Call(c, "OnDisable");
			}
			if (!active && c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
		}

		internal static void SyncTree(GameObject go)
		{
			if (wakeSuspended > 0 || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Sync(c);
			foreach (Transform ch in go.transform.children.ToArray()) SyncTree(ch.m_GameObject);
		}

		internal static void SyncScriptable(ScriptableObject so)
		{
			if (wakeSuspended > 0 || so.destroyed) return;
			if (!so.awoken) { so.awoken = true; Messages.Call(so, "Awake"); }
			if (!so.enabledState && !so.destroyed) { so.enabledState = true; Messages.Call(so, "OnEnable"); }
		}

		internal static void RegisterScriptable(ScriptableObject so)
		{
			scriptables.Add(so);
			SyncScriptable(so);
		}

		/// <summary>Wakes everything that is waiting (after a scene build).</summary>
		internal static void WakeAll()
		{
			foreach (GameObject go in RootObjects) SyncTree(go);
			foreach (ScriptableObject so in scriptables.ToArray()) SyncScriptable(so);
		}

		internal static void DestroyComponent(Component c, bool remove)
		{
			if (c.destroyed) return;
			if (c.enabledState) { c.enabledState = false; Messages.Call(c, "OnDisable"); }
			if (c.awoken) Messages.Call(c, "OnDestroy");
			if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			c.destroyed = true;
			if (remove && !ReferenceEquals(c.m_GameObject, null)) c.m_GameObject.components.Remove(c);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.Ready(endOfFrame)) Advance(co);
			}
		}

		// Runs a coroutine until its next yield.
		internal static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; break; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; break; }
				if (co.done) break;
				if (!more) { co.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
				co.SetWait(cur, inEndOfFrame);
				break;
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, unlike Unity, which measures elapsed wall-clock
		/// time. deltaTime is this step times timeScale, unscaledDeltaTime is the step itself, and
		/// realtimeSinceStartup counts whole steps.
		/// </summary>
		internal const double Frame = 1.0 / 60.0;
		static double rt;
		static float scale = 1f;
		public static float deltaTime { get; private set; } = (float)Frame;
		public static float unscaledDeltaTime { get { return (float)Frame; } }
		public static float realtimeSinceStartup { get { return (float)rt; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = (float)(Frame * scale);
			rt += Frame;
		}
	}

	/// <summary>Finds and calls the engine's messages (Awake, Update, OnTriggerEnter2D, ...) by name, through
	/// reflection on the most derived class and its bases, at any access level.</summary>
	public static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static MethodInfo Find(Type type, string name) { return Find(type, name, true); }

		// The first method of that name on the most derived class or its bases; with allowArg, a
		// one-parameter method is preferred, otherwise only parameterless ones count.
		internal static MethodInfo Find(Type type, string name, bool allowArg)
		{
			Dictionary<string, MethodInfo> byName;
			if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo>();
			string key = allowArg ? name + "/1" : name;
			MethodInfo m;
			if (byName.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = mi.GetParameters().Length;
					if (mi.Name != name || mi.IsGenericMethodDefinition || n > (allowArg ? 1 : 0)) continue;
					if (m == null || n == 1) m = mi;
				}
			}
			byName[key] = m;
			return m;
		}

		/// <summary>Calls the message on the component if it has one (with arg when the method takes one).</summary>
		public static void SendMessageTo(Component c, string message, object arg)
		{
			if (Object.IsNull(c)) return;
			Invoke(c, message, arg, true);
		}

		internal static void Call(Object o, string message) { Invoke(o, message, null, false); }

		static void Invoke(Object o, string message, object arg, bool allowArg)
		{
			MethodInfo m = Find(o.GetType(), message, allowArg);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				if (arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return;
				args = new[] { arg };
			}
			try
			{
				object r = m.Invoke(o, args);
				if (r is IEnumerator && o is MonoBehaviour) ((MonoBehaviour)o).StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal bool done;
		object wait;
		int waitFrame;
		bool waitEnd;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			stack.Push(routine);
		}

		internal void SetWait(object w, bool inEnd)
		{
			wait = w;
			waitFrame = Time.frameCount;
			waitEnd = w is WaitForEndOfFrame;
			if (waitEnd && !inEnd) waitFrame = Time.frameCount - 1;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (waitEnd != endOfFrame) return false;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return Time.frameCount > waitFrame;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		internal void Complete()
		{
			isDone = true;
			progress = 1f;
		}
	}
}
