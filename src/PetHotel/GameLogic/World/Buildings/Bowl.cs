using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Food or water bowl of an enclosure that shows how full it is; a tap fills it.
	/// </summary>
	[AddComponentMenu("PetHotel/GameLogic/World/Buildings/World: Bowl")]
	public sealed class Bowl : CachedMonoBehaviour, IPointerClickHandler
	{
		/// <summary>
		/// One object per fill state, indexed by the BowlState value; a missing entry shows
		/// nothing for that state.
		/// </summary>
		[SerializeField]
		private GameObject[] fillStates;

		[SerializeField]
		private ParticleSystem fillEffect;

		private BowlState state;

		/// <summary>
		/// Shows the object of the given fill state, or none while the enclosure is locked. A
		/// visible change that is not immediate plays the fill effect once the bowl got fuller.
		/// </summary>
		public void UpdateState(BowlState state, bool unlocked, bool immediately)
		{
			for (int i = 0; i < fillStates.Length; i++)
			{
				if (fillStates[i])
				{
					fillStates[i].SetActive(unlocked && i == (int)state);
				}
			}

			if (!immediately && unlocked && state > this.state && fillEffect)
			{
				fillEffect.Play(true);
			}
			this.state = state;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			var enclosure = GetComponentInParent<Enclosure>();
			if (enclosure.Controller)
			{
				enclosure.Controller.TryFillBowl(this);
			}
		}
	}
}
