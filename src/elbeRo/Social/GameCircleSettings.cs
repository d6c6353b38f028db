using System;

namespace elbeRo.Social
{
    /// <summary>
    /// GameCircle settings.
    /// </summary>
    [Serializable]
    public class GameCircleSettings : SocialSettings
    {
        /// <summary>
        /// The use achievements.
        /// </summary>
        public bool useAchievements = true;

        /// <summary>
        /// The use leaderboards.
        /// </summary>
        public bool useLeaderboards;

        /// <summary>
        /// The use whispersync.
        /// </summary>
        public bool useWhispersync;
    }
}
