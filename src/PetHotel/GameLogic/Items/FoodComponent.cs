/*
 * Attaches an animal-type value, edited as a flag mask, to an item's component list; other code
 * reads it through the AnimalType property.
 */
using elbeRo;
using PetHotel.GameLogic.Animals;
using UnityEngine;


namespace PetHotel.GameLogic.Items
{
    [AddComponentMenu("Food")]
    public sealed class FoodComponent:AbstractItemComponent
    {
        #region Exposed

        /// <summary>
        /// Gets the type of the animal.
        /// </summary>
        [SerializeField]
        [EnumFlagMask]
        [VerifyNotNull]
        private AnimalType animalType;

        #endregion

        #region Properties

        /// <summary>
        /// Read-only; only the serialized field sets it.
        /// </summary>
        public AnimalType AnimalType
        {
            get { return animalType; }
        }

        #endregion
    }
}
