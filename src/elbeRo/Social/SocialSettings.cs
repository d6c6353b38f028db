using System;

namespace elbeRo.Social
{
    /// <summary>
    /// General social settings.
    /// </summary>
    [Serializable]
    public class SocialSettings
    {
        /// <summary>
        /// Indicates whether default achievements popup should be shown on platforms
        /// that support autonomous achievements popup show.
        /// </summary>
        public bool showDefaultAchievementsPopup;
    }
}
