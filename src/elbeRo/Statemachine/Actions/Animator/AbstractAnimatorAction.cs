using UnityEngine;

namespace elbeRo.Statemachine.Actions.Animator {
  /// <summary>
  /// Defines the basic <see cref="UnityEngine.Animator"/> access.
  /// </summary>
  /// <seealso cref="elbeRo.Statemachine.Actions.GameObject.AbstractGameObjectAction" />
  public abstract class AbstractAnimatorAction : GameObject.AbstractGameObjectAction {
    #region Fields

    /// <summary>
    /// Animator instance.
    /// </summary>
    protected UnityEngine.Animator animator;

    #endregion

    #region Overrides of AbstractStateAction

    /// <summary>
    /// Called when state is entered.
    /// </summary>
    public override void OnStateEnter() {
      base.OnStateEnter();

      // The lookup covers the object itself and its children. If the object is unset or destroyed,
      // animator keeps its previous value.
      if (gameObject.Value) {
        animator = gameObject.Value.GetComponentInChildren<UnityEngine.Animator>();
      }
    }
    #endregion
  }
}
