using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace elbeRo.Statemachine.Conditions
{
    /// <summary>
    /// The base for all transition conditions, stored as ScriptableObjects; each runtime works on
    /// an instantiated copy whose parameters are bound to the runtime controller.
    /// </summary>
    public class SerializedCondition : ScriptableObject
    {
        private const BindingFlags parameterBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// True when the transition may be taken; the base condition always holds.
        /// </summary>
        public virtual bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Adds each non-null parameter field, public or private, to list.
        /// </summary>
        public virtual void CollectObjectsUsingParameters(IList<AbstractParameter> list)
        {
            var fields = GetType().GetAllFields<AbstractParameter>(parameterBindingFlags);
            for (int i = 0; i < fields.Length; i++) {
                var param = fields[i].GetValue(this) as AbstractParameter;
                if (param != null) {
                    list.Add(param);
                }
            }
        }
    }
}
