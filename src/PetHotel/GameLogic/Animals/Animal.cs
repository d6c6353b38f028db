namespace PetHotel.GameLogic.Animals
{
    /// <summary>
    /// An animal guest of a mission, holding its record.
    /// </summary>
    public sealed class Animal
    {
        public Animal(AnimalRecord record)
        {
            Record = record;
        }

        public AnimalRecord Record
        {
            get; private set;
        }
    }
}
