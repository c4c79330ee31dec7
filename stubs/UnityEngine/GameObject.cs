// Stand-in for the Unity engine's GameObject: components, active state, tag, hierarchy search;
// lifecycle calls go through EngineHost; not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component> ();
		internal readonly RectTransform _transform;
		internal bool _activeSelf = true;
		internal string _tag = "Untagged";
		internal string _scene;     // scene name; null for assets
		internal bool _asset;       // built by EngineHost.BuildAsset (or cloned inside one)
		internal bool _deferred;    // created by a scene setup that has not finished yet
		internal long _order;       // creation order
		/// <summary>
		/// Any integer is kept here. Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			_name = name;
			// Every object gets a RectTransform here. Unity gives a new GameObject a plain
			// Transform, so a RectTransform lookup succeeds here on objects where it would fail in
			// Unity.
			_transform = new RectTransform ();
			_transform._gameObject = this;
			_components.Add (_transform);
			EngineHost.Register (this);
		}
		public GameObject (string name, params Type[] components) : this (name)
		{
			foreach (Type t in components) AddComponent (t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is kept as a tag here. Unity throws for a tag that is not defined.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		public bool CompareTag (string tag) { return _tag == tag; }
		public UnityEngine.SceneManagement.Scene scene { get { return new UnityEngine.SceneManagement.Scene (_scene); } }

		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = _transform; (object)t != null; t = t._parent)
					if (!t._gameObject._activeSelf) return false;
				return true;
			}
		}

		public void SetActive (bool value)
		{
			if (_destroyed || _activeSelf == value) return;
			bool before = activeInHierarchy;
			_activeSelf = value;
			if (before != activeInHierarchy) EngineHost.HierarchyActiveChanged (this, !before);
		}

		// ---- components ----
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			if (typeof (Transform).IsAssignableFrom (type)) return _transform;
			foreach (RequireComponent rc in type.GetCustomAttributes (typeof (RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent (req) == null) AddComponent (req);
			Component c = (Component)Activator.CreateInstance (type, true);
			c._gameObject = this;
			_components.Add (c);
			if (c is Behaviour) EngineHost.Refresh ((Behaviour)c);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type)
		{
			foreach (Component c in _components)
				if (!c._destroyed && type.IsInstanceOfType (c)) return c;
			return null;
		}
		public Component GetComponent (string type)
		{
			foreach (Component c in _components)
				if (!c._destroyed && c.GetType ().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T> () { List<T> l = new List<T> (); Collect (this, typeof (T), false, true, l); return l.ToArray (); }
		public Component[] GetComponents (Type type) { List<Component> l = new List<Component> (); Collect (this, type, false, true, l); return l.ToArray (); }

		public T GetComponentInChildren<T> () { return GetComponentInChildren<T> (false); }
		public T GetComponentInChildren<T> (bool includeInactive) { T[] all = GetComponentsInChildren<T> (includeInactive); return all.Length > 0 ? all [0] : default (T); }
		public Component GetComponentInChildren (Type type) { Component[] all = GetComponentsInChildren (type, false); return all.Length > 0 ? all [0] : null; }
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { List<T> l = new List<T> (); Collect (this, typeof (T), true, includeInactive, l); return l.ToArray (); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false) { List<Component> l = new List<Component> (); Collect (this, type, true, includeInactive, l); return l.ToArray (); }

		public T GetComponentInParent<T> () { T[] all = GetComponentsInParent<T> (false); return all.Length > 0 ? all [0] : default (T); }
		public T[] GetComponentsInParent<T> (bool includeInactive = false)
		{
			List<T> l = new List<T> ();
			for (Transform t = _transform; (object)t != null; t = t._parent)
				if (includeInactive || t._gameObject.activeInHierarchy)
					foreach (Component c in t._gameObject._components)
						if (!c._destroyed && c is T) l.Add ((T)(object)c);
			return l.ToArray ();
		}

		// Depth-first, self first; inactive objects only when asked (Unity's rule).
		static void Collect<T> (GameObject go, Type type, bool children, bool includeInactive, List<T> into)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go._components)
				if (!c._destroyed && type.IsInstanceOfType (c)) into.Add ((T)(object)c);
			if (!children) return;
			foreach (Transform child in go._transform._children.ToArray ())
				if (!child._gameObject._destroyed) Collect (child._gameObject, type, true, includeInactive, into);
		}

		// ---- finds over live, active objects ----
		// An active object by name, or by a path "root/child/..." from a root object.
		public static GameObject Find (string name)
		{
			string[] path = name.TrimStart ('/').Split ('/');
			foreach (GameObject go in EngineHost.LiveObjects ()) {
				if (!go.activeInHierarchy || go._name != path [0]) continue;
				if (path.Length == 1) return go;
				if ((object)go._transform._parent != null) continue;
				Transform t = go._transform.Find (string.Join ("/", path, 1, path.Length - 1));
				if ((object)t != null && t._gameObject.activeInHierarchy) return t._gameObject;
			}
			return null;
		}
		/// <summary>
		/// An undefined tag simply matches nothing here. Unity throws for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in EngineHost.LiveObjects ())
				if (go.activeInHierarchy && go._tag == tag) return go;
			return null;
		}
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> l = new List<GameObject> ();
			foreach (GameObject go in EngineHost.LiveObjects ())
				if (go.activeInHierarchy && go._tag == tag) l.Add (go);
			return l.ToArray ();
		}

		internal void SetSceneRecursive (string scene)
		{
			_scene = scene;
			foreach (Transform c in _transform._children) c._gameObject.SetSceneRecursive (scene);
		}

		// Pre-order list of this object and its descendants.
		internal List<GameObject> Subtree ()
		{
			List<GameObject> l = new List<GameObject> ();
			AddSubtree (l);
			return l;
		}
		void AddSubtree (List<GameObject> l)
		{
			l.Add (this);
			foreach (Transform c in _transform._children) c._gameObject.AddSubtree (l);
		}
	}
}
