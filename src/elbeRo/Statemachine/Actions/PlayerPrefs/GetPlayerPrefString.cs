/*
 * Reads a string for key through PlayerPrefsManager once on state entry, passing defaultValue and
 * encyptionSecret along, and stores what comes back in the referenced result parameter; there is
 * no per-frame refresh.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Get String from PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Get String")]
    public sealed class GetPlayerPrefString : AbstractPlayerPrefAction
    {
        [SerializeField]
        [ParameterAttribute(Optional = true)]
        private StringParameter defaultValue;

        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private StringParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            result.Value = PlayerPrefsManager.GetString(key, defaultValue, encyptionSecret);
        }
    }
}
