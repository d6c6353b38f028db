using System.Collections.Generic;
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using PetHotel.GameLogic.Animals;
using UnityEngine;

namespace PetHotel.GameLogic.Missions
{
    /// <summary>
    /// Design-time data of a mission: the owner, the animals to house and the briefing.
    /// </summary>
    public sealed class MissionSettings : IdAsset
    {
        [SerializeField]
        [LocalizedString]
        [VerifyLocalizationAvailable]
        string briefing;

        [SerializeField]
        [VerifyNotNull]
        OwnerSettings owner;

        [SerializeField]
        [VerifyContiguous]
        List<AnimalSettings> animals = new List<AnimalSettings>();

        /// <summary>
        /// Whether the player may deny the mission.
        /// </summary>
        [SerializeField]
        bool canBeSkipped = true;

        public string Briefing
        {
            get
            {
                return briefing;
            }
        }

        public OwnerSettings Owner
        {
            get
            {
                return owner;
            }
        }

        public List<AnimalSettings> Animals
        {
            get
            {
                return animals;
            }
        }

        public bool CanBeSkipped
        {
            get
            {
                return canBeSkipped;
            }
        }

        /// <summary>
        /// The kinds of all animals of the mission combined.
        /// </summary>
        public AnimalType GetAnimalType()
        {
            AnimalType type = 0;
            for (int i = 0; i < animals.Count; i++)
            {
                type |= animals[i].Type;
            }

            return type;
        }
    }
}
