// Stand-in for UnityEngine.Transform and RectTransform: the parent/child hierarchy and local and world
// position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Position, rotation and scale of a GameObject, relative to its parent.
	/// </summary>
	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		Vector3 localPositionValue = Vector3.zero;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;

		internal Transform()
		{
		}

		#region Hierarchy

		/// <summary>
		/// The parent; setting it keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent
		{
			get { return this.parentTransform; }
			set { this.SetParent(value, true); }
		}

		public Transform GetChild(int index)
		{
			return this.children[index];
		}

		/// <summary>
		/// The child with the name, or the descendant at a path of names separated by '/'; null if there is none.
		/// </summary>
		public Transform Find(string n)
		{
			var found = this;
			foreach (var name in n.Split('/'))
			{
				found = found.children.Find(child => child.name == name);
				if (found == null)
				{
					return null;
				}
			}
			return found;
		}

		public void SetParent(Transform parent)
		{
			this.SetParent(parent, true);
		}

		/// <summary>
		/// Moves the transform under a new parent (last among its children); the GameObject's active state follows
		/// the new parent's, with OnEnable or OnDisable as needed.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			this.CheckAlive();
			for (var p = parent; p != null; p = p.parentTransform)
			{
				if (p == this)
				{
					Debug.LogError("A transform cannot be parented to itself or one of its children.");
					return;
				}
			}
			var position = this.position;
			var rotation = this.rotation;
			var scale = this.lossyScale;
			bool wasActive = this.go.activeInHierarchy;
			this.Detach();
			this.parentTransform = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			if (worldPositionStays)
			{
				this.position = position;
				this.rotation = rotation;
				this.localScale = parent == null ? scale : Divide(scale, parent.lossyScale);
			}
			GameObject.HierarchyChanged(this.go, wasActive);
		}

		/// <summary>
		/// Removes this transform from its parent's children.
		/// </summary>
		internal void Detach()
		{
			if (this.parentTransform != null)
			{
				this.parentTransform.children.Remove(this);
				this.parentTransform = null;
			}
		}

		#endregion

		#region Local values

		public Vector3 localPosition
		{
			get { return this.localPositionValue; }
			set { this.localPositionValue = value; }
		}

		public Quaternion localRotation
		{
			get { return this.localRotationValue; }
			set { this.localRotationValue = value; }
		}

		public Vector3 localScale
		{
			get { return this.localScaleValue; }
			set { this.localScaleValue = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return this.localRotationValue.eulerAngles; }
			set { this.localRotationValue = Quaternion.Euler(value); }
		}

		#endregion

		#region World values

		public Vector3 position
		{
			get { return this.parentTransform == null ? this.localPositionValue : this.parentTransform.TransformPoint(this.localPositionValue); }
			set { this.localPositionValue = this.parentTransform == null ? value : this.parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return this.parentTransform == null ? this.localRotationValue : this.parentTransform.rotation * this.localRotationValue; }
			set { this.localRotationValue = this.parentTransform == null ? value : Quaternion.Inverse(this.parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return this.rotation.eulerAngles; }
			set { this.rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// The world scale as the product of the local scales up the hierarchy (exact without rotated non-uniform scales).
		/// </summary>
		public Vector3 lossyScale
		{
			get { return this.parentTransform == null ? this.localScaleValue : Multiply(this.parentTransform.lossyScale, this.localScaleValue); }
		}

		public Vector3 forward
		{
			get { return this.rotation * Vector3.forward; }
		}

		/// <summary>
		/// Converts a point from this transform's local space to world space.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point)
		{
			var inParent = this.localPositionValue + this.localRotationValue * Multiply(this.localScaleValue, point);
			return this.parentTransform == null ? inParent : this.parentTransform.TransformPoint(inParent);
		}

		/// <summary>
		/// Converts a point from world space to this transform's local space.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var inParent = this.parentTransform == null ? point : this.parentTransform.InverseTransformPoint(point);
			return Divide(Quaternion.Inverse(this.localRotationValue) * (inParent - this.localPositionValue), this.localScaleValue);
		}

		static Vector3 Multiply(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		#endregion

		/// <summary>
		/// Takes the place of another transform of the same GameObject, with its hierarchy and local values.
		/// </summary>
		internal void ReplaceTransform(Transform old)
		{
			this.localPositionValue = old.localPositionValue;
			this.localRotationValue = old.localRotationValue;
			this.localScaleValue = old.localScaleValue;
			this.parentTransform = old.parentTransform;
			if (this.parentTransform != null)
			{
				this.parentTransform.children[this.parentTransform.children.IndexOf(old)] = this;
			}
			this.children.AddRange(old.children);
			foreach (var child in this.children)
			{
				child.parentTransform = this;
			}
			old.destroyed = true;
		}
	}

	/// <summary>
	/// The Transform of a UI element; its rectangle layout is not modelled.
	/// </summary>
	public sealed class RectTransform : Transform
	{
	}
}
