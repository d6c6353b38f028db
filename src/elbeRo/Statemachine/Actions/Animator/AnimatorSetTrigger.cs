using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Sets a parameter value and triggers transition if transition's condition is met.
  /// </summary>
  /// <seealso cref="AbstractAnimatorParameterAction" />
  [AddComponentMenu("Animator/Set Trigger")]
  public sealed class AnimatorSetTrigger : AbstractAnimatorParameterAction {
    #region Overrides of AbstractAnimatorParameterAction

    /// <summary>
    /// The trigger stays set until a transition consumes it or it is reset.
    /// </summary>
    protected override void PerformAction(UnityEngine.Animator animator) {
      animator.SetTrigger(parameterNameHash);
    }
    #endregion
  }
}
