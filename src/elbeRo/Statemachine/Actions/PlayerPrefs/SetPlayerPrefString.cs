/*
 * Stores the value string under key through PlayerPrefsManager, together with the optional
 * encyptionSecret, once each time the state is entered.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Set String to PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Set String")]
    public sealed class SetPlayerPrefString : AbstractPlayerPrefAction
    {
        [SerializeField]
        private StringParameter value;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            PlayerPrefsManager.SetString(key, value, encyptionSecret);
        }
    }
}
