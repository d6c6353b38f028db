// Stand-in for the engine's physics components: Rigidbody, Collider, joints, PhysicMaterial and Collision. There is
// no solver: bodies keep the values they are given and move only through MovePosition/MoveRotation.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Axes a Rigidbody may not move or rotate along (values as in the engine).
	/// </summary>
	[Flags]
	public enum RigidbodyConstraints
	{
	}

	/// <summary>
	/// A physics body; its values are kept, the solver that would use them is not modelled.
	/// </summary>
	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1f;

		public float drag { get; set; }

		public float angularDrag { get; set; } = 0.05f;

		public RigidbodyConstraints constraints { get; set; }

		public Vector3 velocity { get; set; }

		public Vector3 angularVelocity { get; set; }

		public bool isKinematic { get; set; }

		/// <summary>
		/// Moves the body to the world position, here at once.
		/// </summary>
		public void MovePosition(Vector3 position)
		{
			this.transform.position = position;
		}

		/// <summary>
		/// Turns the body to the world rotation, here at once.
		/// </summary>
		public void MoveRotation(Quaternion rot)
		{
			this.transform.rotation = rot;
		}
	}

	/// <summary>
	/// Surface friction and bounce of colliders (pre-2023 spelling).
	/// </summary>
	public sealed class PhysicMaterial : Object
	{
	}

	/// <summary>
	/// A collision shape. Though a Component, it can be enabled and disabled.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		public PhysicMaterial sharedMaterial { get; set; }
	}

	/// <summary>
	/// What the engine passes to OnCollisionEnter/Stay/Exit.
	/// </summary>
	public class Collision
	{
	}

	/// <summary>
	/// One limit of a joint.
	/// </summary>
	[Serializable]
	public struct SoftJointLimit
	{
	}

	/// <summary>
	/// Base of the joints that tie a body to another.
	/// </summary>
	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }

		public Vector3 anchor { get; set; }

		public Vector3 axis { get; set; } = Vector3.right;

		public float breakForce { get; set; } = float.PositiveInfinity;

		public float breakTorque { get; set; } = float.PositiveInfinity;
	}

	/// <summary>
	/// A ball-and-socket joint with twist and swing limits, as used for ragdolls.
	/// </summary>
	public sealed class CharacterJoint : Joint
	{
		public Vector3 swingAxis { get; set; } = Vector3.up;

		public SoftJointLimit lowTwistLimit { get; set; }

		public SoftJointLimit highTwistLimit { get; set; }

		public SoftJointLimit swing1Limit { get; set; }

		public SoftJointLimit swing2Limit { get; set; }
	}
}
