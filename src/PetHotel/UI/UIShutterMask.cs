using System;
using elbeRo.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI
{
	/// <summary>
	/// Full screen overlay that covers the screen while menus are swapped behind it. The
	/// component sits on an always active object; the mask child with its canvas group is what
	/// shows.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/UI: Shutter Mask")]
	public sealed class UIShutterMask : MonoBehaviourSingleton<UIShutterMask>
	{
		/// <summary>
		/// How long covering and uncovering take, in unscaled seconds.
		/// </summary>
		private const float FadeDuration = 0.25f;

		/// <summary>
		/// The overlay; an optional canvas group on it is faded.
		/// </summary>
		[SerializeField, elbeRo.VerifyNotNull]
		private GameObject mask;

		/// <summary>
		/// The optional icon shown on the overlay.
		/// </summary>
		[SerializeField]
		private Image iconImage;

		/// <summary>
		/// Covers the screen, showing the icon if one is given, then calls onCovered. Animated
		/// covering fades the mask in first; otherwise onCovered runs at once.
		/// </summary>
		public void Show(Sprite icon, Action onCovered, bool animated)
		{
			var canvasGroup = this.mask.GetComponent<CanvasGroup>();
			Go.killAllTweensWithTarget(canvasGroup);
			this.mask.SetActive(true);

			if (this.iconImage)
			{
				this.iconImage.gameObject.SetActive(icon);
				this.iconImage.ApplySprite(icon);
			}

			if (animated && canvasGroup)
			{
				canvasGroup.alpha = 0f;
				Go.to(canvasGroup, FadeDuration, new GoTweenConfig()
					.floatProp("alpha", 1f)
					.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
					.onComplete(tween =>
					{
						if (onCovered != null)
						{
							onCovered();
						}
					}));
				return;
			}

			if (canvasGroup)
			{
				canvasGroup.alpha = 1f;
			}

			if (onCovered != null)
			{
				onCovered();
			}
		}

		/// <summary>
		/// Uncovers the screen: fades the mask out, if it has a canvas group, and deactivates it.
		/// </summary>
		public void Hide()
		{
			var canvasGroup = this.mask.GetComponent<CanvasGroup>();
			if (!canvasGroup)
			{
				this.mask.SetActive(false);
				return;
			}

			Go.killAllTweensWithTarget(canvasGroup);
			Go.to(canvasGroup, FadeDuration, new GoTweenConfig()
				.floatProp("alpha", 0f)
				.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
				.onComplete(tween => this.mask.SetActive(false)));
		}
	}
}
