// Stand-in for UnityEngine.YieldInstruction and WaitForSeconds, the values a coroutine yields to wait.
namespace UnityEngine
{
	/// <summary>
	/// Base class of the instructions a coroutine yields.
	/// </summary>
	public class YieldInstruction
	{
	}

	/// <summary>
	/// Suspends a coroutine for the given scaled time.
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}

		/// <summary>
		/// The wait in seconds. Not Unity API (the engine keeps it internal): read by the project's Coroutine runner.
		/// </summary>
		public float seconds { get; }
	}
}
