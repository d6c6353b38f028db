using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.Serialization;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Items;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PetHotel.GameLogic
{
    /// <summary>
    /// Game settings.
    /// </summary>
    public class GameSettings : ScriptableObject
    {
        /// <summary>
        /// Pet settings.
        /// </summary>
        [Serializable]
        public class PetSettings
        {
            #region Exposed

            /// <summary>
            /// Header attributes only group the following serialized fields in the inspector; they
            /// do not change runtime behaviour.
            /// </summary>
            [Header("Audio")]

            /// <summary>
            /// The success audio.
            /// </summary>
            [SerializeField]
            private AudioObject successAudio;

            /// <summary>
            /// The fail audio.
            /// </summary>
            [SerializeField]
            private AudioObject failAudio;

            /// <summary>
            /// The pet audio.
            /// </summary>
            [SerializeField]
            private AudioObject petAudio;

            /// <summary>
            /// Times in this class are floats in seconds as edited in the inspector; the defaults
            /// are five seconds for the minigame and one second before petting starts.
            /// </summary>
            [Header("Time")]

            /// <summary>
            /// The time.
            /// </summary>
            [SerializeField]
            private float time = 5f;

            [Header("General Settings")]

            /// <summary>
            /// The start pet time
            /// </summary>
            [SerializeField]
            private float startPetTime = 1f;

            #endregion

            #region Properties

            /// <summary>
            /// Read-only so minigame code cannot change the shared asset values at runtime; edits
            /// belong in the asset.
            /// </summary>
            public float Time
            {
                get { return time; }
            }

            public float StartPetTime
            {
                get { return startPetTime; }
            }

            public AudioObject PetAudio
            {
                get { return petAudio; }
            }

            public AudioObject SuccessAudio
            {
                get { return successAudio; }
            }

            #endregion
        }

        /// <summary>
        /// Shower settings.
        /// </summary>
        [Serializable]
        public class ShowerSettings
        {
            #region Exposed

            [Header("Time")]

            /// <summary>
            /// The time.
            /// </summary>
            [SerializeField]
            private float time = 5f;

            #endregion

            #region Properties

            public float Time
            {
                get { return time; }
            }

            #endregion
        }

        /// <summary>
        /// Cat care settings.
        /// </summary>
        [Serializable]
        public class CatCareSettings
        {
            #region Exposed

            [Header("Time")]

            /// <summary>
            /// The time.
            /// </summary>
            [SerializeField]
            private float time = 5f;

            #endregion

            #region Properties

            public float Time
            {
                get { return time; }
            }

            #endregion
        }

        #region Exposed

        /// <summary>
        /// Pet settings.
        /// </summary>
        [SerializeField]
        private PetSettings petSettings;

        /// <summary>
        /// Shower settings.
        /// </summary>
        [SerializeField]
        private ShowerSettings showerSettings;

        /// <summary>
        /// Cat care settings.
        /// </summary>
        [SerializeField]
        private CatCareSettings catCareSettings;

        /// <summary>
        /// The satisfaction icons.
        /// </summary>
        [Preview(typeof(Sprite))]
        [SerializeField]
        private Sprite[] satisfactionIcons;

        /// <summary>
        /// The maximum number of collectibles that get spawned.
        /// </summary>
        [SerializeField]
        private int maxCollectiblesSpawn = 5;

        // ==== DAILY SPIN ====

        /// <summary>
        /// The interval.
        /// </summary>
        [SerializeField]
        [TimeSpan]
        private float dailySpinInterval = 120f;

        /// <summary>
        /// The amount of coins as a reward per day of currency.
        /// </summary>
        [SerializeField]
        private int rewardPerDay = 10;

        /// <summary>
        /// The default reward table containing coin rewards for bad to excellent (4) mission results.
        /// </summary>
        [SerializeField]
        private int[] defaultRewardTable =
        {
            25,
            50,
            60,
            75,
        };

        /// <summary>
        /// The default debriefing table containing debriefing loca id's for bad to excellent (4) mission results.
        /// </summary>
        [SerializeField]
        private string[] defaultDebriefing =
        {
            "Mission.Debriefing.Bad",
            "Mission.Debriefing.Okay",
            "Mission.Debriefing.Good",
            "Mission.Debriefing.Excellent",
        };

        // ==== COLLECTIBLES ====

        /// <summary>
        /// Collectibles of all kinds in the game, 
        /// these are used for random selections for rewards.
        /// </summary>
        [VerifyContiguous]
        [SerializeField]
        private List<WeightedRandomItemSettings> collectibles = new List<WeightedRandomItemSettings>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static GameSettings Instance
        {
            // Lazily resolves the singleton the first time any static accessor is used, so every
            // static property below goes through here.
            get
            {
                if (!instance)
                {
                    // Loads the asset named "GameSettings" from a Resources folder; renaming or
                    // moving it out of Resources makes this return null.
                    instance = Resources.Load<GameSettings>("GameSettings");

                    // When no asset exists, a default instance is created so callers never get
                    // null, but it then carries only the field initializer values and empty or
                    // null arrays and sub-settings.
                    if (!instance)
                    {
                        instance = CreateInstance<GameSettings>();
                        // HideAndDontSave keeps the fallback instance out of the hierarchy and out
                        // of saved scenes, and keeps it from being unloaded with a scene.
                        instance.hideFlags = HideFlags.HideAndDontSave;
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the minigame pet settings.
        /// </summary>
        public static PetSettings MinigamePetSettings
        {
            // May be null when the fallback instance is in use, because nested settings objects
            // are only filled in by serialization.
            get { return Instance.petSettings; }
        }

        /// <summary>
        /// Gets the minigame shower settings.
        /// </summary>
        public static ShowerSettings MinigameShowerSettings
        {
            get { return Instance.showerSettings; }
        }

        /// <summary>
        /// Gets the minigame cat care settings.
        /// </summary>
        public static CatCareSettings MinigameCatCareSettings
        {
            get { return Instance.catCareSettings; }
        }

        /// <summary>
        /// Gets the maximum collectibles spawn.
        /// </summary>
        public static int MaxCollectiblesSpawn
        {
            get { return Instance.maxCollectiblesSpawn; }
        }

        /// <summary>
        /// Gets the daily spin interval.
        /// </summary>
        public static TimeSpan DailySpinInterval
        {
            // The serialized value is in seconds; the default 120 gives a two-minute interval,
            // despite the daily naming.
            get { return TimeSpan.FromSeconds(Instance.dailySpinInterval); }
        }

        /// <summary>
        /// Gets the reward per day.
        /// </summary>
        public static int RewardPerDay
        {
            get { return Instance.rewardPerDay; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Gets the reward.
        /// </summary>
        /// <returns>The reward.</returns>
        /// <param name="satisfaction">Satisfaction.</param>
        public static int GetReward(int satisfaction)
        {
            // Satisfaction is 1-based: 1 maps to index 0 (25 coins) and 4 to index 3 (75 coins).
            // Values outside 1 to table length throw IndexOutOfRangeException.
            return Instance.defaultRewardTable[satisfaction - 1];
        }

        /// <summary>
        /// Gets the debriefing.
        /// </summary>
        /// <returns>The debriefing.</returns>
        /// <param name="satisfaction">Satisfaction.</param>
        public static string GetDebriefing(int satisfaction)
        {
            // Uses the same 1-based satisfaction as GetReward, so both tables must keep the same
            // order and length.
            return Instance.defaultDebriefing[satisfaction - 1];
        }

        /// <summary>
        /// Gets the satisfaction icon.
        /// </summary>
        /// <returns>The satisfaction icon.</returns>
        /// <param name="satisfaction">Satisfaction.</param>
        public static Sprite GetSatisfactionIcon(int satisfaction)
        {
            // Also 1-based; the icon array must hold at least as many sprites as the highest
            // satisfaction used, and on the fallback instance it is null.
            return Instance.satisfactionIcons[satisfaction - 1];
        }

        /// <summary>
        /// Gets a random item from the collectibles-
        /// </summary>
        public static ItemSettings GetRandomItem()
        {
            // A new weighted list is built from the collectibles on every call; an empty
            // collectibles list leaves nothing to pick.
            var wilist = new WeightedRandomList<WeightedRandomItemSettings>(Instance.collectibles);

            // UnityEngine.Random.value lies in [0, 1] inclusive, and the weighted list maps it
            // onto the summed weights.
            var wrandom = wilist.GetItem(UnityEngine.Random.value);

            return wrandom.ItemSettings;
        }

        #endregion

        /// <summary>
        /// Backs Instance; Unity's overloaded null check in the getter also treats a destroyed
        /// asset as missing and reloads it.
        /// </summary>
        private static GameSettings instance;
    }
}
