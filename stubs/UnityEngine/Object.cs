// Stand-in for the Unity engine's Object: name, null-when-destroyed comparisons, Instantiate,
// Destroy, DontDestroyOnLoad and FindObjectsOfType over the stand-in's live objects; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal readonly int _id = ++s_nextId;
		internal bool _destroyed;
		internal string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID () { return _id; }

		static bool Alive (Object o) { return (object)o != null && !o._destroyed; }
		static bool Same (Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn) return true;
			if (bn) return !Alive (a);
			if (an) return !Alive (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator == (Object a, Object b) { return Same (a, b); }
		public static bool operator != (Object a, Object b) { return !Same (a, b); }
		public static implicit operator bool (Object o) { return Alive (o); }
		public override bool Equals (object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null) return false;
			return Same (this, o);
		}
		public override int GetHashCode () { return _id; }
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }

		// ---- Instantiate: clones a GameObject's hierarchy (or a component's GameObject) ----
		public static T Instantiate<T> (T original) where T : Object { return (T)Cloner.Clone (original, null, false, null, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone (original, null, false, position, rotation); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone (original, parent, true, position, rotation); }
		public static T Instantiate<T> (T original, Transform parent) where T : Object { return (T)Cloner.Clone (original, parent, false, null, null); }
		public static T Instantiate<T> (T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone (original, parent, worldPositionStays, null, null); }
		public static Object Instantiate (Object original) { return Cloner.Clone (original, null, false, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone (original, null, false, position, rotation); }
		public static Object Instantiate (Object original, Transform parent) { return Cloner.Clone (original, parent, false, null, null); }

		// ---- Destroy: takes effect at the end of the frame (or after the delay) ----
		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t)
		{
			if (!Alive (obj)) return;
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if ((object)go != null && go._asset) { Debug.LogError ("Destroying assets is not permitted to avoid data loss."); return; }
			EngineHost.QueueDestroy (obj, t);
		}
		public static void DestroyImmediate (Object obj) { if (Alive (obj)) EngineHost.DestroyNow (obj); }

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (!Alive (go)) return;
			if ((object)go.transform._parent != null) {
				Debug.LogWarning ("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			if (go._asset) return;
			go.SetSceneRecursive (EngineHost.PersistentScene);
		}

		// ---- Find: live, active scene objects, creation order ----
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<Object> found = Find (typeof (T), false);
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++) result [i] = (T)found [i];
			return result;
		}
		public static Object FindObjectOfType (Type type) { List<Object> l = Find (type, true); return l.Count > 0 ? l [0] : null; }
		public static Object[] FindObjectsOfType (Type type) { return Find (type, false).ToArray (); }

		static List<Object> Find (Type type, bool first)
		{
			List<Object> result = new List<Object> ();
			foreach (GameObject go in EngineHost.LiveObjects ()) {
				if (!go.activeInHierarchy) continue;
				// A type that GameObject derives from, such as Object, yields only the GameObjects
				// and skips their components, where Unity would also return components and other
				// loaded objects of that type.
				if (type.IsAssignableFrom (typeof (GameObject))) {
					result.Add (go);
				} else {
					foreach (Component c in go._components)
						if (!c._destroyed && type.IsInstanceOfType (c)) { result.Add (c); if (first) return result; }
				}
				if (first && result.Count > 0) return result;
			}
			return result;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T> () where T : ScriptableObject { return (T)CreateInstance (typeof (T)); }
		/// <summary>
		/// No Awake or OnEnable message is sent to the new instance here, unlike Unity, which sends
		/// both when a ScriptableObject is created.
		/// </summary>
		public static ScriptableObject CreateInstance (Type type) { ScriptableObject o = (ScriptableObject)Activator.CreateInstance (type, true); o._name = ""; return o; }
	}
}
