/*
 * Reads a bool for key through PlayerPrefsManager once on state entry, passing defaultValue and
 * encyptionSecret along, and writes the returned value into the referenced result parameter;
 * nothing refreshes it per frame.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Get Bool from PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Get Bool")]
    public sealed class GetPlayerPrefBool : AbstractPlayerPrefAction
    {
        [SerializeField]
        [ParameterAttribute(Optional = true)]
        private BoolParameter defaultValue;

        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private BoolParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            result.Value = PlayerPrefsManager.GetBool(key, defaultValue, encyptionSecret);
        }
    }
}
