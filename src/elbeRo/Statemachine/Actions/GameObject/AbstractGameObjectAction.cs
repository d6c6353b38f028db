using UnityEngine;

namespace elbeRo.Statemachine.Actions.GameObject
{
    /// <summary>
    /// The base for actions working on a game object, which is usually a reference to the
    /// controller's "Self" parameter.
    /// </summary>
    public abstract class AbstractGameObjectAction : SerializedAction, IStatemachineAction
    {
        /// <summary>
        /// The target object; a destroyed or unassigned target reads as false.
        /// </summary>
        [SerializeField]
        protected GameObjectParameter gameObject;
    }
}
