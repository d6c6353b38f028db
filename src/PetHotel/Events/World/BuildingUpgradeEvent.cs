using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;

namespace PetHotel.Events.World
{
    /// <summary>
    /// Sent when an upgrade of a building was unlocked.
    /// </summary>
    public class BuildingUpgradeEvent : IPoolObject
    {
        public BuildingRecord Building
        {
            get; set;
        }

        /// <summary>
        /// The record of the unlocked upgrade.
        /// </summary>
        public UpgradeStateRecord Upgrade
        {
            get; set;
        }

        public void OnReturnedToPool()
        {
            Building = null;
            Upgrade = null;
        }
    }
}
