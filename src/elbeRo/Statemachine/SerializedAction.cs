/*
 * Base ScriptableObject for statemachine actions: it holds the owning state and an enabled flag,
 * and offers empty lifecycle hooks that subclasses override, calling the base hook first as the
 * actions in this document do. Instantiate clones an action for a given state. Reflection over its
 * AbstractParameter fields lets the statemachine collect the parameters an action holds or ask
 * whether it uses one by name.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace elbeRo.Statemachine
{
    [AddComponentMenu("")]
    public class SerializedAction : ScriptableObject, IAction
    {
        [SerializeField]
        [HideInInspector]
        protected SerializedState parent;

        [SerializeField]
        [HideInInspector]
        protected bool enabled = true;

        public bool Enabled
        {
            get {
                return enabled;
            }

            set {
                enabled = value;
            }
        }

        public SerializedState Parent
        {
            get {
                return parent;
            }
        }

        private const BindingFlags parameterBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        protected virtual void OnEnable()
        {
            // HideInHierarchy keeps action objects out of the hierarchy views; this runs on every
            // enable, including after cloning and loading.
            hideFlags = HideFlags.HideInHierarchy;
        }

        public virtual Object Instantiate(SerializedState parent)
        {
            // Object.Instantiate copies the serialized fields, so the clone starts with the same
            // parameter settings; only parent is then pointed at the new owning state.
            var action = Object.Instantiate(this);
            action.parent = parent;
            return action;
        }

        public virtual void OnStateEnter()
        {}

        public virtual void OnStateExit()
        {}

        public virtual void OnStateUpdated()
        {}

        public virtual void OnStateFixedUpdated()
        {}

        public virtual void OnStateLateUpdated()
        {}

        public virtual void OnAnimatorIK(int layer)
        {}

        #region Parameter

        public virtual void CollectObjectsUsingParameters(IList<AbstractParameter> list)
        {
            // Every non-null value among the instance fields that GetAllFields returns for
            // AbstractParameter, of any visibility, is appended; list is not cleared first.
            var fields = GetType().GetAllFields<AbstractParameter>(parameterBindingFlags);
            int fieldsLength = fields.Length;
            for (int i = 0; i < fieldsLength; i++) {
                var field = fields[i];
                var param = field.GetValue(this) as AbstractParameter;
                if (param != null) {
                    list.Add(param);
                }
            }
        }

        public virtual bool IsUsingParameter(string name)
        {
            var fields = GetType().GetAllFields<AbstractParameter>(parameterBindingFlags);
            int fieldsLength = fields.Length;
            for (int i = 0; i < fieldsLength; i++) {
                var field = fields[i];
                var param = field.GetValue(this) as AbstractParameter;
                // Only parameters bound to an existing parameter object count, compared by name
                // case-sensitively; the first match returns true.
                if (param != null && param.Parameter && param.Parameter.name.Equals(name)) {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
