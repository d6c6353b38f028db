namespace PetHotel.GameLogic.Animals
{
    /// <summary>
    /// Data of one animal guest.
    /// </summary>
    public sealed class AnimalRecord
    {
        public AnimalRecord(AnimalSettings settings)
        {
            Settings = settings;
        }

        public AnimalSettings Settings
        {
            get; private set;
        }
    }
}
