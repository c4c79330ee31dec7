// Stand-in for the Unity engine's SceneManager: a scene's objects come from the setup registered
// with EngineHost.RegisterScene; loads called from game code happen at the end of the frame; not
// the engine.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		readonly string m_Name;
		internal Scene (string name) { m_Name = name; }
		public string name { get { return m_Name; } }
		public bool isLoaded { get { return m_Name != null && EngineHost.s_loadedScenes.Contains (m_Name); } }
		/// <summary>
		/// Only checks for a name, whereas Unity checks the scene's handle.
		/// </summary>
		public bool IsValid () { return !string.IsNullOrEmpty (m_Name); }
		/// <summary>
		/// Scenes compare by name here, so two loaded copies of one scene are equal; Unity compares
		/// handles.
		/// </summary>
		public static bool operator == (Scene a, Scene b) { return a.m_Name == b.m_Name; }
		public static bool operator != (Scene a, Scene b) { return a.m_Name != b.m_Name; }
		public override bool Equals (object o) { return o is Scene && (Scene)o == this; }
		public override int GetHashCode () { return m_Name == null ? 0 : m_Name.GetHashCode (); }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene () { return new Scene (EngineHost.s_activeScene); }

		public static void LoadScene (string sceneName) { LoadScene (sceneName, LoadSceneMode.Single); }
		public static void LoadScene (string sceneName, LoadSceneMode mode)
		{
			EngineHost.RequestSceneOp (() => EngineHost.LoadSceneNow (sceneName, mode, null), false);
		}

		public static AsyncOperation LoadSceneAsync (string sceneName) { return LoadSceneAsync (sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync (string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation ();
			EngineHost.RequestSceneOp (() => EngineHost.LoadSceneNow (sceneName, mode, op), true);
			return op;
		}

		// Destroys that scene's objects at the end of the frame; null when the scene is not loaded.
		public static AsyncOperation UnloadSceneAsync (string sceneName)
		{
			if (!EngineHost.s_loadedScenes.Contains (sceneName)) {
				Debug.LogError ("Scene to unload is invalid: " + sceneName);
				return null;
			}
			AsyncOperation op = new AsyncOperation ();
			EngineHost.RequestSceneOp (() => EngineHost.UnloadSceneNow (sceneName, op), true);
			return op;
		}

		internal static void RaiseLoaded (Scene scene, LoadSceneMode mode)
		{
			UnityAction<Scene, LoadSceneMode> h = sceneLoaded;
			if (h == null) return;
			foreach (UnityAction<Scene, LoadSceneMode> d in h.GetInvocationList ()) {
				try { d (scene, mode); } catch (System.Exception ex) { EngineHost.LogException (ex); }
			}
		}

		internal static void ClearHandlers () { sceneLoaded = null; }
	}
}
