/*
 * Stores the value bool under key through PlayerPrefsManager, together with the optional
 * encyptionSecret, once each time the state is entered.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Set Bool to PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Set Bool")]
    public sealed class SetPlayerPrefBool : AbstractPlayerPrefAction
    {
        [SerializeField]
        private BoolParameter value;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            PlayerPrefsManager.SetBool(key, value, encyptionSecret);
        }
    }
}
