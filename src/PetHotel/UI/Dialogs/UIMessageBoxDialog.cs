using System;
using System.Collections.Generic;
using elbeRo;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: MessageBox Dialog")]
	public class UIMessageBoxDialog : AbstractDialog<UIMessageBoxDialog>
	{
		[SerializeField, VerifyNotNull, Header("Dynamic Data")]
		private Text headlineText;

		[SerializeField, VerifyNotNull]
		private Text messageText;

		[SerializeField, VerifyNotNull, Tooltip("The button prefab")]
		private GameObject buttonPrefab;

		[SerializeField, VerifyNotNull, Tooltip("the grid which will be used to display all buttons")]
		private LayoutGroup buttonLayoutGroup;

		private ButtonCallback[] currentButtons;
		private Dictionary<GameObject, Action> buttonInstances = new Dictionary<GameObject, Action>();

		private string currentHeadlineLocaId;
		private string currentTextLocaId;

		public class ButtonCallback
		{
			public ButtonCallback(string label, Action callback)
			{
				this.Label = label;
				this.Callback = callback;
			}

			public string Label { get; private set; }

			public Action Callback { get; private set; }
		}

		protected override void OnAwake()
		{
			base.OnAwake();

			// Hide the buttons which will be used as prefab
			buttonPrefab.SetActive(false);
		}

		public void Show(string headlineLocaId, string textLocaId, params ButtonCallback[] buttons)
		{
			currentButtons = buttons;
			currentHeadlineLocaId = headlineLocaId;
			currentTextLocaId = textLocaId;

			ShowInternal();
		}

		protected override void UpdateDataInternal()
		{
			// Clear all intance info
			CleanUp();

			// Instantiate buttons based on the input actions
			if (buttonPrefab)
			{
				// A null button array throws here; pass no buttons rather than null to get a
				// dialog without buttons.
				for (int i = 0, iend = currentButtons.Length; i < iend; ++i)
				{
					var dataSet = currentButtons[i];

					// Instantiate button
					var buttonInstance = GameObjectPool.Instantiate(buttonPrefab, buttonLayoutGroup ? buttonLayoutGroup.transform : this.transform);
					buttonInstance.SetActive(true);

					// Set button text
					var buttonText = buttonInstance.GetComponentInChildren<Text>();
					if (buttonText)
					{
						buttonText.text = Localizer.Get(dataSet.Label);
					}

					// Connect button to method
					var eventListener = UGUIEventListener.Get(buttonInstance);
					// Every button shares one handler; the clicked GameObject is the key that
					// picks its callback from buttonInstances. Assigned with = so a pooled
					// button never keeps a second handler.
					eventListener.onPointerClick = HandleButtonClickedEvent;
					eventListener.Interactable = true;

					// Store button instance
					buttonInstances[buttonInstance] = dataSet.Callback;
				}
			}

			// Bind UI data
			headlineText.text = Localizer.Get(currentHeadlineLocaId);
			messageText.text = Localizer.Get(currentTextLocaId);
		}

		private void HandleButtonClickedEvent(GameObject go)
		{
			// The dialog is hidden before the callback runs, so a callback may open another
			// dialog, including this one, without the hide closing it.
			this.Hide();

			Action buttonCallback;
			if (buttonInstances.TryGetValue(go, out buttonCallback))
			{
				if (buttonCallback != null)
				{
					buttonCallback();
				}
			}
		}

		private void HandleCloseButtonClicked(GameObject go)
		{
			Hide();
		}

		private void CleanUp()
		{
			// Destroy all button instances
			foreach (var instanceRecord in buttonInstances)
			{
				GameObjectPool.ReturnToPool(instanceRecord.Key);
			}

			buttonInstances.Clear();
		}
	}
}
