/*
 * Reads an int for key through PlayerPrefsManager once on state entry, passing defaultValue and
 * encyptionSecret along, and writes the returned value into the referenced result parameter;
 * nothing refreshes it per frame.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Get Int from PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Get Int")]
    public sealed class GetPlayerPrefInt : AbstractPlayerPrefAction
    {
        [SerializeField]
        [ParameterAttribute(Optional = true)]
        private IntParameter defaultValue;

        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private IntParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            result.Value = PlayerPrefsManager.GetInt(key, defaultValue, encyptionSecret);
        }
    }
}
