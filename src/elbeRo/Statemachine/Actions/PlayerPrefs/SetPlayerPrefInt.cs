/*
 * Stores the value int under key through PlayerPrefsManager, together with the optional
 * encyptionSecret, once each time the state is entered.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Set Int to PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Set Int")]
    public sealed class SetPlayerPrefInt : AbstractPlayerPrefAction
    {
        [SerializeField]
        private IntParameter value;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            PlayerPrefsManager.SetInt(key, value, encyptionSecret);
        }
    }
}
