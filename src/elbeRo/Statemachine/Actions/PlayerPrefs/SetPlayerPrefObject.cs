/*
 * Stores the wrapped value.Value object under key through PlayerPrefsManager with the optional
 * encyptionSecret, once each time the state is entered.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Set Object to PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Set Object")]
    public sealed class SetPlayerPrefObject : AbstractPlayerPrefAction
    {
        [SerializeField]
        private InstanceParameter value;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            PlayerPrefsManager.SetObject(key, value.Value, encyptionSecret);
        }
    }
}
