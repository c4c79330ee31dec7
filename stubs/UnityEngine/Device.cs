// Stand-in for the Unity engine's device side: Application, Screen, Debug and the Android bridge;
// it holds values and reports through EngineHost; not the engine.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
		Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
	}

	public static class Application
	{
		static string s_persistent = Path.Combine (AppContext.BaseDirectory, "save");

		// The folder exists whenever it is asked for, as on a device.
		public static string persistentDataPath {
			get { Directory.CreateDirectory (s_persistent); return s_persistent; }
			set { s_persistent = value; }
		}
		public static string streamingAssetsPath { get; set; } = Path.Combine (AppContext.BaseDirectory, "StreamingAssets");
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	// Debug lines go to EngineHost.DebugLog: Log as is, warnings and errors with a prefix.
	public static class Debug
	{
		static string Text (object message) { return message == null ? "Null" : message.ToString (); }
		public static void Log (object message) { EngineHost.WriteDebug (Text (message)); }
		public static void Log (object message, Object context) { Log (message); }
		public static void LogFormat (string format, params object[] args) { Log (string.Format (format, args)); }
		public static void LogWarning (object message) { EngineHost.WriteDebug ("Warning: " + Text (message)); }
		public static void LogWarning (object message, Object context) { LogWarning (message); }
		public static void LogError (object message) { EngineHost.WriteDebug ("Error: " + Text (message)); }
		public static void LogError (object message, Object context) { LogError (message); }
		public static void LogException (Exception exception) { EngineHost.LogException (exception); }
	}

	// The Android bridge: every call is reported as "android <object>.<member>(<args>)" and answers
	// the type's default (a stand-in object when a Java object is asked for).
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_Name;
		public AndroidJavaObject (string className, params object[] args) { m_Name = className; }
		public T Call<T> (string methodName, params object[] args) { Report (methodName, args); return Answer<T> (methodName); }
		public void Call (string methodName, params object[] args) { Report (methodName, args); }
		public T CallStatic<T> (string methodName, params object[] args) { Report (methodName, args); return Answer<T> (methodName); }
		public void CallStatic (string methodName, params object[] args) { Report (methodName, args); }
		public T Get<T> (string fieldName) { return Answer<T> (fieldName); }
		public T GetStatic<T> (string fieldName) { return Answer<T> (fieldName); }
		public void Dispose () { }

		void Report (string member, object[] args)
		{
			EngineHost.Emit ("android " + m_Name + "." + member + "(" + string.Join (", ", Array.ConvertAll (args ?? new object[0], a => a == null ? "null" : a.ToString ())) + ")");
		}
		T Answer<T> (string member)
		{
			if (typeof (AndroidJavaObject).IsAssignableFrom (typeof (T))) return (T)(object)new AndroidJavaObject (m_Name + "." + member);
			return default (T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	// Only a `using` of this namespace appears in the game's scripts.
	internal static class NamespacePlaceholder { }
}
