using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Defines the basic action that uses Animator's parameter (name).
  /// </summary>
  /// <seealso cref="AbstractAnimatorAction" />
  public abstract class AbstractAnimatorParameterAction : AbstractAnimatorAction {
    #region Fields

    /// <summary>
    /// Name of the param.
    /// </summary>
    [SerializeField]
    protected StringParameter parameterName;

    /// <summary>
    /// Determines wether the action should be performed every frame.
    /// </summary>
    [SerializeField]
    private bool everyFame;

    /// <summary>
    /// <see cref="UnityEngine.Animator.StringToHash"/>
    /// </summary>
    protected int parameterNameHash = -1;
    #endregion

    /// <summary>
    /// Called when state is entered.
    /// </summary>
    public override void OnStateEnter() {
      base.OnStateEnter();

      // The hash is recomputed on every entry, so a changed parameter name takes effect. It must
      // be set before PerformAction, which reads it.
      parameterNameHash = UnityEngine.Animator.StringToHash(this.parameterName.Value);

      if (animator) {
        PerformAction(animator);
      }
    }

    /// <summary>
    /// Called within a state updates.
    /// </summary>
    public override void OnStateUpdated() {
      base.OnStateUpdated();

      // This repeats on each update only when everyFame is set, and never without an animator.
      if (everyFame && animator) {
        PerformAction(animator);
      }
    }

    #region Abstract members

    /// <summary>
    /// Performs actual action.
    /// </summary>
    /// <param name="animator">The animator.</param>
    protected virtual void PerformAction(UnityEngine.Animator animator) { }
    #endregion
  }
}
