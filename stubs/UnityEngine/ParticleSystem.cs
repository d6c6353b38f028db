// Stand-in for UnityEngine.ParticleSystem: nothing is simulated or drawn; it keeps whether it plays and counts
// the particles emitted with Emit.
namespace UnityEngine
{
	/// <summary>
	/// A particle effect; tracks its playing state and the particles emitted.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// The particles emitted with Emit; they do not die here.
		/// </summary>
		public int particleCount { get; private set; }

		/// <summary>
		/// Starts the system and, with withChildren, the particle systems beneath it.
		/// </summary>
		public void Play(bool withChildren = true)
		{
			foreach (var system in this.Systems(withChildren))
			{
				system.isPlaying = true;
			}
		}

		/// <summary>
		/// Stops emitting on the system and, with withChildren, the particle systems beneath it.
		/// </summary>
		public void Stop(bool withChildren = true)
		{
			foreach (var system in this.Systems(withChildren))
			{
				system.isPlaying = false;
			}
		}

		/// <summary>
		/// Emits count particles at once, whether or not the system plays.
		/// </summary>
		public void Emit(int count)
		{
			this.particleCount += System.Math.Max(0, count);
		}

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? this.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}
}
