using System.Collections.Generic;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Missions
{
    /// <summary>
    /// One mission: an owner leaves animals in an enclosure; the reward follows the enclosure's
    /// satisfaction.
    /// </summary>
    public sealed class MissionRecord
    {
        EnclosureRecord enclosure;

        public MissionRecord(MissionSettings settings, EnclosureRecord enclosure)
        {
            this.enclosure = enclosure;
            Settings = settings;
            Owner = new OwnerRecord(settings.Owner);
            Animals = settings.Animals.ConvertAll(a => new Animal(new AnimalRecord(a)));
            BonusMultiplier = 1;
        }

        public MissionSettings Settings
        {
            get; private set;
        }

        public OwnerRecord Owner
        {
            get; private set;
        }

        public List<Animal> Animals
        {
            get; private set;
        }

        /// <summary>
        /// Multiplies the reward, e.g. 2 after a watched bonus video; 1 by default.
        /// </summary>
        public int BonusMultiplier
        {
            get; set;
        }

        /// <summary>
        /// The enclosure's average satisfaction on the 1 to 4 scale of the reward tables.
        /// </summary>
        public int AverageSatisfaction
        {
            get
            {
                return Mathf.Clamp(enclosure.GetAverageSatisfaction(), 1, 4);
            }
        }

        public string GetLocalizedBriefing()
        {
            return Localizer.Get(Settings.Briefing);
        }

        public string GetLocalizedDebriefing()
        {
            return Localizer.Get(GameSettings.GetDebriefing(AverageSatisfaction));
        }

        /// <summary>
        /// The credits for the current satisfaction, times the bonus multiplier.
        /// </summary>
        public int GetReward()
        {
            return GameSettings.GetReward(AverageSatisfaction) * BonusMultiplier;
        }
    }
}
