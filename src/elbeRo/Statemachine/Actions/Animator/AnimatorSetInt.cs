using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Sets <see cref="UnityEngine.Animator"/> int param.
  /// </summary>
  /// <seealso cref="AbstractAnimatorParameterAction" />
  [AddComponentMenu("Animator/Set Int")]
  public sealed class AnimatorSetInt : AbstractAnimatorParameterAction {
    #region Fields

    /// <summary>
    /// Parameter's value.
    /// </summary>
    [SerializeField]
    private IntParameter value = 0;
    #endregion

    #region Overrides of AbstractAnimatorParameterAction

    /// <summary>
    /// The configured value, 0 by default, is written on entry and, if enabled, on every update.
    /// </summary>
    protected override void PerformAction(UnityEngine.Animator animator) {
      animator.SetInteger(parameterNameHash, value);
    }
    #endregion
  }
}
