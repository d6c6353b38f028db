using System;

using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Gets the name(full path hash) of currently playing state.
  /// </summary>
  /// <seealso cref="AbstractAnimatorAction" />
  [AddComponentMenu("Animator/Get Playing State")]
  public sealed class GetPlayingState : AbstractAnimatorAction {
    #region Fields

    /// <summary>
    /// Updates every frame.
    /// </summary>
    [SerializeField]
    private bool everyFrame;

    /// <summary>
    /// The result.
    /// </summary>
    [SerializeField]
    [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
    private IntParameter result;

    /// <summary>
    /// The layer to get state from.
    /// <para>All layers are zero-based. In Unity, to view all layers on-screen,
    /// open the "Layers" tab in the Animator window. The layer indexes are the
    /// zero-based indexes of the first parameter on each "Animator Controller Layer".</para>
    /// </summary>
    [SerializeField]
    public IntParameter layer = 0;
    #endregion

    #region Overrides of AbstractStateAction

    public override void OnStateEnter() {
      base.OnStateEnter();

      // fullPathHash hashes the layer-qualified path. Compare it with Animator.StringToHash of a
      // name such as "Base Layer.Idle", not the bare state name.
      var currState = animator.GetCurrentAnimatorStateInfo(layer);

      result.Value = currState.fullPathHash;
    }

    public override void OnStateUpdated() {
      base.OnStateUpdated();

      // The result is refreshed each update only when everyFrame is set. Otherwise it keeps the
      // value from entry.
      if (everyFrame) {
        var currState = animator.GetCurrentAnimatorStateInfo(layer);

        result.Value = currState.fullPathHash;
      }
    }
    #endregion
  }
}
