using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Dirt object inside an enclosure that shows highlight effects while it can be dragged onto;
	/// a tap cleans the enclosure.
	/// </summary>
	public class Dirt : CachedMonoBehaviour, IEnclosureDragTarget, IPointerClickHandler
	{
		[Header("Highlight")]
		[SerializeField]
		private Vector3 highlightOffset;

		[SerializeField]
		private GameObject highlightFX;
		private GameObject highlightInstance = null;

		public DragTargetType DragTarget { get { return DragTargetType.Enclosure; } }

		public void ShowHighlight(bool show)
		{
			if (show)
			{
				if (highlightFX)
				{
					// A second show before a hide overwrites the reference, so the earlier
					// instance is not returned to the pool.
					highlightInstance = GameObjectPool.Instantiate(highlightFX, cachedTransform, cachedTransform.position + highlightOffset);
				}
			}
			else
			{
				if (highlightInstance)
				{
					GameObjectPool.ReturnToPool(highlightInstance);
					highlightInstance = null;
				}
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			var enclosure = GetComponentInParent<Enclosure>();
			if (enclosure.Controller)
			{
				enclosure.Controller.TryClean();
			}
		}
	}
}
