using UnityEngine;

namespace PetHotel.UI.Menus.MinigameEnclosure
{
	/// <summary>
	/// The menu shown while a minigame is played in an enclosure: the player's credits, days and
	/// quests, as on the HUD.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Menus/MinigameEnclosure/UI: MinigameEnclosure Menu")]
	public sealed class UIMinigameEnclosure : AbstractPlayerMenu<UIMinigameEnclosure>
	{
	}
}
