// Stand-in for the Unity engine's Instantiate: copies a GameObject hierarchy with its components'
// fields; references into the copied hierarchy point at the copies; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone (Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null || original._destroyed) throw new ArgumentException ("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if ((object)srcRoot == null) {
				Object copy = (Object)Activator.CreateInstance (original.GetType (), true);
				CopyFields (original, copy, map);
				copy._name = original.name + "(Clone)";
				return copy;
			}

			List<GameObject> sources = srcRoot.Subtree ();
			List<GameObject> clones = new List<GameObject> ();
			List<Component> srcComponents = new List<Component> ();
			foreach (GameObject src in sources) {
				GameObject dst = new GameObject (src._name);
				dst._activeSelf = src._activeSelf;
				dst._tag = src._tag;
				dst.layer = src.layer;
				map [src] = dst;
				map [src._transform] = dst._transform;
				srcComponents.Add (src._transform);
				if (!ReferenceEquals (src, srcRoot)) {
					Transform p = (Transform)map [src._transform._parent];
					dst._transform._parent = p;
					p._children.Add (dst._transform);
				}
				foreach (Component c in src._components) {
					if (c._destroyed || c is Transform) continue;
					Component nc = (Component)Activator.CreateInstance (c.GetType (), true);
					nc._gameObject = dst;
					dst._components.Add (nc);
					map [c] = nc;
					srcComponents.Add (c);
				}
				clones.Add (dst);
			}
			foreach (Component c in srcComponents) {
				Component nc = (Component)map [c];
				CopyFields (c, nc, map);
				if (c is Behaviour) ((Behaviour)nc)._enabled = ((Behaviour)c)._enabled;
			}

			GameObject root = clones [0];
			root._name = srcRoot._name + "(Clone)";
			Transform rt = root._transform, st = srcRoot._transform;
			if ((object)parent != null) {
				rt._parent = parent;
				parent._children.Add (rt);
				if (!root._asset) root.SetSceneRecursive (parent._gameObject._scene);
				if (worldPositionStays && !position.HasValue) { rt.position = st.position; rt.rotation = st.rotation; }
			} else {
				rt._localPosition = st.position;
				rt._localRotation = st.rotation;
			}
			if (position.HasValue) rt.position = position.Value;
			if (rotation.HasValue) rt.rotation = rotation.Value;

			foreach (GameObject go in clones)
				foreach (Component c in go._components.ToArray ())
					if (c is Behaviour) EngineHost.Refresh ((Behaviour)c);
			return (Object)map [original];
		}

		// Fields of the script's own classes and of the stand-in's components; not the bookkeeping
		// of Object/Component/Behaviour/MonoBehaviour, nor a transform's parent and children.
		static void CopyFields (object src, object dst, Dictionary<object, object> map)
		{
			// Every declared field is copied whatever its attributes, including private fields
			// without SerializeField and fields marked NonSerialized. Unity's Instantiate carries
			// over only serialized fields.
			for (Type t = src.GetType (); t != null && t != typeof (object) && t != typeof (Object) && t != typeof (Component) && t != typeof (Behaviour) && t != typeof (MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (Fields)) {
					if (t == typeof (Transform) && (f.Name == "_parent" || f.Name == "_children")) continue;
					f.SetValue (dst, CopyValue (f.GetValue (src), map));
				}
		}

		static object CopyValue (object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			Type t = v.GetType ();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			object done;
			Object uo = v as Object;
			if ((object)uo != null) return map.TryGetValue (uo, out done) ? done : v;
			Delegate d = v as Delegate;
			// Delegates are copied here, and listeners on copied objects are rebound to the
			// copies. Unity does not serialize plain C# delegates, so its Instantiate does not
			// carry them over.
			if (d != null) return Retarget (d, map);
			if (t.IsValueType) return IsPlain (t) ? v : CopyObject (v, RuntimeHelpers.GetUninitializedObject (t), map);
			if (map.TryGetValue (v, out done)) return done;

			Array arr = v as Array;
			if (arr != null) {
				// Arrays of rank above one get a shallow Clone here. Unity does not serialize
				// multidimensional arrays at all.
				if (arr.Rank != 1) return arr.Clone ();
				Array na = Array.CreateInstance (t.GetElementType (), arr.Length);
				map [v] = na;
				for (int i = 0; i < arr.Length; i++) na.SetValue (CopyValue (arr.GetValue (i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				IList nl = (IList)Activator.CreateInstance (t);
				map [v] = nl;
				foreach (object item in (IList)v) nl.Add (CopyValue (item, map));
				return nl;
			}
			// Dictionaries are copied entry by entry here. Unity does not serialize Dictionary
			// fields.
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (Dictionary<,>)) {
				IDictionary nd = (IDictionary)Activator.CreateInstance (t);
				map [v] = nd;
				foreach (DictionaryEntry e in (IDictionary)v) nd [CopyValue (e.Key, map)] = CopyValue (e.Value, map);
				return nd;
			}
			// [Serializable] classes of the game and the stand-ins are copied field by field.
			if (t.IsDefined (typeof (SerializableAttribute), false) && !t.FullName.StartsWith ("System.", StringComparison.Ordinal)) {
				object copy = RuntimeHelpers.GetUninitializedObject (t);
				map [v] = copy;
				return CopyObject (v, copy, map);
			}
			return v;
		}

		static object CopyObject (object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType (); t != null && t != typeof (object) && t != typeof (ValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (Fields)) f.SetValue (dst, CopyValue (f.GetValue (src), map));
			return dst;
		}

		static readonly Dictionary<Type, bool> s_plain = new Dictionary<Type, bool> ();
		// A struct with no references inside can be copied as it is.
		static bool IsPlain (Type t)
		{
			bool plain;
			if (s_plain.TryGetValue (t, out plain)) return plain;
			plain = true;
			foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				Type ft = f.FieldType;
				if (!(ft.IsPrimitive || ft.IsEnum || (ft.IsValueType && ft != t && IsPlain (ft)))) { plain = false; break; }
			}
			s_plain [t] = plain;
			return plain;
		}

		// Listeners on objects inside the copied hierarchy are bound to their copies.
		static Delegate Retarget (Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList ()) {
				object target;
				Delegate np = part;
				if (part.Target is Object && map.TryGetValue (part.Target, out target))
					np = Delegate.CreateDelegate (part.GetType (), target, part.Method);
				result = Delegate.Combine (result, np);
			}
			return result;
		}
	}
}
