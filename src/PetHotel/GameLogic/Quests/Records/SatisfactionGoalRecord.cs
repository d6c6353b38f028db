/*
 * Keeps, beside the base goal record, a saved list of enclosure guids, so a caller can ask
 * ContainsEnclosure before counting an enclosure and then call AddEnclosure to mark it.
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
    /// Goal record that also remembers the enclosures already counted, by their guid.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class SatisfactionGoalRecord : QuestGoalRecord
    {
        [DataMember]
        [SerializeField]
        private List<string> enclosures = new List<string>();

        public SatisfactionGoalRecord(QuestRecord quest, SatisfactionGoal goal) : base(quest, goal)
        {
        }

        public bool ContainsEnclosure(EnclosureRecord enclosure)
        {
            // The match is on the guid string, so another record object with the same guid also
            // counts as contained.
            return enclosures.Contains(enclosure.Guid);
        }

        public void AddEnclosure(EnclosureRecord enclosure)
        {
            // Duplicates are not filtered; a second add stores the guid again, which
            // ContainsEnclosure answers the same way.
            enclosures.Add(enclosure.Guid);
        }
    }
}
