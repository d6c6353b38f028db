/*
 * Moves the target to a world-space position when the state is entered. With everyFrame set, it
 * writes the position again on each state update, so the target keeps matching the parameter's
 * current value.
 */
namespace elbeRo.Statemachine.Actions.GameObject
{
    using UnityEngine;

    [AddComponentMenu("GameObject/Set Position")]
    public sealed class SetPosition : AbstractGameObjectAction
    {
        [SerializeField]
        private Vector3Parameter position;
        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(gameObject.Value)
                gameObject.Value.transform.position = this.position.Value;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame && gameObject.Value)
                gameObject.Value.transform.position = this.position.Value;
        }
    }
}
