using UnityEngine;


namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Creates a blending between a source state and a destination state.
  /// </summary>
  [AddComponentMenu("Animator/Cross Fade")]
  public sealed class CrossFade : AbstractAnimatorAction {
    #region Fields

    /// <summary>
    /// Layer index containing the destination state.
    /// </summary>
    [SerializeField]
    [Tooltip("Layer index containing the destination state.")]
    private IntParameter layer;

    /// <summary>
    /// The name of the destination state.
    /// </summary>
    [Tooltip("The name of the destination state.")]
    [SerializeField]
    private StringParameter stateName;

    /// <summary>
    /// Execute the action every frame.
    /// </summary>
    [Tooltip("Execute the action every frame.")]
    [SerializeField]
    private bool everyFrame;

    /// <summary>
    /// The duration of the transition.
    /// <remarks>Value is in source state normalized time. If duration * source state length is under 1 frame, a blending is executed.</remarks>
    /// </summary>
    [Tooltip("The duration of the transition. Value is in source state normalized time.")]
    [SerializeField]
    private FloatParameter transitionDuration = 1.0f;
    #endregion

    #region Overrides of AbstractStateAction

    public override void OnStateEnter() {
      base.OnStateEnter();

      // Duration is a fraction of the source state's length. For example, 0.25 on a 2-second state
      // blends over 0.5 seconds.
      animator.CrossFade(stateName, transitionDuration, layer);
    }

    public override void OnStateUpdated() {
      base.OnStateUpdated();

      // When enabled, the cross-fade is restarted every update, not just once on entry.
      if (everyFrame) {
        animator.CrossFade(stateName, transitionDuration, layer);
      }
    }
    #endregion
  }
}
