/*
 * Holds an animal guest's serialized kind and portrait as read-only properties; the kind defaults
 * to Dog, and MissionSettings ORs the kinds of all its animals into one flag value.
 */
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
    /// <summary>
    /// Design-time data of an animal guest: its kind and portrait.
    /// </summary>
    public sealed class AnimalSettings : IdAsset
    {
        [SerializeField]
        AnimalType type = AnimalType.Dog;

        [SerializeField]
        [Preview(typeof(Sprite))]
        Sprite portraitImage;

        public AnimalType Type
        {
            get
            {
                return type;
            }
        }

        public Sprite PortraitImage
        {
            get
            {
                return portraitImage;
            }
        }
    }
}
