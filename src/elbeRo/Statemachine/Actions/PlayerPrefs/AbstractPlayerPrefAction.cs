/*
 * Holds the key and optional encyptionSecret parameters that the PlayerPrefs actions pass to
 * PlayerPrefsManager.
 */
namespace elbeRo.Statemachine.Actions.PlayerPrefs
{
    public abstract class AbstractPlayerPrefAction : SerializedAction, IStatemachineAction
    {
        [UnityEngine.SerializeField]
        protected StringParameter key;

        [UnityEngine.SerializeField]
        [ParameterAttribute(Optional = true)]
        protected StringParameter encyptionSecret;
    }
}
