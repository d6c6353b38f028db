/*
 * Adds a hidden serialized menuName that subclasses use to name the menu they act on.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.UI
{
    public abstract class AbstractMenuAction : AbstractUIAction
    {
        [UnityEngine.SerializeField]
        [HideInInspector]
        protected string menuName;
    }
}
