/*
 * Sets the target's world-space rotation when the state is entered. With everyFrame set, it writes
 * the rotation again on each state update, so the target keeps matching the parameter's current
 * value.
 */
namespace elbeRo.Statemachine.Actions.GameObject
{
    using UnityEngine;

    [AddComponentMenu("GameObject/Set Rotation")]
    public sealed class SetRotation : AbstractGameObjectAction
    {
        [SerializeField]
        private QuaternionParameter rotation;
        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(gameObject.Value)
                gameObject.Value.transform.rotation = this.rotation.Value;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame && gameObject.Value)
                gameObject.Value.transform.rotation = this.rotation.Value;
        }
    }
}
