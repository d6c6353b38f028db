/*
 * Attaches an animal-type flag mask to an item as a treat, laid out like the food component and
 * read through AnimalType.
 */
using elbeRo;
using PetHotel.GameLogic.Animals;
using UnityEngine;


namespace PetHotel.GameLogic.Items
{
    [AddComponentMenu("Treat")]
    public sealed class TreatComponent:AbstractItemComponent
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
        /// Read-only getter over the serialized field.
        /// </summary>
        public AnimalType AnimalType
        {
            get { return animalType; }
        }

        #endregion
    }
}
