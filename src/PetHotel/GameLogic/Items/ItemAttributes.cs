using System;
using UnityEngine;
using elbeRo;
using System.Runtime.Serialization;


namespace PetHotel.GameLogic.Items
{
    /// <summary>
    /// Item attributes.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class ItemAttributes
    {
        #region Exposed

        /// <summary>
        /// The price.
        /// </summary>
        [SerializeField]
        [DataMember]            [Clamp(0, int.MaxValue)]
        public int price;
        /// <summary>
        /// The count.
        /// </summary>
        [SerializeField]
        [DataMember]        [Clamp(0, int.MaxValue)]
        public int count = 1;

        #endregion
    }
}
