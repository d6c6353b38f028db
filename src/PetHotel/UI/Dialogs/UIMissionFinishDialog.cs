/*
 * Shows the end-of-mission dialog with a counted-up credit reward, satisfaction icons and an
 * optional rewarded-video bonus. Show zeroes the credit text and starts ScoreRoutine, which counts
 * credits up to the reward while popping in one icon per satisfaction point; rewardCoroutine stays
 * set until that routine ends. PerformDefaultAction does nothing while it is set, and otherwise
 * flies coins to the HUD, hides the dialog when they arrive and logs the mission. The bonus button
 * plays a video, sets the multiplier from the result and then runs the same default action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using elbeRo;
using elbeRo.Extensions;
using PetHotel.Extensions;
using PetHotel.GameLogic;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Player;
using PetHotel.Platform;
using PetHotel.Platform.Ads;
using PetHotel.UI.Menus;
using PetHotel.UI.Menus.HUD;
using PetHotel.UI.Menus.MinigameEnclosure;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: MissionFinish Dialog")]
	public sealed class UIMissionFinishDialog : AbstractDialog<UIMissionFinishDialog>
	{
		// buttons
		[SerializeField, VerifyNotNull]
		private GameObject bonusButton;

		// data
		[SerializeField, VerifyNotNull, Header("Dynamic Data")]
		private Image animalPortrait;

		[SerializeField, VerifyNotNull]
		private Text debriefingTextLabel;

		[SerializeField, VerifyNotNull]
		private Image ownerPortrait;

		[SerializeField, VerifyNotNull]
		private Text rewardCreditsText;

		[SerializeField, VerifyNotNull]
		private Image coinImage;

		// sound
		[SerializeField, VerifyNotNull, Header("Sound")]
		private AudioObject rewardSound;

		[SerializeField, VerifyNotNull]
		private AudioObject singleRewardSound;

		[SerializeField, VerifyNotNull]
		private AudioObject missionFinishedSound;

		[SerializeField, VerifyNotNull]
		private AudioObject popinSound;

		[SerializeField, VerifyNotNull]
		private GameObject[] satisfactionIcons;

		[SerializeField, VerifyNotNull]
		private GameObject effect;

		[SerializeField, VerifyNotNull]
		private AudioObject coinSound;

		private MissionRecord currentMission;

		// score count only
		private Coroutine rewardCoroutine;

		//tweenInstances for mission popin steps (animals, scoring)
		private List<AbstractGoTween> tweenInstances = new List<AbstractGoTween>();

		protected override void OnAwake()
		{
			base.OnAwake();

			// Attach rewardedvideo button callback to event
			elbeRo.UI.UGUI.UGUIEventListener.Get(bonusButton).onPointerClick += HandleBonusButtonClickEvent;
		}

		/// <summary>
		/// Availability events are only subscribed while enabled, and every satisfaction icon is
		/// hidden so ScoreRoutine can pop them in again.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();

			// Attach event listener
			if (SupersonicManager.Instance)
			{
				SupersonicManager.Instance.OnRewardedVideoAvailabilityChanged += HandleRewardedVideoAvailableChangedEvent;
			}

			// Reset visibiltiy
			for (var i = 0; i < satisfactionIcons.Length; i++)
			{
				satisfactionIcons[i].SetActive(false);
			}
		}

		/// <summary>
		/// Tweens remove themselves from tweenInstances when they complete, so this destroys only
		/// unfinished ones, including the endless wobble.
		/// </summary>
		private void OnDisable()
		{
			// Remove event listener
			if (SupersonicManager.Instance)
			{
				SupersonicManager.Instance.OnRewardedVideoAvailabilityChanged -= HandleRewardedVideoAvailableChangedEvent;
			}

			if (rewardCoroutine != null)
			{
				rewardCoroutine.KillCoroutine();
				rewardCoroutine = null;
			}

			for (var i = 0; i < tweenInstances.Count; i++)
			{
				tweenInstances[i].destroy();
			}
			tweenInstances.Clear();
		}

		/// <summary>
		/// ScoreRoutine first waits 0.5 s, then counts up from the zeroed credit text.
		/// </summary>
		public void Show(MissionRecord missionRecord, Action onHide)
		{
			AudioManager.Play(missionFinishedSound);

			currentMission = missionRecord;

			// Reset Credits
			rewardCreditsText.text = 0.ToCredits();

			// Start scoring procedure
			rewardCoroutine = Coroutine.Create(ScoreRoutine(missionRecord));

			ShowInternal(onHide);
		}

		protected override void UpdateDataInternal()
		{
			// Is mission bonus button available?
			bonusButton.SetActive(SupersonicManager.Instance.RewardedVideoAvailable);

			// debriefing text
			debriefingTextLabel.text = currentMission.GetLocalizedDebriefing();

			// Animal record portrait
			animalPortrait.ApplySprite(currentMission.Animals[0].Record.Settings.PortraitImage);

			// Owner portrait
			ownerPortrait.ApplySprite(currentMission.Owner.Settings.Portrait);
		}

		/// <summary>
		/// Returning while rewardCoroutine is set means the reward is paid only after ScoreRoutine
		/// finishes. The first callback highlights both coin counters; the second hides the dialog
		/// through the base action.
		/// </summary>
		protected override void PerformDefaultAction()
		{
			// Abort if reward coroutine is still active
			if (rewardCoroutine != null)
			{
				return;
			}

			// Disable rewarded video button anyway
			SetInteractable(false);

			// Give rewards and then close dialog
			var imageStartPos = coinImage.transform.position;
			var imageEndPos = UIHUDMenu.Instance.CoinsDisplay.position;
			Coroutine.Create(UICanvas.ShowItemsCollectMessage(coinImage.sprite, currentMission.GetReward(), null, singleRewardSound, imageStartPos, imageEndPos, 0.1f, () =>
				{
					// highlight coin counters, that the user recognizes that he got the coins
					UIHUDMenu.Instance.HighlightCoinDisplay();
					UIMinigameEnclosure.Instance.HighlightCoinDisplay();
				}, () =>
				{
					// Hide dialog
					base.PerformDefaultAction();
				}));

			// The mission is logged with whether its multiplier exceeds 1 and with its average
			// satisfaction.
			AudioManager.Play(rewardSound);

			// Track finished mission
			Tracking.LogMissionFinished(currentMission.BonusMultiplier > 1, currentMission.AverageSatisfaction);
		}

		#region UI Callback Methods
		/// <summary>
		/// The result sets BonusMultiplier to 2 if the video was shown and to 1 if not, stores the
		/// flag on the local player, refreshes the credit text from GetReward and then pays out.
		/// </summary>
		private void HandleBonusButtonClickEvent(GameObject button)
		{
			// Show Supersonic Rewarded Video
			SupersonicManager.Instance.ShowRewardedVideo("DefaultRewardedVideo", (bool videoShown) =>
			{
				currentMission.BonusMultiplier = videoShown ? 2 : 1;
				LocalPlayer.Instance.WatchedRewardedVideo = videoShown;
				rewardCreditsText.text = currentMission.GetReward().ToCredits();

				this.PerformDefaultAction();
			});
		}

		/// <summary>
		/// Ignores the passed flag and reads the current availability from the manager.
		/// </summary>
		private void HandleRewardedVideoAvailableChangedEvent(bool available)
		{
			bonusButton.SetActive(SupersonicManager.Instance.RewardedVideoAvailable);
		}
		#endregion

		/// <summary>
		/// Example: satisfaction 3 gives a 1.5 s count-up and three icons at 0.5 s steps, so the
		/// routine ends about 2 s after it starts (0.5 s delay plus three waits).
		/// </summary>
		IEnumerator ScoreRoutine(MissionRecord mission)
		{
			yield return new WaitForSeconds(.5f);

			int satisfaction = mission.AverageSatisfaction;

			// gain movie effect for the score
			var coinDuration = satisfaction * .5f;

			// count up coins to show reward in motion
			CounterTools.StartCountUpTime(0, mission.GetReward(), coinDuration, 0, (i) =>
			{
				rewardCreditsText.text = i.ToCredits();
				AudioManager.Play(coinSound);
			});

			// Icon i is satisfactionIcons[i - 1]; only the fourth gets the looping wobble, because
			// animated is i == 4.
			for (int i = 1; i <= satisfaction; ++i)
			{
				GameObject go = satisfactionIcons[i - 1];

				PopInGameObject(go, i == 4, null, popinSound);

				yield return new WaitForSeconds(.5f);
			}

			// Clearing this is what lets PerformDefaultAction pay out.
			rewardCoroutine = null;
		}

		// --------- CORE FUNCTIONALITY ------------------------------------------------- //

		private void PopInGameObject(GameObject go, bool animated = true, GameObject effectPrefab = null, AudioObject sound = null, Action onComplete = null)
		{
			// clean up old tweens
			Go.killAllTweensWithTarget(go.transform);
			// activate gameobject
			go.SetActive(true);

			// fade in via canvas group
			var canvasGroup = go.GetComponent<CanvasGroup>();
			if (canvasGroup)
			{
				canvasGroup.alpha = 0.0f;

				tweenInstances.Add(Go.to(canvasGroup, 0.5f,
					new GoTweenConfig()
					.floatProp("alpha", 1f)
					.onComplete(t =>
					{
						// remove tween when complete
						tweenInstances.Remove(t);
					})));
			}

			// animate from 0 to big scaling
			tweenInstances.Add(Go.from(go.transform, 0.5f,
				new GoTweenConfig()
				.scale(go.transform.localScale * 5.0f)
				.setEaseType(GoEaseType.QuadIn)
				.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
				.onComplete(goTween =>
					{
						// remove previous tween when complete
						tweenInstances.Remove(goTween);

						// Once the shrink from 5x scale lands, the sound plays, an optional effect
						// spawns at the icon's position and rotation, and a 0.1 s shake starts.
						AudioManager.Play(sound);

						if (effectPrefab)
						{
							var effectInstance = GameObjectPool.Instantiate(effectPrefab, this.transform);
							effectInstance.transform.position = go.transform.position;
							effectInstance.transform.rotation = go.transform.rotation;
						}

						// add new shake tween
						tweenInstances.Add(Go.to(go.transform, 0.1f,
							new GoTweenConfig()
							.shake(Vector3.forward * 15, GoShakeType.Eulers, 1)
							.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
							.onComplete(shakeTween =>
								{
									// remove previous tween when complete
									tweenInstances.Remove(shakeTween);

									// The ping-pong rotation repeats without end (-1 iterations)
									// after a random 0 to 1 s delay.
									if (animated)
									{
										tweenInstances.Add(Go.to(go.transform, 1.0f,
											new GoTweenConfig()
											.localRotation(Vector3.forward * 15)
											.setDelay(UnityEngine.Random.Range(0, 1.0f))
											.setIterations(-1, GoLoopType.PingPong)
											.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
											.setEaseType(GoEaseType.QuadInOut)));
									}
								})));

						// onComplete runs as soon as the shake starts, not after it ends.
						if (onComplete != null)
						{
							onComplete();
						}
					})));
		}
	}
}
