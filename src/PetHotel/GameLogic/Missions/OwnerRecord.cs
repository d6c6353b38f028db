namespace PetHotel.GameLogic.Missions
{
    /// <summary>
    /// Data of the owner of a mission.
    /// </summary>
    public sealed class OwnerRecord
    {
        public OwnerRecord(OwnerSettings settings)
        {
            Settings = settings;
        }

        public OwnerSettings Settings
        {
            get; private set;
        }
    }
}
