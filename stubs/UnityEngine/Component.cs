// Stand-in for the Unity engine's Component and Behaviour: the link to the GameObject, component
// lookups, and enabled with OnEnable/OnDisable; not the engine.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return (object)_gameObject == null ? null : _gameObject._transform; } }
		public override string name { get { return (object)_gameObject == null ? _name : _gameObject.name; } set { if ((object)_gameObject != null) _gameObject.name = value; else _name = value; } }
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws for a tag that is not defined in the
		/// project.
		/// </summary>
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public bool CompareTag (string tag) { return _gameObject.CompareTag (tag); }

		public T GetComponent<T> () { return _gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return _gameObject.GetComponent (type); }
		public T[] GetComponents<T> () { return _gameObject.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return _gameObject.GetComponentInChildren<T> (false); }
		public T GetComponentInChildren<T> (bool includeInactive) { return _gameObject.GetComponentInChildren<T> (includeInactive); }
		public T[] GetComponentsInChildren<T> () { return _gameObject.GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return _gameObject.GetComponentsInChildren<T> (includeInactive); }
		public T GetComponentInParent<T> () { return _gameObject.GetComponentInParent<T> (); }
		public T[] GetComponentsInParent<T> (bool includeInactive = false) { return _gameObject.GetComponentsInParent<T> (includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool _awoken;   // Awake sent
		internal bool _live;     // OnEnable sent and OnDisable not yet
		internal bool _started;  // Start sent

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (!_destroyed && (object)_gameObject != null) EngineHost.Refresh (this);
			}
		}
		public bool isActiveAndEnabled { get { return _live; } }
	}
}
