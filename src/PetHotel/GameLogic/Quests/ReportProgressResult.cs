using System;

namespace PetHotel.GameLogic.Quests
{
    /// <summary>
    /// What a progress report did; several results are combined with |=.
    /// </summary>
    [Flags]
    public enum ReportProgressResult
    {
        None = 0,
        Reported = 1 << 0,
        GoalFinished = 1 << 1
    }
}
