// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes built in code by registered builders.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0 }

	public struct Scene : IEquatable<Scene>
	{
		readonly int m_Handle;
		readonly string m_Name;
		internal Scene(int handle, string name) { m_Handle = handle; m_Name = name; }
		public int handle { get { return m_Handle; } }
		public string name { get { return m_Name; } }
		public bool Equals(Scene o) { return m_Handle == o.m_Handle; }
		public override bool Equals(object o) { return o is Scene && Equals((Scene)o); }
		public override int GetHashCode() { return m_Handle; }
	}

	public static class SceneManager
	{
		internal const int DontDestroyHandle = -1;
		static readonly List<string> order = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();
		static Scene active = new Scene(1, "");
		static int nextHandle = 2;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static int ActiveHandle { get { return active.handle; } }
		internal static Scene SceneForHandle(int h)
		{
			if (h == DontDestroyHandle) return new Scene(DontDestroyHandle, "DontDestroyOnLoad");
			return h == active.handle ? active : new Scene(h, "");
		}
		internal static int BuildIndex(string name) { return order.IndexOf(name); }

		/// <summary>Host: registers the code that builds a scene (nothing wakes while it runs).</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!order.Contains(name)) order.Add(name);
			builders[name] = build;
		}

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
		/// <summary>
		/// An index outside the registered scenes throws ArgumentOutOfRangeException here. Unity
		/// instead logs an error that the scene is not in the build settings.
		/// </summary>
		public static void LoadScene(int buildIndex) { LoadScene(order[buildIndex]); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int buildIndex) { return LoadSceneAsync(order[buildIndex]); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!builders.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
			return op;
		}

		// Called by Engine.Step: a requested load is ready (0.9) on the next frame, and activates
		// in the first frame that allows it.
		internal static void ProcessPending()
		{
			if (pending.Count == 0) return;
			foreach (var kv in pending) if (kv.Value.progress < 0.9f) kv.Value.progress = 0.9f;
			var first = pending[0];
			if (!first.Value.allowSceneActivation) return;
			pending.RemoveAt(0);
			Activate(first.Key, first.Value);
		}

		static void Activate(string name, AsyncOperation op)
		{
			foreach (GameObject go in Engine.RootObjects)
				if (go.sceneHandle != DontDestroyHandle) Object.DestroyImmediate(go);
			active = new Scene(nextHandle++, name);
			Engine.wakeSuspended++;
			try { builders[name](); }
			finally { Engine.wakeSuspended--; }
			Engine.WakeAll();
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
			op.Complete();
		}
	}
}
