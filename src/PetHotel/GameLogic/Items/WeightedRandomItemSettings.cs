using elbeRo;
using elbeRo.Attributes;
using System;
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    /// <summary>
    /// Weighted random item settings.
    /// </summary>
    [Serializable]
    public sealed class WeightedRandomItemSettings:IHasRandomWeight
    {
        #region Exposed

        /// <summary>
        /// The collectible.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private ItemSettings itemSettings;

        /// <summary>
        /// The weight.
        /// </summary>
        [Positive]
        [SerializeField]
        private float randomWeight = 1f;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the item settings.
        /// </summary>
        public ItemSettings ItemSettings
        {
            // Must be set; GetRandomItem returns this directly, so a null entry would return a
            // null item.
            get { return itemSettings; }
        }

        /// <summary>
        /// Gets the random weight.
        /// </summary>
        public float RandomWeight
        {
            get { return randomWeight; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PetHotel.GameLogic.Items.WeightedRandomItemSettings"/> class.
        /// </summary>
        public WeightedRandomItemSettings(ItemSettings itemSettings, float weight)
        {
            // The weight is stored without checking the positive rule enforced in the inspector.
            this.itemSettings = itemSettings;
            this.randomWeight = weight;
        }

        #endregion
    }
}
