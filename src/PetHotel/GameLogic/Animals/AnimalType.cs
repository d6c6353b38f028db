using System;

namespace PetHotel.GameLogic.Animals
{
    /// <summary>
    /// Kinds of animals the hotel houses. Flags, so goals and buildings can name several kinds;
    /// a value of 0 stands for "any animal" where a filter is expected.
    /// </summary>
    [Flags]
    public enum AnimalType
    {
        Dog = 1 << 0,
        Cat = 1 << 1,
        All = Dog | Cat
    }
}
