// Stand-in for UnityEngine.AI.NavMeshAgent: there is no navigation mesh, so the agent walks a straight line to its
// destination at its speed each frame, stopping at the stopping distance.
namespace UnityEngine.AI
{
	/// <summary>
	/// Moves its GameObject toward a destination in frame time.
	/// </summary>
	public sealed class NavMeshAgent : Behaviour
	{
		Vector3 destination;
		bool hasPath;
		bool stopped;

		#region Properties

		public float speed { get; set; } = 3.5f;

		/// <summary>
		/// Kept only: the agent faces its direction of travel at once.
		/// </summary>
		public float angularSpeed { get; set; } = 120f;

		public float stoppingDistance { get; set; }

		/// <summary>
		/// When false the transform is left in place; the agent has no position of its own here, so it does not advance.
		/// </summary>
		public bool updatePosition { get; set; } = true;

		public bool updateRotation { get; set; } = true;

		/// <summary>
		/// Kept only, as there are no off-mesh links.
		/// </summary>
		public bool autoTraverseOffMeshLink { get; set; } = true;

		/// <summary>
		/// The velocity of the last step.
		/// </summary>
		public Vector3 velocity { get; private set; }

		/// <summary>
		/// The velocity the agent wants toward its destination, zero once within the stopping distance or stopped.
		/// </summary>
		public Vector3 desiredVelocity
		{
			get
			{
				Vector3 toTarget = this.destination - this.transform.position;
				return this.hasPath && !this.stopped && toTarget.magnitude > this.stoppingDistance ? toTarget.normalized * this.speed : Vector3.zero;
			}
		}

		/// <summary>
		/// Straight-line distance to the destination; 0 without one.
		/// </summary>
		public float remainingDistance
		{
			get { return this.hasPath ? Vector3.Distance(this.transform.position, this.destination) : 0f; }
		}

		#endregion

		/// <summary>
		/// Sets the destination and starts moving; always succeeds here.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			this.destination = target;
			this.hasPath = true;
			return true;
		}

		public void Stop()
		{
			this.stopped = true;
			this.velocity = Vector3.zero;
		}

		public void Resume()
		{
			this.stopped = false;
		}

		private void Update()
		{
			this.velocity = Vector3.zero;
			float step = this.speed * Time.deltaTime;
			if (!this.hasPath || this.stopped || step <= 0f)
			{
				return;
			}
			Vector3 position = this.transform.position;
			Vector3 toTarget = this.destination - position;
			float distance = toTarget.magnitude;
			if (distance <= this.stoppingDistance)
			{
				return;
			}
			Vector3 direction = toTarget / distance;
			Vector3 next = position + direction * Mathf.Min(step, distance - this.stoppingDistance);
			this.velocity = (next - position) / Time.deltaTime;
			if (this.updatePosition)
			{
				this.transform.position = next;
			}
			if (this.updateRotation && (direction.x != 0f || direction.z != 0f))
			{
				this.transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0f, direction.z));
			}
		}
	}
}
