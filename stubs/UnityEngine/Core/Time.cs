// Stand-in for Unity's UnityEngine.Time: game time advanced by UnityPlayerLoop at the end of every
// frame (scaled by timeScale; the unscaled clock by the frame time alone).
namespace UnityEngine
{
	public static class Time
	{
		static double s_time;
		static double s_unscaledTime;
		static float s_deltaTime = -1f;
		static float s_unscaledDeltaTime = -1f;
		static float s_timeScale = 1f;
		static int s_frameCount;

		public static float time
		{
			get { return (float)s_time; }
		}

		public static float unscaledTime
		{
			get { return (float)s_unscaledTime; }
		}

		/// <summary>Unscaled game time since start (the loop's clock, not the wall clock).</summary>
		public static float realtimeSinceStartup
		{
			get { return (float)s_unscaledTime; }
		}

		public static float deltaTime
		{
			get { return s_deltaTime < 0f ? UnityPlayerLoop.frameTime * s_timeScale : s_deltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_unscaledDeltaTime < 0f ? UnityPlayerLoop.frameTime : s_unscaledDeltaTime; }
		}

		public static float smoothDeltaTime
		{
			get { return deltaTime; }
		}

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale
		{
			get { return s_timeScale; }
			set
			{
				if (value < 0f)
				{
					Debug.LogWarning("Time.timeScale is out of range. Needs to be between 0 and 100.");
					return;
				}
				s_timeScale = value;
			}
		}

		public static int frameCount
		{
			get { return s_frameCount; }
		}

		internal static void Advance(float frameTime)
		{
			float delta = frameTime * s_timeScale;
			s_time += delta;
			s_unscaledTime += frameTime;
			s_deltaTime = delta;
			s_unscaledDeltaTime = frameTime;
			s_frameCount++;
		}

		internal static void Reset()
		{
			s_time = 0;
			s_unscaledTime = 0;
			s_deltaTime = -1f;
			s_unscaledDeltaTime = -1f;
			s_timeScale = 1f;
			s_frameCount = 0;
		}
	}
}
