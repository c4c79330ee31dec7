// Stand-in for the Unity engine's script lifecycle: Awake/OnEnable/Start/Update/OnDisable/OnDestroy
// found by reflection and sent in Unity's order; destruction of objects; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo> ();

		// A method declared on the script's own classes (any access), as Unity finds messages.
		internal static MethodInfo FindMethod (Type type, string name, int paramCount)
		{
			var key = (type, name, paramCount);
			MethodInfo found;
			if (s_methods.TryGetValue (key, out found)) return found;
			for (Type t = type; t != null && t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component) && t != typeof (Object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length == paramCount && !m.IsGenericMethodDefinition) { found = m; break; }
				if (found != null) break;
			}
			s_methods [key] = found;
			return found;
		}

		internal static void Send (Behaviour b, string message)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb == null) return;
			MethodInfo m = FindMethod (mb.GetType (), message, 0);
			if (m == null) return;
			s_depth++;
			try {
				object r = m.Invoke (mb, null);
				IEnumerator routine = r as IEnumerator;
				if (routine != null && !mb._destroyed) mb.StartCoroutine (routine);
			} catch (Exception ex) {
				LogException (ex);
			} finally { s_depth--; }
		}

		// Brings one behaviour in line with its object's state: Awake when first active, then
		// OnEnable / OnDisable as "enabled and active in hierarchy" changes.
		internal static void Refresh (Behaviour b)
		{
			GameObject go = b._gameObject;
			if (b._destroyed || (object)go == null || go._asset || go._deferred) return;
			if (!b._awoken && go.activeInHierarchy) {
				b._awoken = true;
				Send (b, "Awake");
			}
			bool want = !b._destroyed && b._enabled && b._awoken && go.activeInHierarchy;
			if (want && !b._live) {
				b._live = true;
				Send (b, "OnEnable");
			} else if (!want && b._live) {
				b._live = false;
				Send (b, "OnDisable");
			}
		}

		internal static void HierarchyActiveChanged (GameObject root, bool nowActive)
		{
			if (root._asset || root._destroyed) return;
			List<GameObject> sub = root.Subtree ();
			if (!nowActive) StopRoutinesOf (sub);
			foreach (GameObject go in sub)
				foreach (Component c in go._components.ToArray ())
					if (c is Behaviour) Refresh ((Behaviour)c);
		}

		static List<MonoBehaviour> LiveScripts (string withMessage)
		{
			List<MonoBehaviour> l = new List<MonoBehaviour> ();
			// Scripts are collected in the order their objects were created, then by component
			// order, so messages always arrive in that order here; Unity fixes no such order
			// between scripts unless an execution order is set.
			foreach (GameObject go in s_objects.ToArray ())
				foreach (Component c in go._components)
					if (c is MonoBehaviour && ((MonoBehaviour)c)._live && (withMessage == null || FindMethod (c.GetType (), withMessage, 0) != null))
						l.Add ((MonoBehaviour)c);
			return l;
		}

		static void RunStarts ()
		{
			foreach (MonoBehaviour mb in LiveScripts (null))
				if (mb._live && !mb._started) { mb._started = true; Send (mb, "Start"); }
		}

		static void RunMessage (string message)
		{
			foreach (MonoBehaviour mb in LiveScripts (message)) {
				if (!mb._live) continue;
				if (!mb._started) {
					mb._started = true;
					Send (mb, "Start");
					if (!mb._live) continue;
				}
				Send (mb, message);
			}
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj._destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null) { DestroyObjects (go); return; }
			if (obj is Transform) { Debug.LogError ("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			Component c = obj as Component;
			if ((object)c == null) { obj._destroyed = true; return; }
			s_depth++;
			try {
				Behaviour b = c as Behaviour;
				if ((object)b != null) {
					if (b is MonoBehaviour) { StopRoutines ((MonoBehaviour)b, null, null, null); CancelInvokes ((MonoBehaviour)b, null); }
					if (b._live) { b._live = false; Send (b, "OnDisable"); }
					if (b._awoken) Send (b, "OnDestroy");
				}
				c._destroyed = true;
				if ((object)c._gameObject != null) c._gameObject._components.Remove (c);
			} finally { s_depth--; }
		}

		static void DestroyObjects (GameObject root)
		{
			s_depth++;
			try {
				List<GameObject> sub = root.Subtree ();
				List<Behaviour> bs = new List<Behaviour> ();
				foreach (GameObject go in sub)
					foreach (Component c in go._components)
						if (c is Behaviour) bs.Add ((Behaviour)c);
				StopRoutinesOf (sub);
				foreach (Behaviour b in bs)
					if (b._live && !b._destroyed) { b._live = false; Send (b, "OnDisable"); }
				foreach (Behaviour b in bs)
					if (b._awoken && !b._destroyed) Send (b, "OnDestroy");
				foreach (GameObject go in sub) {
					go._destroyed = true;
					foreach (Component c in go._components) {
						c._destroyed = true;
						if (c is MonoBehaviour) CancelInvokes ((MonoBehaviour)c, null);
					}
					s_objects.Remove (go);
				}
				Transform p = root._transform._parent;
				if ((object)p != null) p._children.Remove (root._transform);
			} finally { s_depth--; }
		}
	}
}
