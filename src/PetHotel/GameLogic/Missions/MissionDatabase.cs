using elbeRo.Database;

namespace PetHotel.GameLogic.Missions
{
    /// <summary>
    /// A database containing <c>MissionSettings</c>.
    /// </summary>
    public sealed class MissionDatabase : AbstractDatabase<MissionSettings>
    {
    }
}
