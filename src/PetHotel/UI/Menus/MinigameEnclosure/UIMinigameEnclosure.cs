using elbeRo.UI.Menu;
using PetHotel.GameLogic.Minigames;
using UnityEngine;

namespace PetHotel.UI.Menus.MinigameEnclosure
{
	/// <summary>
	/// The menu shown while a minigame is played in an enclosure: the player's credits, days and
	/// quests, as on the HUD. Back stops the minigame and returns to the HUD.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Menus/MinigameEnclosure/UI: MinigameEnclosure Menu")]
	public sealed class UIMinigameEnclosure : AbstractPlayerMenu<UIMinigameEnclosure>
	{
		private void Update()
		{
			// Back closes an open dialog first.
			if (Input.GetKeyDown(KeyCode.Escape) && !MenuManager.Instance.IsAnyDialogActive)
			{
				MinigameRuntimeManager.StopMinigame(MinigameRuntimeManager.Current);
				MenuManager.Instance.ActivateMenu("HUD");
			}
		}
	}
}
