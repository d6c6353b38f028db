using System;
using elbeRo.UI.Menu;
using elbeRo.UI.UGUI;
using UnityEngine;

namespace PetHotel.UI.Dialogs
{
	/// <summary>
	/// A modal dialog. Show registers it with the <see cref="MenuManager"/>, activates it and
	/// fills in its data; Hide shrinks it away, deactivates it, unregisters it and then calls
	/// back. Escape (the Android back key) runs the default action of the topmost dialog, which
	/// hides it unless a dialog overrides it.
	/// </summary>
	/// <typeparam name="T">The dialog type.</typeparam>
	public abstract class AbstractDialog<T> : MonoBehaviourSingleton<T>, IWindow
		where T : AbstractDialog<T>
	{
		/// <summary>
		/// How long the hide animation takes, in unscaled seconds.
		/// </summary>
		private const float HideDuration = 0.15f;

		/// <summary>
		/// The optional close button; a click hides the dialog.
		/// </summary>
		[SerializeField]
		protected GameObject closeButton;

		/// <summary>
		/// Called once the dialog has hidden.
		/// </summary>
		private Action onHide;

		/// <summary>
		/// The menu hidden while the dialog is shown.
		/// </summary>
		private Menu hiddenMenu;

		/// <summary>
		/// The scale of the shown dialog.
		/// </summary>
		private Vector3 shownScale = Vector3.one;

		#region Properties

		/// <summary>
		/// Gets or sets whether the current menu is hidden while the dialog is shown.
		/// </summary>
		public virtual bool HideCurrentMenu { get; set; }

		/// <summary>
		/// Gets whether the hide animation is running.
		/// </summary>
		protected bool IsHiding { get; private set; }

		#endregion

		#region Unity Methods

		protected override void OnAwake()
		{
			base.OnAwake();

			this.shownScale = this.cachedTransform.localScale;
			if (this.closeButton)
			{
				UGUIEventListener.Get(this.closeButton).onPointerClick += this.HandleCloseButtonClickedEvent;
			}
		}

		/// <summary>
		/// Runs the escape handling when escape is pressed and this is the topmost open dialog.
		/// </summary>
		protected virtual void Update()
		{
			var menuManager = MenuManager.Instance;
			if (Input.GetKeyDown(KeyCode.Escape) && !this.IsHiding &&
				(!menuManager || menuManager.IsTopmostDialog(this)))
			{
				this.HandleEscapeEvent();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Hides the dialog, then calls the onHide given to <see cref="ShowInternal"/> and
		/// onComplete. Returns false when the dialog is already hidden or hiding.
		/// </summary>
		public virtual bool Hide(Action onComplete = null)
		{
			if (this.IsHiding || !this.cachedGameObject.activeSelf)
			{
				return false;
			}

			this.IsHiding = true;
			this.SetInteractable(false);
			Go.to(this.cachedTransform, HideDuration, new GoTweenConfig()
				.scale(Vector3.zero)
				.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
				.onComplete(tween => this.FinishHide(onComplete)));
			return true;
		}

		/// <summary>
		/// Shows the dialog (again, if it is open or hiding) and fills in its data; onHide runs
		/// once it has hidden.
		/// </summary>
		protected void ShowInternal(Action onHide = null)
		{
			Go.killAllTweensWithTarget(this.cachedTransform);
			this.cachedTransform.localScale = this.shownScale;
			this.IsHiding = false;
			this.onHide = onHide;

			var menuManager = MenuManager.Instance;
			if (menuManager)
			{
				menuManager.RegisterDialog(this);

				var menu = menuManager.CurrentMenu;
				if (this.HideCurrentMenu && menu && menu.gameObject.activeSelf)
				{
					this.hiddenMenu = menu;
					menu.gameObject.SetActive(false);
				}
			}

			this.cachedGameObject.SetActive(true);
			this.SetInteractable(true);
			this.UpdateDataInternal();
		}

		/// <summary>
		/// Fills the dialog's views with its current data.
		/// </summary>
		protected abstract void UpdateDataInternal();

		/// <summary>
		/// The dialog's default action, run on escape; hides the dialog.
		/// </summary>
		protected virtual void PerformDefaultAction()
		{
			this.Hide();
		}

		/// <summary>
		/// Handles escape (the back key); runs the default action.
		/// </summary>
		protected virtual void HandleEscapeEvent()
		{
			this.PerformDefaultAction();
		}

		/// <summary>
		/// Handles a click on the close button; hides the dialog.
		/// </summary>
		protected virtual void HandleCloseButtonClickedEvent(GameObject button)
		{
			this.Hide();
		}

		/// <summary>
		/// Switches input on the dialog: its canvas group, if any, and every click listener in it,
		/// since those ignore the canvas group.
		/// </summary>
		protected void SetInteractable(bool interactable)
		{
			var canvasGroup = GetComponent<CanvasGroup>();
			if (canvasGroup)
			{
				canvasGroup.interactable = interactable;
			}

			foreach (var listener in GetComponentsInChildren<UGUIEventListener>(true))
			{
				listener.Interactable = interactable;
			}
		}

		/// <summary>
		/// Deactivates and unregisters the dialog, shows the menu it hid and calls back.
		/// </summary>
		private void FinishHide(Action onComplete)
		{
			this.IsHiding = false;
			this.cachedGameObject.SetActive(false);
			this.cachedTransform.localScale = this.shownScale;

			if (this.hiddenMenu)
			{
				this.hiddenMenu.gameObject.SetActive(true);
			}
			this.hiddenMenu = null;

			if (MenuManager.Instance)
			{
				MenuManager.Instance.UnregisterDialog(this);
			}

			var hideCallback = this.onHide;
			this.onHide = null;
			if (hideCallback != null)
			{
				hideCallback();
			}

			if (onComplete != null)
			{
				onComplete();
			}
		}

		#endregion
	}
}
