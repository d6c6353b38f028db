using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI
{
	/// <summary>
	/// The root canvas of the user interface; parents the icons of item collect messages.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/UI: Canvas")]
	public sealed class UICanvas : MonoBehaviourSingleton<UICanvas>
	{
		/// <summary>
		/// How long one icon flies, in unscaled seconds.
		/// </summary>
		private const float FlightDuration = 0.5f;

		/// <summary>
		/// Flies amount copies of the icon, one every interval seconds, from one position to
		/// another. Each arrival plays the sound and calls onItemArrived; onComplete runs once the
		/// last one has arrived. The icons are parented to parent, or to the canvas when null.
		/// Run it with Coroutine.Create.
		/// </summary>
		public static IEnumerator ShowItemsCollectMessage(Sprite icon, int amount, Transform parent,
			AudioObject singleItemSound, Vector3 from, Vector3 to, float interval,
			Action onItemArrived, Action onComplete)
		{
			if (!parent && Instance)
			{
				parent = Instance.cachedTransform;
			}

			int arrived = 0;
			for (int i = 0; i < amount; i++)
			{
				var item = new GameObject("CollectedItem");
				item.transform.parent = parent;
				item.transform.position = from;
				item.AddComponent<Image>().sprite = icon;

				Coroutine.Create(Fly(item.transform, from, to, () =>
					{
						arrived++;
						if (singleItemSound)
						{
							AudioManager.Play(singleItemSound);
						}

						if (onItemArrived != null)
						{
							onItemArrived();
						}
					}));

				if (i < amount - 1)
				{
					yield return new WaitForSeconds(interval);
				}
			}

			while (arrived < amount)
			{
				yield return null;
			}

			if (onComplete != null)
			{
				onComplete();
			}
		}

		/// <summary>
		/// Moves the icon from one position to the other, destroys it and calls onArrived.
		/// </summary>
		private static IEnumerator Fly(Transform item, Vector3 from, Vector3 to, Action onArrived)
		{
			for (float time = 0f; time < FlightDuration; time += Time.unscaledDeltaTime)
			{
				if (item)
				{
					item.position = Vector3.Lerp(from, to, time / FlightDuration);
				}
				yield return null;
			}

			if (item)
			{
				Destroy(item.gameObject);
			}

			onArrived();
		}
	}
}
