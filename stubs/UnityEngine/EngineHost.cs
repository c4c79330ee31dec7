// Stand-in for the Unity engine's player loop and scene files: the entry host/ and tests drive
// (scene setups, assets, frames, keys, taps, logs). Not the engine.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		internal const string PersistentScene = "DontDestroyOnLoad";

		static readonly Dictionary<string, Action> s_sceneSetups = new Dictionary<string, Action> ();
		static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object> ();
		static readonly List<string> s_resourceOrder = new List<string> ();

		static List<GameObject> s_objects = new List<GameObject> ();  // live objects, creation order
		static long s_order;
		static int s_assetDepth;
		static string s_setupScene;                                    // scene whose setup is running
		static List<GameObject> s_setupList;
		internal static string s_activeScene = "";
		internal static readonly List<string> s_loadedScenes = new List<string> ();
		static bool s_inFrame;
		internal static int s_depth;                                   // >0 while game code runs
		internal static int s_frame;
		static double s_fixedAccum;
		static List<Action> s_sceneOps = new List<Action> ();
		static List<PendingDestroy> s_destroys = new List<PendingDestroy> ();

		class PendingDestroy { public Object obj; public double due; }

		public static event Action<string> Log;
		public static event Action<string> DebugLog;

		internal static void Emit (string line) { Action<string> h = Log; if (h != null) h (line); }
		internal static void WriteDebug (string line) { Action<string> h = DebugLog; if (h != null) h (line); }
		internal static void LogException (Exception ex)
		{
			if (ex is System.Reflection.TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
			WriteDebug ("Exception: " + ex);
		}

		// ---- registration (scenes, assets, resources) ----
		public static void RegisterScene (string name, Action setup) { s_sceneSetups [name] = setup; }

		public static T BuildAsset<T> (Func<T> build) where T : Object
		{
			s_assetDepth++;
			try { return build (); } finally { s_assetDepth--; }
		}

		public static void RegisterResource (string path, Object asset)
		{
			path = path.Replace ('\\', '/').Trim ('/');
			if (!s_resources.ContainsKey (path)) s_resourceOrder.Add (path);
			s_resources [path] = asset;
		}
		internal static Object FindResource (string path) { Object o; return s_resources.TryGetValue (path, out o) ? o : null; }
		internal static List<KeyValuePair<string, Object>> ResourcesUnder (string folder)
		{
			List<KeyValuePair<string, Object>> l = new List<KeyValuePair<string, Object>> ();
			foreach (string p in s_resourceOrder)
				if (folder.Length == 0 || p.StartsWith (folder + "/", StringComparison.Ordinal)) l.Add (new KeyValuePair<string, Object> (p, s_resources [p]));
			return l;
		}

		internal static void Register (GameObject go)
		{
			go._order = ++s_order;
			if (s_assetDepth > 0) { go._asset = true; return; }
			go._scene = s_setupScene ?? s_activeScene;
			if (s_setupScene != null) { go._deferred = true; s_setupList.Add (go); }
			s_objects.Add (go);
		}

		internal static GameObject[] LiveObjects ()
		{
			List<GameObject> l = new List<GameObject> (s_objects.Count);
			foreach (GameObject go in s_objects) if (!go._destroyed) l.Add (go);
			return l.ToArray ();
		}

		public static IEnumerable<GameObject> SceneObjects { get { return LiveObjects (); } }

		// ---- frames ----
		public static void Step (float dt = 1f / 30f)
		{
			if (s_inFrame) throw new InvalidOperationException ("EngineHost.Step called inside a frame");
			s_inFrame = true;
			s_depth++;
			try {
				s_frame++;
				Time.Advance (dt);
				RunStarts ();
				s_fixedAccum += dt * Time.timeScale;
				// Fixed steps follow the raw dt with no cap, so one long Step runs every fixed
				// step it covers. Unity caps the time a frame can feed to the fixed loop at
				// Time.maximumDeltaTime.
				while (s_fixedAccum + 1e-6 >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0) {
					s_fixedAccum -= Time.fixedDeltaTime;
					float frameDelta = Time.s_delta;
					Time.s_delta = Time.fixedDeltaTime * Time.timeScale;
					RunMessage ("FixedUpdate");
					ResumeFixed ();
					Time.s_delta = frameDelta;
				}
				RunMessage ("Update");
				ResumeFrame ();
				RunMessage ("LateUpdate");
				ResumeEndOfFrame ();
				RunInvokes ();
				RunDestroys ();
				List<Action> ops = s_sceneOps;
				s_sceneOps = new List<Action> ();
				foreach (Action op in ops) op ();
				Input.EndFrame ();
			} finally {
				s_depth--;
				s_inFrame = false;
			}
		}

		public static void Run (float seconds, float dt = 1f / 30f)
		{
			int steps = (int)Math.Ceiling (seconds / dt - 1e-4);
			for (int i = 0; i < steps; i++) Step (dt);
		}

		public static void PressKey (KeyCode key) { Input.Press (key); }

		/// <summary>
		/// This is not an EventSystem click: no raycast, blocking UI, CanvasGroup or pointer event
		/// takes part. The first active object with this name that has an enabled, interactable
		/// Button or Toggle gets onClick invoked or isOn flipped.
		/// </summary>
		public static bool Click (string objectName)
		{
			foreach (GameObject go in LiveObjects ()) {
				if (go._name != objectName || !go.activeInHierarchy) continue;
				Button b = go.GetComponent<Button> ();
				Toggle t = go.GetComponent<Toggle> ();
				Selectable s = (Selectable)b ?? t;
				if ((object)s == null || !s.enabled || !s.interactable) continue;
				s_depth++;
				try {
					if ((object)b != null) b.onClick.Invoke ();
					else t.isOn = !t.isOn;
				} catch (Exception ex) {
					LogException (ex);
				} finally { s_depth--; }
				return true;
			}
			return false;
		}

		public static void Reset ()
		{
			foreach (GameObject go in s_objects) {
				go._destroyed = true;
				foreach (Component c in go._components) c._destroyed = true;
			}
			s_objects = new List<GameObject> ();
			s_setupScene = null;
			s_setupList = null;
			s_assetDepth = 0;
			s_activeScene = "";
			s_loadedScenes.Clear ();
			s_inFrame = false;
			s_depth = 0;
			s_frame = 0;
			s_fixedAccum = 0;
			s_sceneOps = new List<Action> ();
			s_destroys = new List<PendingDestroy> ();
			ResetRoutines ();
			ResetInvokes ();
			Time.Reset ();
			Input.EndFrame ();
			PlayerPrefs.Forget ();
			SceneManager.ClearHandlers ();
		}

		// ---- destroy ----
		internal static void QueueDestroy (Object obj, float t)
		{
			s_destroys.Add (new PendingDestroy { obj = obj, due = Time.s_time + Math.Max (0f, t) });
		}

		static void RunDestroys ()
		{
			List<PendingDestroy> now = new List<PendingDestroy> ();
			s_destroys.RemoveAll (d => { if (d.due <= Time.s_time + 1e-4) { now.Add (d); return true; } return false; });
			foreach (PendingDestroy d in now) if (!d.obj._destroyed) DestroyNow (d.obj);
		}

		// ---- scenes ----
		internal static void RequestSceneOp (Action op, bool async)
		{
			if (async || s_inFrame || s_depth > 0) s_sceneOps.Add (op);
			else op ();
		}

		internal static void LoadSceneNow (string name, LoadSceneMode mode, AsyncOperation op)
		{
			Action setup;
			if (!s_sceneSetups.TryGetValue (name, out setup)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				if (op != null) op.Done ();
				return;
			}
			s_depth++;
			try {
				if (mode == LoadSceneMode.Single) {
					foreach (GameObject go in LiveObjects ())
						if (!go._destroyed && (object)go._transform._parent == null && go._scene != PersistentScene) DestroyNow (go);
					s_loadedScenes.Clear ();
					s_activeScene = name;
					Time.s_sinceLevel = 0;
				}
				s_loadedScenes.Add (name);
				string prevScene = s_setupScene;
				List<GameObject> prevList = s_setupList, created = new List<GameObject> ();
				s_setupScene = name;
				s_setupList = created;
				try { setup (); } finally { s_setupScene = prevScene; s_setupList = prevList; }
				foreach (GameObject go in created) {
					go._deferred = false;
					if (go._destroyed) continue;
					foreach (Component c in go._components.ToArray ())
						if (c is Behaviour) Refresh ((Behaviour)c);
				}
				if (op != null) op.Done ();
				SceneManager.RaiseLoaded (new Scene (name), mode);
			} finally { s_depth--; }
		}

		internal static void UnloadSceneNow (string name, AsyncOperation op)
		{
			s_depth++;
			try {
				foreach (GameObject go in LiveObjects ())
					if (!go._destroyed && (object)go._transform._parent == null && go._scene == name) DestroyNow (go);
				s_loadedScenes.Remove (name);
				op.Done ();
			} finally { s_depth--; }
		}
	}
}
