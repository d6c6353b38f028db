using UnityEngine;

namespace elbeRo.Physics
{
	/// <summary>
	/// Relays the trigger messages of the collider on this object as events.
	/// </summary>
	public class TriggerDelegate : MonoBehaviour
	{
		/// <summary>
		/// A trigger event: this object's collider and the other one.
		/// </summary>
		public delegate void TriggerDel(Collider self, Collider other);

		public event TriggerDel TriggerEnter;
		public event TriggerDel TriggerStay;
		public event TriggerDel TriggerExit;

		/// <summary>
		/// The collider the events name as their own.
		/// </summary>
		private Collider cachedCollider;

		void Awake()
		{
			this.cachedCollider = GetComponent<Collider>();
		}

		void OnTriggerEnter(Collider other)
		{
			if (this.TriggerEnter != null)
			{
				this.TriggerEnter(this.cachedCollider, other);
			}
		}

		void OnTriggerStay(Collider other)
		{
			if (this.TriggerStay != null)
			{
				this.TriggerStay(this.cachedCollider, other);
			}
		}

		void OnTriggerExit(Collider other)
		{
			if (this.TriggerExit != null)
			{
				this.TriggerExit(this.cachedCollider, other);
			}
		}
	}
}
