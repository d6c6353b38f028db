/*
 * Keeps, beside the base goal record, a saved list of building settings ids, so a caller can ask
 * ContainsBuilding before counting a building and then call AddBuilding to mark it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Records
{
    /// <summary>
    /// Goal record that also remembers the buildings already counted, by their settings id.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class UpgradeGoalRecord : QuestGoalRecord
    {
        [DataMember]
        [SerializeField]
        private List<string> buildings = new List<string>();

        public UpgradeGoalRecord(QuestRecord quest, UpgradeGoal goal) : base(quest, goal)
        {
        }

        public bool ContainsBuilding(BuildingRecord building)
        {
            // The record's Settings must be set; records sharing one settings id count as the same
            // building.
            return buildings.Contains(building.Settings.Id);
        }

        public void AddBuilding(BuildingRecord building)
        {
            // Duplicates are not filtered; a repeated add stores the id again.
            buildings.Add(building.Settings.Id);
        }
    }
}
