namespace elbeRo.Statemachine.Actions.GameObject
{
    using elbeRo.Attributes;

    using UnityEngine;

    /// <summary>
    /// Sets the target's tag when the state is entered. Only the object itself is tagged;
    /// includeChildren is not read here.
    /// </summary>
    [AddComponentMenu("GameObject/Set Layer")]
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
            if(gameObject.Value)
                gameObject.Value.tag = this.tag;
        }
    }
}
