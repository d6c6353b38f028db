/*
 * Plays a named Animator state once, when the owning state is entered, on the Animator the base
 * class found among the GameObject's children; nothing happens if none was found.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator
{
    /// <summary>
    /// Play a state
    /// </summary>
    [AddComponentMenu("Animator/Play")]
    public sealed class AnimatorPlay : AbstractAnimatorAction
    {
        #region Fields

        [SerializeField]
        private StringParameter stateName;

        [SerializeField]
        private int layer;

        [SerializeField]
        private bool useTime;

        [SerializeField]
        [HideIf("useTime", false)]
        private float normalizedTime;
        #endregion

        #region Overrides of AbstractStateAction

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (animator)
            {
                // With useTime set, normalizedTime gives the start point within the state, e.g.
                // 0.5 starts halfway through; otherwise Play uses its default start.
                if (useTime)
                {
                    animator.Play(stateName, layer, normalizedTime);
                }
                else
                {
                    animator.Play(stateName, layer);
                }
            }
        }
        #endregion
    }
}
