// Stand-in for the Unity engine's keyboard Input: keys pressed through EngineHost.PressKey count
// for one frame; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode> ();
		static string s_string = "";

		public static bool GetKeyDown (KeyCode key) { return s_down.Contains (key); }
		/// <summary>
		/// GetKey is true only in the frame a key is pressed, where Unity keeps it true while the
		/// key is held.
		/// </summary>
		public static bool GetKey (KeyCode key) { return s_down.Contains (key); }
		public static bool anyKey { get { return s_down.Count > 0; } }
		public static bool anyKeyDown { get { return s_down.Count > 0; } }
		public static string inputString { get { return s_string; } }

		internal static void Press (KeyCode key)
		{
			s_down.Add (key);
			if (key >= KeyCode.A && key <= KeyCode.Z) s_string += (char)key;
			else if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) s_string += (char)key;
			else if (key == KeyCode.Space) s_string += " ";
			else if (key == KeyCode.Return) s_string += "\n";
			else if (key == KeyCode.Backspace) s_string += "\b";
		}

		internal static void EndFrame ()
		{
			s_down.Clear ();
			s_string = "";
		}
	}
}
