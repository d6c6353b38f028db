using elbeRo.UI.UGUI;

namespace PetHotel.UI.Menus
{
    using System;
    using elbeRo.UI.Menu;
    using UnityEngine;

    /// <summary>
    /// Provides a singleton menu.
    /// </summary>
    /// <typeparam name="T">The menu type.</typeparam>
    public abstract class AbstractMenuSingleton<T> : Menu,
            ISingleton
            where T : Menu
    {
        /// <summary>
        /// The cached instance.
        /// </summary>
        private static T instance;

        /// <summary>
        /// The cached canvas group.
        /// </summary>
        private CanvasGroup cachedCanvasGroup;

        /// <summary>
        /// The menu is looked up lazily under the MenuManager, including inactive children, so
        /// menus that start disabled are still found.
        /// </summary>
        public static T Instance
        {
            get
            {
                // Unity's null check also catches a destroyed instance, so after a scene reload
                // the lookup runs again.
                if (!instance)
                {
                    instance = MenuManager.Instance.GetComponentInChildren<T>(true);
                }
                return instance;
            }
        }

        /// <summary>
        /// Awake this instance.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // Get canvas data.
            this.cachedCanvasGroup = GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// OnEnable is called when the object becomes enabled and active.
        /// </summary>
        protected override void OnEnable()
        {
            // Enabling any singleton menu makes it a new navigation root, so the history is
            // cleared before the base class handles enabling.
            MenuManager.Instance.ClearNavigationHistory();
            base.OnEnable();
        }

        /// <summary>
        /// Activate this instance.
        /// </summary>
        /// <param name="onComplete">On complete.</param>
        public override void Activate(Action onComplete = null)
        {
            // Input stays blocked while the activation transition runs and is restored only in the
            // completion callback.
            this.SetInteractable(false);
            base.Activate(
                () =>
                {
                    // Interactivity returns before the caller's onComplete runs, so that callback
                    // may already rely on the menu taking input.
                    SetInteractable(true);
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
        }

        /// <summary>
        /// Deactivate this instance.
        /// </summary>
        /// <param name="onComplete">On complete.</param>
        public override void Deactivate(Action onComplete = null)
        {
            // Input is blocked at the start of the exit transition and is not restored here; the
            // next Activate switches it back on.
            this.SetInteractable(false);
            base.Deactivate(onComplete);
        }

        /// <summary>
        /// Sets the interactable.
        /// </summary>
        /// <param name="interactable">If set to <c>true</c> interactable.</param>
        protected virtual void SetInteractable(bool interactable)
        {
            // The canvas group is optional, but UGUIEventListeners ignore it, so each one is
            // toggled as well, inactive children included.
            if (this.cachedCanvasGroup)
            {
                this.cachedCanvasGroup.interactable = interactable;
            }

            foreach (var listener in this.GetComponentsInChildren<UGUIEventListener>(true))
            {
                listener.Interactable = interactable;
            }
        }
    }
}
