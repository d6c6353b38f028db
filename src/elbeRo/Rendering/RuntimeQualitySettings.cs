/*
 * Picks a Unity quality level by comparing a rough hardware score against the screen's pixel
 * count. The score comes from the GPU shader level, the CPU core count and the video memory. It
 * then applies per-level custom values stored as string pairs in a ScriptableObject asset loaded
 * from Resources. Each quality level has its own CustomQualitySettings entry, indexed by level
 * number. If the asset is missing, every lookup returns the caller's default.
 */
using UnityEngine;
using System.Collections.Generic;
using elbeRo.Attributes;

namespace elbeRo.Rendering
{
    [QualitySetting(Key = "shaderLOD", Type = typeof(int), DefaultValue = 300)]
    public class RuntimeQualitySettings : ScriptableObject
    {
        private static string fileName = "RuntimeQualitySettings";

        private static RuntimeQualitySettings instance = null;

        /// <summary>
        /// Loads the asset on first access and tries again on each access for as long as it is
        /// missing.
        /// </summary>
        private static RuntimeQualitySettings Instance
        {
            get
            {
                if (!instance)
                {
                    instance = Resources.Load(fileName, typeof(RuntimeQualitySettings)) as RuntimeQualitySettings;
                }

                return instance;
            }
        }

        public static void AutoChooseQualityLevel()
        {
            int shaderLevel = SystemInfo.graphicsShaderLevel;

            int performanceIndex = -1;

            if (performanceIndex < 0)
            {
                if (shaderLevel < 10)
                {
                    performanceIndex = 1000;
                }
                else if (shaderLevel < 20)
                {
                    performanceIndex = 1300;
                }
                else if (shaderLevel < 30)
                {
                    performanceIndex = 2000;
                }
                else
                {
                    performanceIndex = 3000;
                }

                // Example: shader level 50, four cores and 1024 MB of video memory give 3000 × 2 ×
                // 2 = 12000.
                int cores = SystemInfo.processorCount;

                if (cores >= 6)
                {
                    performanceIndex = performanceIndex * 3;
                }
                else if (cores >= 3)
                {
                    performanceIndex = performanceIndex * 2;
                }

                int memory = SystemInfo.graphicsMemorySize;

                if (memory >= 512)
                {
                    performanceIndex = performanceIndex * 2;
                }
                else if (memory <= 128)
                {
                    performanceIndex = performanceIndex / 2;
                }
            }


            int w = Screen.width;
            int h = Screen.height;

            // The required score grows with pixel count: 1920x1080 gives (2073600 + 120000) ×
            // 0.00003 ≈ 65.8.
            float target = (w * h + 120000) * 0.00003f;
            float[] levels = { 5, 30, 80, 130, 200, 320 };
            // The highest choosable level is capped by both the configured quality names and the
            // threshold table.
            int maxLevel = Mathf.Min(QualitySettings.names.Length, levels.Length) - 1;

            int level = 0;

            // Steps up while the score beats the next level's threshold. With 12000 and a target
            // of 65.8 the thresholds are about 1974, 5265, 8555 and 13162, so it stops at level 3
            // if at least four levels exist.
            while (level < maxLevel && performanceIndex > target * levels[level + 1])
            {
                ++level;
            }

            Debug.Log(string.Format("{0}x{1} need {2} has {3} = {4} level", w, h, target, performanceIndex, QualitySettings.names[level]));
            QualitySettings.SetQualityLevel(level);


            // Applies the shaderLOD value for the newly set level, so this must come after
            // SetQualityLevel.
            if (Instance)
            {
                Instance.UpdateAllSettings();
            }
        }

        [System.Serializable]
        public class CustomQualitySettings
        {
            [SerializeField]
            List<Pair> data = new List<Pair>();

            /// <summary>
            /// A missing key or an empty stored string yields the default. Otherwise the string is
            /// deserialized and cast to T, which throws if the stored type differs.
            /// </summary>
            private T GetData<T>(string key, T defaultData)
            {
                var pair = GetData(key);

                if (pair != null && !string.IsNullOrEmpty(pair.value))
                {
                    return (T)elbeRo.CustomSerializer.DeserializeFromString(pair.value);
                }
                else
                {
                    return defaultData;
                }
            }

            /// <summary>
            /// Linear search; the first matching pair wins and later duplicates are ignored.
            /// </summary>
            private Pair GetData(string key)
            {
                int count = data.Count;

                for (int i = 0; i < count; i++)
                {
                    var pair = data[i];

                    if (pair.key.Equals(key))
                    {
                        return pair;
                    }
                }

                return null;
            }

            [SerializeField]
            [HideInInspector]
            private int enableBuildTargetGroups = -1;

            private bool HasKeyInternal(string key)
            {
                int count = data.Count;

                for (int i = 0; i < count; i++)
                {
                    var pair = data[i];

                    if (pair.key.Equals(key))
                    {
                        return true;
                    }
                }

                return false;
            }

            public T Get<T>(string key, T defaultValue = default(T))
            {
                return GetData(key, defaultValue);
            }

            public bool HasKey(string key)
            {
                return HasKeyInternal(key);
            }

            [System.Serializable]
            class Pair
            {
                [SerializeField]
                public string key;

                [SerializeField]
                public string value;
            }
        }

        [HideInInspector]
        [SerializeField]
        CustomQualitySettings[] customQualitySettings = new CustomQualitySettings[0];

        private void UpdateAllSettings()
        {
            // Uses the active level's shaderLOD, or 300 when it is unset.
            Shader.globalMaximumLOD = Get<int>("shaderLOD", 300, -1);
        }

        public static T GetCustomData<T>(string key, T defaultValue = default(T), int level = -1)
        {
            if (Instance)
            {
                return Instance.Get<T>(key, defaultValue, level);
            }

            return defaultValue;
        }

        private T Get<T>(string key, T defaultValue = default(T), int level = -1)
        {
            if (Instance)
            {
                // Level -1 selects the active quality level, and the array must have an entry at
                // that index or the lookup throws.
                return customQualitySettings[level >= 0 ? level : QualitySettings.GetQualityLevel()].Get<T>(key, defaultValue);
            }
            else
            {
                return defaultValue;
            }
        }
    }
}
