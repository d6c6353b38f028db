using elbeRo.Database;
using UnityEngine;

namespace PetHotel.Platform.IAP
{
    /// <summary>
    /// A product of the in-app shop. Its id is the store's sku.
    /// </summary>
    public sealed class IAPItemSettings : ScriptableObject, IIdAsset
    {
        #region Exposed

        /// <summary>
        /// The product id in the store.
        /// </summary>
        [SerializeField]
        private string sku;

        /// <summary>
        /// Whether the shop lists the product.
        /// </summary>
        [SerializeField]
        private bool displayInShop = true;

        #endregion

        #region Properties

        public string Id
        {
            get { return sku; }
        }

        public bool DisplayInShop
        {
            get { return displayInShop; }
        }

        /// <summary>
        /// True once the store reported a purchase of the sku; false while no store is present.
        /// </summary>
        public bool IsPurchased
        {
            get
            {
                var manager = IAPManager.Instance;
                return manager && manager.IsPurchased(sku);
            }
        }

        #endregion
    }
}
