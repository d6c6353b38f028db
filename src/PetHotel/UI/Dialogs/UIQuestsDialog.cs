using elbeRo;
using elbeRo.Extensions;
using PetHotel.Events.Quests;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	/// <summary>
	/// Lists the player's quests, one row each with the quest's name. Showing the list marks
	/// the quests as seen.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Quests Dialog")]
	public sealed class UIQuestsDialog : AbstractDialog<UIQuestsDialog>
	{
		[SerializeField, VerifyNotNull, Tooltip("The row prefab (an inactive template with a Text on its root)")]
		private GameObject questItemPrefab;

		[SerializeField, VerifyNotNull, Tooltip("The layout group that holds the rows")]
		private LayoutGroup questLayoutGroup;

		protected override void OnAwake()
		{
			base.OnAwake();

			// The prefab is only copied.
			questItemPrefab.SetActive(false);
		}

		public void Show()
		{
			ShowInternal();
		}

		protected override void UpdateDataInternal()
		{
			questLayoutGroup.ClearItems<Text>();

			QuestRecord seenQuest = null;
			foreach (var quest in LocalPlayer.Instance.Record.Quests)
			{
				var go = GameObjectPool.Instantiate(questItemPrefab, questLayoutGroup.transform);
				go.SetActive(true);
				go.GetComponent<Text>().text = Localizer.Get(quest.Settings.Name);

				if (quest.IsNew)
				{
					quest.IsNew = false;
					seenQuest = quest;
				}
			}

			// One change event lets the menus update their new-quest indicators.
			if (seenQuest != null)
			{
				Singleton<EventSystem>.Instance.SendEvent<QuestChangedEvent>(e => e.Quest = seenQuest);
			}
		}
	}
}
