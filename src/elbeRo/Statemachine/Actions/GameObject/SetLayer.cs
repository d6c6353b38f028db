/*
 * On state entry, hands the chosen layer index and the includeChildren flag to a SetLayer call on
 * the target GameObject. It does nothing when the target is missing.
 */
namespace elbeRo.Statemachine.Actions.GameObject
{
    using elbeRo.Attributes;

    using UnityEngine;

    [AddComponentMenu("GameObject/Set Layer")]
    public sealed class SetLayer : AbstractGameObjectAction
    {
        [SerializeField]
        [LayerField]
        private int layer;
        [SerializeField]
        private bool includeChildren;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(gameObject.Value)
                gameObject.Value.SetLayer(this.layer, this.includeChildren);
        }
    }
}
