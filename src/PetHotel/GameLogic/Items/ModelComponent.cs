/*
 * Links an item to a GameObject model, stored as a serialized reference and read back through the
 * read-only Model property.
 */
using elbeRo;
using UnityEngine;



namespace PetHotel.GameLogic.Items
{
    [DisallowMultipleComponent(typeof(ModelComponent))]
    [AddComponentMenu("Model")]
    public sealed class ModelComponent:AbstractItemComponent
    {
        #region Properties

        /// <summary>
        /// Gets the model.
        /// </summary>
        public GameObject Model
        {
            get { return model; }
        }

        #endregion

        #region Exposed

        /// <summary>
        /// Set in the inspector; Model returns it as stored, so an unset field yields null.
        /// </summary>
        [SerializeField]
        [VerifyNotNull]
        private GameObject model;

        #endregion
    }
}
