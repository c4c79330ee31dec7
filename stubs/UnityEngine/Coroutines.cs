// Stand-in for the Unity engine's coroutines, yield instructions and Invoke timers, resumed by
// EngineHost.Step at the points of Unity's player loop; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds (float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	// Yielded as a nested enumerator: waits while keepWaiting is true, checked once a frame.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext () { return keepWaiting; }
		public virtual void Reset () { }
	}

	public class AsyncOperation : YieldInstruction
	{
		bool m_Done;
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Progress here is 0 until Done and then 1. Unity reports intermediate values while a load
		/// runs, and holds at 0.9 while allowSceneActivation is false.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; } = true;
		/// <summary>
		/// This is a plain event, so a handler added after Done never runs. Unity calls a handler
		/// added to an already finished operation straight away.
		/// </summary>
		public event Action<AsyncOperation> completed;
		internal void Done ()
		{
			m_Done = true;
			Action<AsyncOperation> h = completed;
			if (h != null) h (this);
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { None, NextFrame, Seconds, EndOfFrame, Fixed, Routine, Async }
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal bool done, running;
		internal Wait wait;
		internal int frame;
		internal double due;
		internal AsyncOperation op;
		internal List<Coroutine> waiters;
		internal Coroutine () { }
	}

	public static partial class EngineHost
	{
		static List<Coroutine> s_routines = new List<Coroutine> ();
		static List<Coroutine> s_endOfFrame = new List<Coroutine> ();
		static List<Coroutine> s_fixed = new List<Coroutine> ();

		internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException ("routine is null");
			if (owner._destroyed || !owner._gameObject.activeInHierarchy || owner._gameObject._asset) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, root = routine, method = method };
			co.stack.Push (routine);
			s_routines.Add (co);
			Advance (co);
			return co;
		}

		// Runs the coroutine until its next yield, then records what it waits for.
		static void Advance (Coroutine co)
		{
			if (co.running || co.done) return;
			co.running = true;
			co.wait = Coroutine.Wait.None;
			s_depth++;
			try {
				while (true) {
					IEnumerator top = co.stack.Peek ();
					bool moved;
					try { moved = top.MoveNext (); } catch (Exception ex) { LogException (ex); Finish (co, false); return; }
					if (co.done) return;
					if (!moved) {
						co.stack.Pop ();
						if (co.stack.Count == 0) { Finish (co, true); return; }
						continue;
					}
					object y = top.Current;
					co.frame = s_frame;
					if (y is WaitForSeconds) {
						co.wait = Coroutine.Wait.Seconds;
						co.due = Time.s_time + ((WaitForSeconds)y).m_Seconds;
					} else if (y is WaitForEndOfFrame) {
						co.wait = Coroutine.Wait.EndOfFrame;
						s_endOfFrame.Add (co);
					} else if (y is WaitForFixedUpdate) {
						co.wait = Coroutine.Wait.Fixed;
						s_fixed.Add (co);
					} else if (y is Coroutine) {
						Coroutine other = (Coroutine)y;
						if (other.done || other == co) continue;
						co.wait = Coroutine.Wait.Routine;
						if (other.waiters == null) other.waiters = new List<Coroutine> ();
						other.waiters.Add (co);
					} else if (y is AsyncOperation && !((AsyncOperation)y).isDone) {
						co.wait = Coroutine.Wait.Async;
						co.op = (AsyncOperation)y;
					} else if (y is IEnumerator) {
						co.stack.Push ((IEnumerator)y);
						continue;
					} else {
						co.wait = Coroutine.Wait.NextFrame;   // null, WWW, a finished AsyncOperation, anything else
					}
					return;
				}
			} finally {
				co.running = false;
				s_depth--;
			}
		}

		// A coroutine that ends by itself wakes the ones yielding on it; a stopped one does not.
		static void Finish (Coroutine co, bool completed)
		{
			co.done = true;
			co.stack.Clear ();
			s_routines.Remove (co);
			if (!completed || co.waiters == null) return;
			foreach (Coroutine w in co.waiters.ToArray ())
				if (!w.done && w.wait == Coroutine.Wait.Routine) Advance (w);
			co.waiters = null;
		}

		static void ResumeFrame ()
		{
			foreach (Coroutine co in s_routines.ToArray ()) {
				if (co.done || co.running || co.frame >= s_frame) continue;
				if (co.wait == Coroutine.Wait.NextFrame
					|| (co.wait == Coroutine.Wait.Seconds && Time.s_time + 1e-4 >= co.due)
					|| (co.wait == Coroutine.Wait.Async && co.op.isDone))
					Advance (co);
			}
		}

		static void ResumeEndOfFrame ()
		{
			List<Coroutine> list = s_endOfFrame;
			s_endOfFrame = new List<Coroutine> ();
			foreach (Coroutine co in list)
				if (!co.done && co.wait == Coroutine.Wait.EndOfFrame) Advance (co);
		}

		static void ResumeFixed ()
		{
			List<Coroutine> list = s_fixed;
			s_fixed = new List<Coroutine> ();
			foreach (Coroutine co in list)
				if (!co.done && co.wait == Coroutine.Wait.Fixed) Advance (co);
		}

		internal static void StopRoutines (MonoBehaviour owner, IEnumerator routine, Coroutine coroutine, string method)
		{
			foreach (Coroutine co in s_routines.ToArray ())
				if (ReferenceEquals (co.owner, owner) && !co.done
					&& (routine == null || ReferenceEquals (co.root, routine))
					&& ((object)coroutine == null || ReferenceEquals (co, coroutine))
					&& (method == null || co.method == method))
					Finish (co, false);
		}

		static void StopRoutinesOf (List<GameObject> objects)
		{
			HashSet<GameObject> set = new HashSet<GameObject> (objects);
			foreach (Coroutine co in s_routines.ToArray ())
				if (!co.done && set.Contains (co.owner._gameObject)) Finish (co, false);
		}

		static void ResetRoutines ()
		{
			foreach (Coroutine co in s_routines) co.done = true;
			s_routines = new List<Coroutine> ();
			s_endOfFrame = new List<Coroutine> ();
			s_fixed = new List<Coroutine> ();
		}

		// ---- Invoke ----
		class PendingInvoke { public MonoBehaviour target; public string method; public double due; public float repeat; }
		static List<PendingInvoke> s_invokes = new List<PendingInvoke> ();

		internal static void AddInvoke (MonoBehaviour target, string method, float time, float repeat)
		{
			if (target._destroyed) return;
			s_invokes.Add (new PendingInvoke { target = target, method = method, due = Time.s_time + Math.Max (0f, time), repeat = repeat });
		}

		internal static void CancelInvokes (MonoBehaviour target, string method)
		{
			s_invokes.RemoveAll (i => ReferenceEquals (i.target, target) && (method == null || i.method == method));
		}

		internal static bool HasInvoke (MonoBehaviour target, string method)
		{
			return s_invokes.Exists (i => ReferenceEquals (i.target, target) && (method == null || i.method == method));
		}

		static void RunInvokes ()
		{
			List<PendingInvoke> due = s_invokes.FindAll (i => i.due <= Time.s_time + 1e-4).OrderBy (i => i.due).ToList ();
			foreach (PendingInvoke i in due) {
				if (!s_invokes.Contains (i)) continue;
				if (i.repeat > 0) i.due += i.repeat; else s_invokes.Remove (i);
				if (i.target._destroyed) { s_invokes.Remove (i); continue; }
				MethodInfo m = FindMethod (i.target.GetType (), i.method, 0);
				if (m == null) {
					Debug.LogError ("Trying to Invoke method: " + i.target.GetType ().Name + "." + i.method + " couldn't be called.");
					continue;
				}
				s_depth++;
				try { m.Invoke (i.target, null); } catch (Exception ex) { LogException (ex); } finally { s_depth--; }
			}
		}

		static void ResetInvokes () { s_invokes = new List<PendingInvoke> (); }
	}
}
