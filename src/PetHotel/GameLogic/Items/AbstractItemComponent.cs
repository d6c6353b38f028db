using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    /// <summary>
    /// The base class for an item component.
    /// </summary>
    public abstract class AbstractItemComponent:ScriptableObject
    {
        #region Properties

        /// <summary>
        /// Gets the item.
        /// </summary>
        public ItemSettings Item
        {
            // Set only through serialization, since the field has no setter; a component created
            // outside the item editor returns null here.
            get { return item; }
        }

        #endregion

        #region Message Functions

        /// <summary>
        /// Derived components that override this must call the base so the hide flag is still
        /// applied.
        /// </summary>
        protected virtual void OnEnable()
        {
            // Hides the component sub-asset in the hierarchy so only its owning ItemSettings
            // shows.
            hideFlags = HideFlags.HideInHierarchy;
        }

        #endregion

        #region Hidden

        /// <summary>
        /// The item this component belongs to.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private ItemSettings item;

        #endregion
    }
}
