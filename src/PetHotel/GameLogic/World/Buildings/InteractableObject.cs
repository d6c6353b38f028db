using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Object inside an enclosure the player can tap, such as a toy; it is only shown while the
	/// enclosure is unlocked. Its controller is created by the enclosure's controller.
	/// </summary>
	[AddComponentMenu("PetHotel/GameLogic/World/Buildings/World: Interactable Object")]
	public sealed class InteractableObject : CachedMonoBehaviour, IPointerClickHandler
	{
		private Collider cachedCollider;

		public InteractableObjectController Controller { get; set; }

		/// <summary>
		/// Whether taps reach the object, through its collider; false without a collider.
		/// </summary>
		public bool IsInteractable
		{
			get
			{
				if (!cachedCollider)
				{
					cachedCollider = GetComponent<Collider>();
				}
				return cachedCollider && cachedCollider.enabled;
			}
			set
			{
				if (!cachedCollider)
				{
					cachedCollider = GetComponent<Collider>();
				}
				if (cachedCollider)
				{
					cachedCollider.enabled = value;
				}
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (Controller != null)
			{
				Controller.Interact();
			}
		}
	}
}
