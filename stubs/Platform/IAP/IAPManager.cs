// Stand-in for the in-app purchase store (Google Play billing) behind the game's IAPManager. It
// connects at once, restores nothing and answers unpaid: no purchase comes from the store. Only a
// test's own RecordPurchase marks a sku as purchased.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PetHotel.Platform.IAP
{
	/// <summary>
	/// Connection to the store and the purchases it reported.
	/// </summary>
	public class IAPManager : MonoBehaviourSingleton<IAPManager>
	{
		private readonly HashSet<string> purchasedSkus = new HashSet<string>();

		/// <summary>
		/// Raised when a purchase finishes: success, sku, and whether it was restored.
		/// </summary>
		public event Action<bool, string, bool> OnPurchaseFinished;

		public bool IsConnected { get; private set; }

		/// <summary>
		/// Whether connecting shows its progress and error dialogs.
		/// </summary>
		public bool ShowConnectingDialogs { get; set; }

		public void TryConnect()
		{
			Debug.Log("IAP: connecting to the store" + (ShowConnectingDialogs ? "" : " silently"));
			IsConnected = true;
		}

		/// <summary>
		/// The store owns no purchases of this player, so nothing is restored.
		/// </summary>
		public void RestoreTransactions()
		{
			Debug.Log("IAP: restore transactions: nothing to restore");
		}

		/// <summary>
		/// Asks the store to sell <paramref name="sku"/>. No payment can be made here, so the
		/// purchase finishes unsuccessfully.
		/// </summary>
		public void Purchase(string sku)
		{
			Debug.Log("IAP: purchase of " + sku + " not paid");
			if (OnPurchaseFinished != null)
			{
				OnPurchaseFinished(false, sku, false);
			}
		}

		public bool IsPurchased(string sku)
		{
			return purchasedSkus.Contains(sku);
		}

		/// <summary>
		/// Records a purchase of <paramref name="sku"/> as if the store had reported it (for tests).
		/// </summary>
		public void RecordPurchase(string sku)
		{
			purchasedSkus.Add(sku);
			if (OnPurchaseFinished != null)
			{
				OnPurchaseFinished(true, sku, false);
			}
		}
	}
}
