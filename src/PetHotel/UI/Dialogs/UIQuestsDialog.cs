using System.Collections.Generic;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using PetHotel.Events.Quests;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.UI.Menus.HUD;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	/// <summary>
	/// Lists the player's quests, one row each with the quest's name, its description and the
	/// progress of each goal; a succeeded quest's row has a claim button. Claiming pays the
	/// quest's rewards, removes it and starts the next quest of its chain. Showing the list marks
	/// the quests as seen.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Quests Dialog")]
	public sealed class UIQuestsDialog : AbstractDialog<UIQuestsDialog>
	{
		[SerializeField, VerifyNotNull, Tooltip("The row prefab (an inactive template with a Text for the name on its root and the children DescriptionText, ProgressText and ClaimButton)")]
		private GameObject questItemPrefab;

		[SerializeField, VerifyNotNull, Tooltip("The layout group that holds the rows")]
		private LayoutGroup questLayoutGroup;

		private readonly Dictionary<GameObject, QuestRecord> claimButtons = new Dictionary<GameObject, QuestRecord>();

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
			claimButtons.Clear();

			QuestRecord seenQuest = null;
			foreach (var quest in LocalPlayer.Instance.Record.Quests)
			{
				var go = GameObjectPool.Instantiate(questItemPrefab, questLayoutGroup.transform);
				go.SetActive(true);
				go.GetComponent<Text>().text = Localizer.Get(quest.Settings.Name);
				go.transform.Find("DescriptionText").GetComponent<Text>().text = Localizer.Get(quest.Settings.Description);

				// One "progress/value" entry per goal, e.g. "1/1 0/2".
				var progress = new List<string>();
				foreach (var goal in quest.Settings.Goals)
				{
					if (goal)
					{
						progress.Add(quest.CreateOrLoadGoalRecord(goal).Progress + "/" + goal.Value);
					}
				}
				go.transform.Find("ProgressText").GetComponent<Text>().text = string.Join(" ", progress.ToArray());

				var claimButton = go.transform.Find("ClaimButton").gameObject;
				claimButton.SetActive(quest.GetIsSucceeded());
				// Assigned with = so a pooled row never keeps a second handler.
				UGUIEventListener.Get(claimButton).onPointerClick = HandleClaimButtonClickEvent;
				claimButtons[claimButton] = quest;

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

		/// <summary>
		/// Pays the quest's reward credits and items, removes the quest, accepts the next quest of
		/// its chain unless the player holds it already, and redraws the list.
		/// </summary>
		private void HandleClaimButtonClickEvent(GameObject button)
		{
			QuestRecord quest;
			if (!claimButtons.TryGetValue(button, out quest))
			{
				return;
			}

			var player = LocalPlayer.Instance;
			var settings = quest.Settings;
			player.Record.Credits += settings.RewardCredits;
			foreach (var item in settings.RewardItems)
			{
				var record = player.AddItem(item);
				UIHUDMenu.Instance.ShowItemCollect(item);
				UIHUDMenu.Instance.HighlightCollect(record);
			}

			QuestManager.RemoveQuest(quest.Controller);
			player.Record.Quests.Remove(quest);
			var next = QuestDatabase.GetNextQuest(settings);
			if (next && !player.Record.Quests.Exists(q => q.Settings == next))
			{
				player.AcceptQuest(new QuestRecord(next));
			}

			// Lets the menus update their quest indicators.
			Singleton<EventSystem>.Instance.SendEvent<QuestChangedEvent>(e => e.Quest = quest);
			UpdateDataInternal();
		}
	}
}
