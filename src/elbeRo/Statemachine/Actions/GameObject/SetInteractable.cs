/*
 * On state entry, passes the serialized interactable flag, which is hidden from the Inspector, to
 * a SetInteractable call on the target GameObject.
 */
namespace elbeRo.Statemachine.Actions.GameObject
{
    using UnityEngine;

    [AddComponentMenu("GameObject/Set Interactable")]
    public class SetInteractable : AbstractGameObjectAction
    {
        [HideInInspector]
        [SerializeField]
        private bool interactable;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.gameObject.Value.SetInteractable(this.interactable);
        }
    }
}
