using elbeRo.Serialization;
using System;
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Database;
using elbeRo;

namespace PetHotel.GameLogic.Items
{
    /// <summary>
    /// Collectibles record.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class CollectiblesRecord:SerializedUnique
    {
        #region Exposed

        /// <summary>
        /// The collected item.
        /// </summary>
        [SerializeField]
        [DataMember]
        private ItemRecord itemRecord;

        /// <summary>
        /// The spawnpoint this collectibles record was collected at.
        /// </summary>
        [DataMember]
        [SerializeField]
        private string spawnpointSettingsId;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the spawnpoint settings identifier.
        /// </summary>
        [IgnoreDataMember]
        public string SpawnpointSettingsId
        {
            // Nothing in this class assigns the spawnpoint id, so it stays null unless
            // serialization fills it.
            get { return spawnpointSettingsId; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PetHotel.GameLogic.Items.CollectiblesRecord"/> class.
        /// </summary>
        public CollectiblesRecord(ItemRecord itemRecord)
        {
            // The record keeps the given ItemRecord instance as is; changes made to it later show
            // up in this record too.
            this.itemRecord = itemRecord;
        }

        #endregion
    }
}
