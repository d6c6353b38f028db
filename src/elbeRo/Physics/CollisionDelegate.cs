using UnityEngine;

namespace elbeRo.Physics
{
	/// <summary>
	/// Relays the collision messages of this object as events.
	/// </summary>
	public class CollisionDelegate : MonoBehaviour
	{
		/// <summary>
		/// A collision event.
		/// </summary>
		public delegate void CollisionDel(Collision col);

		public event CollisionDel CollisionEnter;
		public event CollisionDel CollisionStay;
		public event CollisionDel CollisionExit;

		void OnCollisionEnter(Collision col)
		{
			if (this.CollisionEnter != null)
			{
				this.CollisionEnter(col);
			}
		}

		void OnCollisionStay(Collision col)
		{
			if (this.CollisionStay != null)
			{
				this.CollisionStay(col);
			}
		}

		void OnCollisionExit(Collision col)
		{
			if (this.CollisionExit != null)
			{
				this.CollisionExit(col);
			}
		}
	}
}
