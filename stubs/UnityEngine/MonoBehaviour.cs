// Stand-in for the Unity engine's MonoBehaviour: coroutines and Invoke, run by EngineHost's frame
// loop; script messages (Awake, Start, Update, ...) are found by reflection; not the engine.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return EngineHost.StartRoutine (this, routine, null); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod (GetType (), methodName, value == null ? 0 : 1);
			if (m == null || !typeof (IEnumerator).IsAssignableFrom (m.ReturnType)) {
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)m.Invoke (this, value == null ? null : new[] { value });
			return EngineHost.StartRoutine (this, routine, methodName);
		}
		public void StopCoroutine (IEnumerator routine) { EngineHost.StopRoutines (this, routine, null, null); }
		public void StopCoroutine (Coroutine routine) { EngineHost.StopRoutines (this, null, routine, null); }
		public void StopCoroutine (string methodName) { EngineHost.StopRoutines (this, null, null, methodName); }
		public void StopAllCoroutines () { EngineHost.StopRoutines (this, null, null, null); }

		public void Invoke (string methodName, float time) { EngineHost.AddInvoke (this, methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { EngineHost.AddInvoke (this, methodName, time, repeatRate); }
		public void CancelInvoke () { EngineHost.CancelInvokes (this, null); }
		public void CancelInvoke (string methodName) { EngineHost.CancelInvokes (this, methodName); }
		public bool IsInvoking (string methodName) { return EngineHost.HasInvoke (this, methodName); }
		public bool IsInvoking () { return EngineHost.HasInvoke (this, null); }

		public static void print (object message) { Debug.Log (message); }
	}
}
