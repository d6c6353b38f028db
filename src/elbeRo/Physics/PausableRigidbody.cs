using UnityEngine;

namespace elbeRo.Physics
{
	/// <summary>
	/// Freezes the rigidbody on this object while paused and restores its motion on continue.
	/// </summary>
	public class PausableRigidbody : MonoBehaviour, IPausable
	{
		#region Fields

		private Vector3 velocity;
		private Vector3 angularVelocity;
		private bool wasKinematic;

		#endregion

		#region Properties

		public bool IsPaused { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Stores the body's motion and makes it kinematic. Returns false when already paused.
		/// </summary>
		public bool Pause()
		{
			if (this.IsPaused)
			{
				return false;
			}

			var body = GetComponent<Rigidbody>();
			if (body)
			{
				this.velocity = body.velocity;
				this.angularVelocity = body.angularVelocity;
				this.wasKinematic = body.isKinematic;
				body.isKinematic = true;
			}

			this.IsPaused = true;
			return true;
		}

		/// <summary>
		/// Restores the stored kinematic state and motion. Returns false when not paused.
		/// </summary>
		public bool Continue()
		{
			if (!this.IsPaused)
			{
				return false;
			}

			var body = GetComponent<Rigidbody>();
			if (body)
			{
				body.isKinematic = this.wasKinematic;
				if (!this.wasKinematic)
				{
					body.velocity = this.velocity;
					body.angularVelocity = this.angularVelocity;
				}
			}

			this.IsPaused = false;
			return true;
		}

		#endregion
	}
}
