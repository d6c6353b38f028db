using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Sets <see cref="UnityEngine.Animator"/> float param.
  /// </summary>
  /// <seealso cref="AbstractAnimatorParameterAction" />
  [AddComponentMenu("Animator/Set Float")]
  public sealed class AnimatorSetFloat : AbstractAnimatorParameterAction {
    #region Fields

    /// <summary>
    /// Parameter's value.
    /// </summary>
    [SerializeField]
    private FloatParameter value = 0.0f;
    #endregion

    #region Overrides of AbstractAnimatorParameterAction

    /// <summary>
    /// The configured value, 0 by default, is written on entry and, if enabled, on every update.
    /// </summary>
    protected override void PerformAction(UnityEngine.Animator animator) {
      animator.SetFloat(parameterNameHash, this.value);
    }
    #endregion
  }
}
