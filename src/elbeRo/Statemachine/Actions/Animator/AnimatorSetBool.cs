using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Sets <see cref="UnityEngine.Animator"/> bool param.
  /// </summary>
  /// <seealso cref="AbstractAnimatorParameterAction" />
  [AddComponentMenu("Animator/Set Bool")]
  public sealed class AnimatorSetBool : AbstractAnimatorParameterAction {
    #region Fields

    /// <summary>
    /// Parameter's value.
    /// </summary>
    [SerializeField]
    private BoolParameter value = true;
    #endregion

    #region Overrides of AbstractAnimatorParameterAction

    /// <summary>
    /// The configured value, true by default, is written on entry and, if enabled, on every update.
    /// </summary>
    protected override void PerformAction(UnityEngine.Animator animator) {
      animator.SetBool(parameterNameHash, value);
    }
    #endregion
  }
}
