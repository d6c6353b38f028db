/*
 * On state entry, activates or deactivates the target GameObject from the active flag, which
 * defaults to true. A missing target is skipped.
 */
namespace elbeRo.Statemachine.Actions.GameObject
{
    using UnityEngine;

    [AddComponentMenu("GameObject/Set Active")]
    public sealed class SetActive : AbstractGameObjectAction
    {
        [SerializeField]
        private BoolParameter active = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(gameObject.Value)
                gameObject.Value.SetActive(this.active);
        }
    }
}
