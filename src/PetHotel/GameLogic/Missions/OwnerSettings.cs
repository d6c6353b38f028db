using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace PetHotel.GameLogic.Missions
{
    /// <summary>
    /// Design-time data of an animal owner who books a mission.
    /// </summary>
    public sealed class OwnerSettings : IdAsset
    {
        [SerializeField]
        [Preview(typeof(Sprite))]
        Sprite portrait;

        public Sprite Portrait
        {
            get
            {
                return portrait;
            }
        }
    }
}
