namespace elbeRo.Statemachine.Actions.GameObject
{
    using elbeRo.Attributes;

    using UnityEngine;

    /// <summary>
    /// Sets the target's tag when the state is entered. With includeChildren set, the whole
    /// hierarchy is tagged too.
    /// </summary>
    [AddComponentMenu("GameObject/Set Tag")]
    public sealed class SetTag : AbstractGameObjectAction
    {
        [SerializeField]
        [Tag]
        private string tag;
        [SerializeField]
        private bool includeChildren;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // A destroyed or unassigned target is skipped.
            if(gameObject.Value && this.includeChildren)
                gameObject.Value.ForEach(g => g.tag = this.tag);
            else if(gameObject.Value)
                gameObject.Value.tag = this.tag;
        }
    }
}
