/*
 * Copies an Animator integer parameter into an IntParameter, on state enter and, if the base
 * class's every-frame flag is set, on each update.
 */
using System;

using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Stores <see cref="UnityEngine.Animator.GetInteger(string)"/> value.
  /// </summary>
  /// <seealso cref="AbstractAnimatorParameterAction" />
  [AddComponentMenu("Animator/Get Int")]
  public sealed class AnimatorGetInt : AbstractAnimatorParameterAction {
    #region Fields
    /// <summary>
    /// The result.
    /// </summary>
    [SerializeField]
    [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
    private IntParameter result;
    #endregion

    #region Overrides of AbstractAnimatorParameterAction

    protected override void PerformAction(UnityEngine.Animator animator) {
      // parameterNameHash was computed from the parameter name on state enter, before this runs.
      result.Value = animator.GetInteger(parameterNameHash);
    }
    #endregion
  }
}
