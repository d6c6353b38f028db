using elbeRo;

namespace PetHotel.UI.Dialogs
{
    using UnityEngine.UI;
    using UnityEngine;

    /// <summary>
    /// UI for upgrade rewards.
    /// </summary>
    [AddComponentMenu("PetHotel/UI/Dialogs/UI: Upgrade Reward Item")]
    public sealed class UIUpgradeRewardItem : CachedMonoBehaviour
    {
        /// <summary>
        /// The text.
        /// </summary>
        [SerializeField, VerifyNotNull, Header("Texts")]
        private Text text;

        /// <summary>
        /// Updates the data of this item.
        /// </summary>
        /// <param name="text">The text.</param>
        public void UpdateData(string text)
        {
            // Takes one line of the split upgrade description exactly as it is, with no further
            // parsing.
            this.text.text = text;
        }
    }
}
