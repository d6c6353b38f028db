/*
 * Reads an object for key through PlayerPrefsManager once on state entry and stores it in the
 * referenced result parameter. It unwraps defaultValue.Value and asks GetObject for a plain
 * object, so the result carries no more specific type.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    /// <summary>
    /// Get Object from PlayerPrefs
    /// </summary>
    [AddComponentMenu("PlayerPrefs/Get Object")]
    public sealed class GetPlayerPrefObject : AbstractPlayerPrefAction
    {
        [SerializeField]
        [ParameterAttribute(Optional = true)]
        private InstanceParameter defaultValue;

        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private InstanceParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            result.Value = PlayerPrefsManager.GetObject<object>(key, defaultValue.Value, encyptionSecret);
        }
    }
}
