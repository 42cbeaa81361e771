// Stand-in for UnityEngine.Time: the frame's scaled and raw delta, scaled time since start and since the level loaded,
// timeScale (0 pauses scaled time) and the real clock.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		internal static double ms_time, ms_level_time;
		static Stopwatch ms_clock = Stopwatch.StartNew();

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get { return (float)ms_time; } }
		public static float timeSinceLevelLoad { get { return (float)ms_level_time; } }
		public static float realtimeSinceStartup { get { return (float)ms_clock.Elapsed.TotalSeconds; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void begin_frame(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			ms_time += deltaTime;
			ms_level_time += deltaTime;
		}

		internal static void reset()
		{
			ms_time = ms_level_time = 0.0;
			deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			ms_clock = Stopwatch.StartNew();
		}
	}
}
