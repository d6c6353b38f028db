using System;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding a GameObject: a constant or a reference to a controller
    /// parameter (kept in the referenced parameter's object value).
    /// </summary>
    [Serializable]
    public sealed class GameObjectParameter : AbstractParameter<GameObject>
    {
        protected override GameObject GetValue(StatemachineParameter parameter)
        {
            return parameter.ObjectValue as GameObject;
        }

        protected override void SetValue(StatemachineParameter parameter, GameObject value)
        {
            parameter.ObjectValue = value;
        }
    }
}
