using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.Events.World
{
    /// <summary>
    /// Sent when a building was locked or unlocked.
    /// </summary>
    public class BuildingUnlockEvent : IPoolObject
    {
        public BuildingRecord Building
        {
            get; set;
        }

        public void OnReturnedToPool()
        {
            Building = null;
        }
    }
}
