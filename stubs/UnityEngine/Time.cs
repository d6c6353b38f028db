// Stand-in for UnityEngine.Time: the frame clock, advanced only by Host.RunFrame.
namespace UnityEngine
{
	/// <summary>
	/// Time values of the current frame.
	/// </summary>
	public static class Time
	{
		/// <summary>
		/// Scaled seconds of the current frame; during FixedUpdate it is fixedDeltaTime.
		/// </summary>
		public static float deltaTime { get; internal set; }

		/// <summary>
		/// Seconds of the current frame, ignoring timeScale.
		/// </summary>
		public static float unscaledDeltaTime { get; internal set; }

		public static float unscaledTime { get; internal set; }

		/// <summary>
		/// Factor from real to scaled time; 0 pauses scaled time.
		/// </summary>
		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static int frameCount { get; internal set; }
	}
}
