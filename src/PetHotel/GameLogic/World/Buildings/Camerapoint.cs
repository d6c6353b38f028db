/*
 * Keeps this camera point turned toward a target plus an offset on every frame, in edit mode as
 * well, and holds a field of view limited to between 1 and 179 degrees.
 */
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	[ExecuteInEditMode]
	[System.Serializable]
	public sealed class Camerapoint : CachedMonoBehaviour
	{
		[SerializeField]
		[Range(1, 179)]
		private float fieldOfView = 60;

		[SerializeField]
		private Transform target;

		[SerializeField]
		private Vector3 targetOffset;

		public float FieldOfView { get { return fieldOfView; } }

		protected override void OnEnable()
		{
			base.OnEnable();
		}

		private void OnDisable()
		{
		}

		private void Update()
		{
			// Without a target the rotation set in the scene is left alone.
			if (target)
			{
				cachedTransform.rotation = Quaternion.LookRotation((target.position + targetOffset) - cachedTransform.position);
			}
		}
	}
}
