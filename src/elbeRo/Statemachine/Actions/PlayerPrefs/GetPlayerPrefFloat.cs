/*
 * Reads a float for key through PlayerPrefsManager once on state entry, passing defaultValue and
 * encyptionSecret along, and stores what comes back in the referenced result parameter; there is
 * no per-frame refresh.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Get Float from PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Get Float")]
    public sealed class GetPlayerPrefFloat : AbstractPlayerPrefAction
    {
        [SerializeField]
        [ParameterAttribute(Optional = true)]
        private FloatParameter defaultValue;

        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            result.Value = PlayerPrefsManager.GetFloat(key, defaultValue, encyptionSecret);
        }
    }
}
