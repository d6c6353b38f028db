using elbeRo.Database;
using elbeRo.Serialization;
using System;
using System.Runtime.Serialization;
using UnityEngine;


namespace PetHotel.GameLogic.Items
{
    /// <summary>
    /// Item record.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class ItemRecord:SerializedUnique
    {
        #region Exposed

        /// <summary>
        /// The item settings identifier.
        /// </summary>
        [DataMember]
        [SerializeField]
        private string itemSettingsId = IdAsset.InvalidId;
        /// <summary>
        /// The attributes.
        /// </summary>
        [DataMember]
        [SerializeField]
        private ItemAttributes attributes = new ItemAttributes();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the item settings identifier.
        /// </summary>
        [IgnoreDataMember]
        public string ItemSettingsId
        {
            // Holds InvalidId until the constructor or deserialization sets it.
            get { return itemSettingsId; }
        }

        /// <summary>
        /// Gets the icon of this item.
        /// </summary>
        [IgnoreDataMember]
        public Sprite Icon
        {
            // Goes through ItemSettings, so a deserialized record resolves its settings here too.
            get { return ItemSettings ? ItemSettings.Image : null; }
        }

        /// <summary>
        /// Gets the price.
        /// </summary>
        [IgnoreDataMember]
        public int Price
        {
            // Writes go to this record's own attributes, not to the ItemSettings asset, so prices
            // can differ per record.
            get { return attributes.price; }
            set { attributes.price = value; }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        [IgnoreDataMember]
        public int Count
        {
            get { return attributes.count; }
            set { attributes.count = value; }
        }

        /// <summary>
        /// Gets the item settings.
        /// </summary>
        [IgnoreDataMember]
        public ItemSettings ItemSettings
        {
            // The cache is marked NonSerialized, so a deserialized record resolves its settings
            // here on first access.
            get
            {
                if (cachedItem == null)
                {
                    // If the id is unknown the lookup fails, the cache stays null, and later calls
                    // retry the lookup.
                    Data.TryGetAsset<ItemSettings>(ItemSettingsId, out cachedItem);
                }

                return cachedItem;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the localized name.
        /// </summary>
        /// <returns>The localized name.</returns>
        public string GetLocalizedName()
        {
            // Throws NullReferenceException when the settings cannot be resolved.
            return Localizer.Get(ItemSettings.Name);
        }

        /// <summary>
        /// Gets the localized description name.
        /// </summary>
        /// <returns>The localized description name.</returns>
        public string GetLocalizedDescriptionName()
        {
            return Localizer.Get(ItemSettings.Description);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PetHotel.GameLogic.Items.ItemRecord"/> class.
        /// </summary>
        public ItemRecord(ItemSettings item)
        {
            // A reference item is stored by the id of its target, so saved records always point at
            // the concrete item; a reference with no target falls back to its own id.
            if(item.Type == ItemType.Reference && item.Reference)
            {
                itemSettingsId = item.Reference.Id;
                cachedItem = item.Reference;
            }
            else
            {
                itemSettingsId = item.Id;
                cachedItem = item;
            }

            // Only the count is copied from the settings; the price starts at zero.
            attributes.count = item.Count;
        }
        #endregion

        #region Fields

        /// <summary>
        /// The cached item settings.
        /// </summary>
        [NonSerialized]
        [IgnoreDataMember]
        private ItemSettings cachedItem;

        #endregion
    }
}
