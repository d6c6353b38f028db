using System;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A named parameter of a <see cref="StatemachineController"/>, shared by the actions and
    /// conditions of its graph. Its name identifies it; its type says which value is meaningful.
    /// Object and GameObject parameters share the object value, Bool and Trigger the bool value.
    /// </summary>
    public sealed class StatemachineParameter : ScriptableObject
    {
        #region Variables

        /// <summary>
        /// The kind of value this parameter holds.
        /// </summary>
        public ParameterType type;

        [SerializeField]
        private float floatValue;

        [SerializeField]
        private int intValue;

        [SerializeField]
        private string stringValue;

        [SerializeField]
        private bool boolValue;

        [SerializeField]
        private Vector2 vector2Value;

        [SerializeField]
        private Vector3 vector3Value;

        [SerializeField]
        private Quaternion quaternionValue = Quaternion.identity;

        [SerializeField]
        private Color colorValue;

        [SerializeField]
        private UnityEngine.Object objectValue;

        /// <summary>
        /// Any object; only set at runtime, never serialized.
        /// </summary>
        [NonSerialized]
        private object instanceValue;

        #endregion

        #region Properties

        public float FloatValue { get { return floatValue; } set { floatValue = value; } }

        public int IntValue { get { return intValue; } set { intValue = value; } }

        public string StringValue { get { return stringValue; } set { stringValue = value; } }

        public bool BoolValue { get { return boolValue; } set { boolValue = value; } }

        public Vector2 Vector2Value { get { return vector2Value; } set { vector2Value = value; } }

        public Vector3 Vector3Value { get { return vector3Value; } set { vector3Value = value; } }

        public Quaternion QuaternionValue { get { return quaternionValue; } set { quaternionValue = value; } }

        public Color ColorValue { get { return colorValue; } set { colorValue = value; } }

        public UnityEngine.Object ObjectValue { get { return objectValue; } set { objectValue = value; } }

        public object InstanceValue { get { return instanceValue; } set { instanceValue = value; } }

        #endregion
    }
}
