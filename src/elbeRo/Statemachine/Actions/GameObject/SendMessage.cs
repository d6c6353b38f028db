/*
 * When the state is entered, calls SendMessage on the target GameObject, using the method name
 * held in message and one argument chosen by parameterType. Each serialized parameter field holds
 * a possible argument. Only the field whose case matches parameterType is read, and the others are
 * ignored. Nothing is sent when the target is missing.
 */
namespace elbeRo.Statemachine.Actions.GameObject
{
    using UnityEngine;

    [AddComponentMenu("GameObject/Send Message")]
    public sealed class SendMessage : AbstractGameObjectAction
    {
        [SerializeField]
        private StringParameter message;
        /// <summary>
        /// Selects which of the argument fields below is passed. A value that has no case in the
        /// switch sends nothing.
        /// </summary>
        [SerializeField]
        private ParameterType parameterType;
        [SerializeField]
        private FloatParameter floatParameter;
        [SerializeField]
        private IntParameter intParameter;
        [SerializeField]
        private StringParameter stringParameter;
        [SerializeField]
        private BoolParameter boolParameter;
        [SerializeField]
        private ObjectParameter objectParameter;
        [SerializeField]
        private ObjectParameter gameObjectParameter;
        [SerializeField]
        private InstanceParameter instanceParameter;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The Unity null check skips a target that is unassigned or destroyed.
            if(gameObject.Value)
                switch(this.parameterType)
                {
                    case ParameterType.Float:
                        // DontRequireReceiver means no error is raised when no component on the
                        // target has a method with that name. message converts implicitly to the
                        // method name string.
                        gameObject.Value.SendMessage(this.message, this.floatParameter.Value, SendMessageOptions.DontRequireReceiver);
                        break;
                    case ParameterType.Int:
                        gameObject.Value.SendMessage(this.message, this.intParameter.Value, SendMessageOptions.DontRequireReceiver);
                        break;
                    case ParameterType.String:
                        gameObject.Value.SendMessage(this.message, this.stringParameter.Value, SendMessageOptions.DontRequireReceiver);
                        break;
                    case ParameterType.Bool:
                        gameObject.Value.SendMessage(this.message, this.boolParameter.Value, SendMessageOptions.DontRequireReceiver);
                        break;
                    case ParameterType.Object:
                        gameObject.Value.SendMessage(this.message, this.objectParameter.Value, SendMessageOptions.DontRequireReceiver);
                        break;
                    case ParameterType.GameObject:
                        gameObject.Value.SendMessage(this.message, this.gameObjectParameter.Value, SendMessageOptions.DontRequireReceiver);
                        break;
                    case ParameterType.Instance:
                        gameObject.Value.SendMessage(this.message, this.instanceParameter.Value, SendMessageOptions.DontRequireReceiver);
                        break;
                }

        }
    }
}
