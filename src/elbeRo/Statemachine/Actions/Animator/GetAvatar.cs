using System;

using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Gets the avatar object.
  /// </summary>
  /// <seealso cref="AbstractAnimatorAction" />
  [AddComponentMenu("Animator/Get Avatar")]
  public sealed class GetAvatar : AbstractAnimatorAction {
    #region Fields

    /// <summary>
    /// Reults of action.
    /// </summary>
    [SerializeField]
    [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
    private ObjectParameter result;

    #endregion

    #region Overrides of AbstractStateAction

    public override void OnStateEnter() {
      base.OnStateEnter();

      // The avatar is read once on entry and can be null if the animator has none.
      result.Value = animator.avatar;
    }

    #endregion
  }
}
