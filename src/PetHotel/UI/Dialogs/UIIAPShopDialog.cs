using System;
using System.Collections.Generic;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using PetHotel.Platform.IAP;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	/// <summary>
	/// The in-app shop: one row per product that the shop displays and the player has not
	/// bought. Clicking a row asks the store to buy it; the list is redrawn after each
	/// successful purchase.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: IAP Shop Dialog")]
	public sealed class UIIAPShopDialog : AbstractDialog<UIIAPShopDialog>
	{
		[SerializeField, VerifyNotNull, Tooltip("The row prefab (an inactive template with a Text on its root)")]
		private GameObject shopItemPrefab;

		[SerializeField, VerifyNotNull, Tooltip("The layout group that holds the rows")]
		private LayoutGroup shopLayoutGroup;

		private IAPItemSettings highlightedItem;
		private readonly Dictionary<GameObject, IAPItemSettings> rows = new Dictionary<GameObject, IAPItemSettings>();

		protected override void OnAwake()
		{
			base.OnAwake();

			// The prefab is only copied.
			shopItemPrefab.SetActive(false);
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			if (IAPManager.Instance)
			{
				IAPManager.Instance.OnPurchaseFinished += HandlePurchaseFinishedEvent;
			}
		}

		private void OnDisable()
		{
			if (IAPManager.Instance)
			{
				IAPManager.Instance.OnPurchaseFinished -= HandlePurchaseFinishedEvent;
			}
		}

		/// <summary>
		/// Shows the shop with the given product, if it is offered, listed first; onHide runs
		/// once the shop has closed.
		/// </summary>
		public void Show(IAPItemSettings highlightedItem = null, Action onHide = null)
		{
			this.highlightedItem = highlightedItem;
			ShowInternal(onHide);
		}

		protected override void UpdateDataInternal()
		{
			shopLayoutGroup.ClearItems<Text>();
			rows.Clear();

			var items = new List<IAPItemSettings>();
			foreach (var item in IAPItemDatabase.GetArrayOfItems())
			{
				if (item.DisplayInShop && !item.IsPurchased)
				{
					items.Insert(item == highlightedItem ? 0 : items.Count, item);
				}
			}

			foreach (var item in items)
			{
				var go = GameObjectPool.Instantiate(shopItemPrefab, shopLayoutGroup.transform);
				go.SetActive(true);
				go.GetComponent<Text>().text = Localizer.Get(item.Id);
				// Assigned with = so a pooled row never keeps a second handler.
				UGUIEventListener.Get(go).onPointerClick = HandleItemClickEvent;
				rows[go] = item;
			}
		}

		private void HandleItemClickEvent(GameObject row)
		{
			IAPItemSettings item;
			if (rows.TryGetValue(row, out item))
			{
				IAPManager.Instance.Purchase(item.Id);
			}
		}

		private void HandlePurchaseFinishedEvent(bool success, string sku, bool restored)
		{
			if (success && !IsHiding)
			{
				UpdateDataInternal();
			}
		}
	}
}
