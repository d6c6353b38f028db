using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Resets parameter and reverts it to the default value.
  /// </summary>
  /// <seealso cref="AbstractAnimatorParameterAction" />
  [AddComponentMenu("Animator/Reset Trigger")]
  public sealed class AnimatorResetTrigger : AbstractAnimatorParameterAction {
    #region Overrides of AbstractAnimatorParameterAction

    /// <summary>
    /// This clears the trigger so that a transition already set up does not fire.
    /// </summary>
    protected override void PerformAction(UnityEngine.Animator animator) {
      animator.ResetTrigger(parameterNameHash);
    }
    #endregion
  }
}
