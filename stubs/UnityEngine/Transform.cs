// Stand-in for the Unity engine's Transform and RectTransform: parent/children and local values;
// world position is the parent's world position plus the local one (rotation and scale are not
// applied to positions); not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform> ();
		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent (value, true); } }
		public Transform root { get { Transform t = this; while ((object)t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild (int index) { return _children [index]; }
		public IEnumerator GetEnumerator () { return _children.ToArray ().GetEnumerator (); }
		public int GetSiblingIndex () { return (object)_parent == null ? 0 : _parent._children.IndexOf (this); }
		public void SetSiblingIndex (int index) { if ((object)_parent == null) return; _parent._children.Remove (this); _parent._children.Insert (Mathf.Clamp (index, 0, _parent._children.Count), this); }
		public void SetAsLastSibling () { SetSiblingIndex (int.MaxValue); }
		public void SetAsFirstSibling () { SetSiblingIndex (0); }
		public bool IsChildOf (Transform p) { for (Transform t = this; (object)t != null; t = t._parent) if (ReferenceEquals (t, p)) return true; return false; }

		// Direct child by name, or a path "a/b/c".
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				Transform next = null;
				foreach (Transform c in t._children)
					if (!c._destroyed && c._gameObject.name == part) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals (p, _parent) || _destroyed) return;
			if ((object)p != null && p.IsChildOf (this)) { Debug.LogError ("SetParent: the new parent is a child of " + name); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool wasActive = _gameObject.activeInHierarchy;
			if ((object)_parent != null) _parent._children.Remove (this);
			_parent = p;
			if ((object)p != null) {
				p._children.Add (this);
				if (!_gameObject._asset) _gameObject.SetSceneRecursive (p._gameObject._scene);
			}
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
				_localScale = new Vector3 (ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
			}
			if (wasActive != _gameObject.activeInHierarchy) EngineHost.HierarchyActiveChanged (_gameObject, !wasActive);
		}

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 position {
			get { return (object)_parent == null ? _localPosition : _parent.position + _localPosition; }
			set { _localPosition = (object)_parent == null ? value : value - _parent.position; }
		}
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Quaternion rotation {
			get { return (object)_parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = (object)_parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler (value); } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 lossyScale { get { return (object)_parent == null ? _localScale : Vector3.Scale (_parent.lossyScale, _localScale); } }

		public void Translate (Vector3 translation) { Translate (translation, Space.Self); }
		public void Translate (Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? rotation * translation : translation; }
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z), Space.Self); }
	}

	// Every GameObject's transform is one of these. rect is centred on the pivot with sizeDelta as
	// its size; anchoredPosition is the local x/y.
	public class RectTransform : Transform
	{
		internal Vector2 _sizeDelta = new Vector2 (100, 100);
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);
		public Vector2 anchorMin = new Vector2 (0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2 (0.5f, 0.5f);

		public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
		public Vector2 anchoredPosition { get { return new Vector2 (_localPosition.x, _localPosition.y); } set { _localPosition = new Vector3 (value.x, value.y, _localPosition.z); } }
		public Rect rect {
			// anchorMin and anchorMax play no part here; in Unity, when the anchors are apart, the
			// rect's size is sizeDelta plus the parent rect's span between them.
			get { return new Rect (-pivot.x * _sizeDelta.x, -pivot.y * _sizeDelta.y, _sizeDelta.x, _sizeDelta.y); }
			set { _sizeDelta = new Vector2 (value.width, value.height); }
		}
	}
}
