/*
 * On state entry, renames the target GameObject to the string held by gameObjectName, which
 * converts implicitly. A missing target is left alone.
 */
namespace elbeRo.Statemachine.Actions.GameObject
{
    using UnityEngine;

    [AddComponentMenu("GameObject/Set Name")]
    public sealed class SetName : AbstractGameObjectAction
    {
        [SerializeField]
        private StringParameter gameObjectName;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(gameObject.Value)
                gameObject.Value.name = this.gameObjectName;
        }
    }
}
