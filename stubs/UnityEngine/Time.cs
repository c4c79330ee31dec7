// Stand-in for the Unity engine's Time: advanced only by EngineHost.Step; not the engine.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_time, s_sinceLevel, s_unscaled;
		internal static float s_delta, s_unscaledDelta;

		public static float deltaTime { get { return s_delta; } }
		public static float unscaledDeltaTime { get { return s_unscaledDelta; } }
		public static float time { get { return (float)s_time; } }
		public static float unscaledTime { get { return (float)s_unscaled; } }
		/// <summary>
		/// Stepped time here, so it stands still between EngineHost steps; in Unity it is real
		/// wall-clock time.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_unscaled; } }
		public static float timeSinceLevelLoad { get { return (float)s_sinceLevel; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get { return EngineHost.s_frame; } }

		internal static void Advance (float dt)
		{
			s_unscaledDelta = dt;
			s_unscaled += dt;
			s_delta = dt * timeScale;
			s_time += s_delta;
			s_sinceLevel += s_delta;
		}

		internal static void Reset ()
		{
			s_time = s_sinceLevel = s_unscaled = 0;
			s_delta = s_unscaledDelta = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}
}
