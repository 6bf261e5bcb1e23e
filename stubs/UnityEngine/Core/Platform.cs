// Stand-in for UnityEngine (Unity engine): Debug, Application, SystemInfo, Input, Random.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string prefix, object message)
		{
			Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
		public static void Log(object message) { Write("[Log] ", message); }
		/// <summary>
		/// The context object is dropped. In Unity it only links the message to that object in the
		/// Editor.
		/// </summary>
		public static void Log(object message, Object context) { Write("[Log] ", message); }
		public static void LogWarning(object message) { Write("[Warning] ", message); }
		public static void LogWarning(object message, Object context) { Write("[Warning] ", message); }
		public static void LogError(object message) { Write("[Error] ", message); }
		public static void LogError(object message, Object context) { Write("[Error] ", message); }
		public static void LogFormat(string format, params object[] args) { Write("[Log] ", string.Format(format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { Write("[Log] ", string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { Write("[Warning] ", string.Format(format, args)); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { Write("[Warning] ", string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { Write("[Error] ", string.Format(format, args)); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { Write("[Error] ", string.Format(format, args)); }
		public static void LogException(Exception exception) { Write("[Exception] ", exception); }
		public static void LogException(Exception exception, Object context) { Write("[Exception] ", exception); }
	}

	public static class Application
	{
		/// <summary>The folder named by GAME_SAVE_DIR, else &lt;current dir&gt;/saves.</summary>
		public static string persistentDataPath
		{
			get
			{
				string d = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				if (string.IsNullOrEmpty(d)) d = Path.Combine(Directory.GetCurrentDirectory(), "saves");
				return d;
			}
		}
		/// <summary>
		/// The value is fixed. Unity returns the version set in the project's player settings.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static int targetFrameRate { get; set; } = -1;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This is always true. Unity reports what the running device supports.
		/// </summary>
		public static bool supportsVibration { get { return true; } }
	}

	public enum KeyCode
	{
		Alpha1 = 49, Alpha2, Alpha3, Alpha4
	}

	/// <summary>No keyboard, mouse or touch: the device's input comes through Rewired.</summary>
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return false; }
		/// <summary>
		/// Every name gives false. Unity throws an ArgumentException for a key name it does not
		/// know.
		/// </summary>
		public static bool GetKeyDown(string name) { return false; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>
		/// The seed drives System.Random, so a given seed yields different numbers than it does in
		/// Unity.
		/// </summary>
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// max is never returned here because NextDouble is below 1. Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}
	}
}
