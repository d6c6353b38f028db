using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.UI.Menu
{
	/// <summary>
	/// Parents all menus and dialogs of the scene. One menu is current at a time; activating
	/// another keeps the previous one in the navigation history, and deactivating the current
	/// menu goes back to the previous one. Menus are found among the children, inactive ones
	/// included, by their game object's name. Dialogs register while they are open.
	/// </summary>
	public class MenuManager : MonoBehaviourSingleton<MenuManager>
	{
		#region Fields

		/// <summary>
		/// The menus activated before the current one, latest on top.
		/// </summary>
		private readonly Stack<Menu> navigationHistory = new Stack<Menu>();

		/// <summary>
		/// The open dialogs, latest last.
		/// </summary>
		private readonly List<IWindow> dialogs = new List<IWindow>();

		/// <summary>
		/// The number of menu transitions that have started and not completed yet.
		/// </summary>
		private int pendingTransitions;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the current menu; null when none is active.
		/// </summary>
		public Menu CurrentMenu { get; private set; }

		/// <summary>
		/// Gets whether a menu is activating or deactivating right now.
		/// </summary>
		public bool IsPendingTransition
		{
			get { return this.pendingTransitions > 0; }
		}

		/// <summary>
		/// Gets whether any dialog is open.
		/// </summary>
		public bool IsAnyDialogActive
		{
			get
			{
				this.dialogs.RemoveAll(dialog => !(dialog as UnityEngine.Object));
				return this.dialogs.Count > 0;
			}
		}

		#endregion

		#region Menus

		/// <summary>
		/// Makes the named menu the current one. With <see cref="MenuDeactivationType.Deactivate"/>
		/// the current menu is deactivated first and the new one activated once that is done;
		/// otherwise the current menu stays active. onComplete runs once the new menu is active.
		/// </summary>
		public void ActivateMenu(string name, Action onComplete = null,
			MenuDeactivationType deactivationType = MenuDeactivationType.Deactivate)
		{
			this.ActivateMenu(name, onComplete, deactivationType, false);
		}

		/// <summary>
		/// Makes the named menu the current one, deactivating the current menu without waiting for
		/// its transition to end.
		/// </summary>
		public void ActivateMenuImmediately(string name, Action onComplete = null)
		{
			this.ActivateMenu(name, onComplete, MenuDeactivationType.Deactivate, true);
		}

		/// <summary>
		/// Deactivates the menu. If it is the current one, the previous menu of the history becomes
		/// current again and is activated once the menu is deactivated.
		/// </summary>
		public void DeactivateMenu(Menu menu)
		{
			this.DeactivateMenu(menu, false);
		}

		/// <summary>
		/// Deactivates the named menu like <see cref="DeactivateMenu(Menu)"/>, but activates the
		/// previous menu without waiting for the transition to end.
		/// </summary>
		public void DeactivateMenuImmediately(string name)
		{
			var menu = this.FindMenu(name);
			if (menu)
			{
				this.DeactivateMenu(menu, true);
			}
		}

		/// <summary>
		/// Forgets the menus activated before the current one.
		/// </summary>
		public void ClearNavigationHistory()
		{
			this.navigationHistory.Clear();
		}

		private void ActivateMenu(string name, Action onComplete, MenuDeactivationType deactivationType, bool immediately)
		{
			var menu = this.FindMenu(name);
			if (!menu)
			{
				return;
			}

			var previous = this.CurrentMenu;
			if (previous == menu)
			{
				this.StartTransition(menu, true, onComplete);
				return;
			}

			// The history is pushed before the new menu is enabled, whose OnEnable may clear it.
			if (previous)
			{
				this.navigationHistory.Push(previous);
			}

			this.CurrentMenu = menu;

			if (!previous || deactivationType != MenuDeactivationType.Deactivate)
			{
				this.StartTransition(menu, true, onComplete);
			}
			else if (immediately)
			{
				this.StartTransition(previous, false, null);
				this.StartTransition(menu, true, onComplete);
			}
			else
			{
				this.StartTransition(previous, false, () => this.StartTransition(menu, true, onComplete));
			}
		}

		private void DeactivateMenu(Menu menu, bool immediately)
		{
			if (menu != this.CurrentMenu)
			{
				this.StartTransition(menu, false, null);
				return;
			}

			// Destroyed menus are skipped.
			Menu previous = null;
			while (!previous && this.navigationHistory.Count > 0)
			{
				previous = this.navigationHistory.Pop();
			}

			this.CurrentMenu = previous;

			if (!previous)
			{
				this.StartTransition(menu, false, null);
			}
			else if (immediately)
			{
				this.StartTransition(menu, false, null);
				this.StartTransition(previous, true, null);
			}
			else
			{
				this.StartTransition(menu, false, () => this.StartTransition(previous, true, null));
			}
		}

		/// <summary>
		/// Activates or deactivates the menu and counts the transition as pending until the menu
		/// reports completion.
		/// </summary>
		private void StartTransition(Menu menu, bool activate, Action onComplete)
		{
			this.pendingTransitions++;
			Action done = () =>
			{
				this.pendingTransitions--;
				if (onComplete != null)
				{
					onComplete();
				}
			};

			if (activate)
			{
				menu.Activate(done);
			}
			else
			{
				menu.Deactivate(done);
			}
		}

		/// <summary>
		/// Finds a menu among the children, inactive ones included, by its game object's name.
		/// </summary>
		private Menu FindMenu(string name)
		{
			foreach (var menu in this.GetComponentsInChildren<Menu>(true))
			{
				if (menu.name == name)
				{
					return menu;
				}
			}

			Debug.LogWarning("MenuManager: no menu named " + name);
			return null;
		}

		#endregion

		#region Dialogs

		/// <summary>
		/// Records an opening dialog as open and topmost.
		/// </summary>
		public void RegisterDialog(IWindow dialog)
		{
			this.dialogs.Remove(dialog);
			this.dialogs.Add(dialog);
		}

		/// <summary>
		/// Records a dialog as closed, once it has finished hiding.
		/// </summary>
		public void UnregisterDialog(IWindow dialog)
		{
			this.dialogs.Remove(dialog);
		}

		/// <summary>
		/// Gets whether the dialog is the most recently opened one of the open dialogs.
		/// </summary>
		public bool IsTopmostDialog(IWindow dialog)
		{
			return this.IsAnyDialogActive && this.dialogs[this.dialogs.Count - 1] == dialog;
		}

		#endregion
	}
}
