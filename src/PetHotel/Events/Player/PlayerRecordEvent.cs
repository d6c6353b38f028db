using System;
using PetHotel.GameLogic.Player;

namespace PetHotel.Events.Player
{
    /// <summary>
    /// Sent when values of a player's record changed; Type tells which.
    /// </summary>
    public class PlayerRecordEvent : IPoolObject
    {
        /// <summary>
        /// The values that changed; one event can name several.
        /// </summary>
        [Flags]
        public enum RecordChangeType
        {
            Credits = 1 << 0,
            Days = 1 << 1
        }

        /// <summary>
        /// The player whose record changed.
        /// </summary>
        public IPlayer Player
        {
            get; set;
        }

        public RecordChangeType Type
        {
            get; set;
        }

        public void OnReturnedToPool()
        {
            Player = null;
            Type = 0;
        }
    }
}
