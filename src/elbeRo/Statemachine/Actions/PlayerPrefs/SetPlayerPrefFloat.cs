/*
 * Stores the value float under key through PlayerPrefsManager, together with the optional
 * encyptionSecret, once each time the state is entered.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Set Float to PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Set Float")]
    public sealed class SetPlayerPrefFloat : AbstractPlayerPrefAction
    {
        [SerializeField]
        private FloatParameter value;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            PlayerPrefsManager.SetFloat(key, value, encyptionSecret);
        }
    }
}
