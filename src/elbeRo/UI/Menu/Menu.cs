using System;

namespace elbeRo.UI.Menu
{
	/// <summary>
	/// One screen of the user interface, managed by the <see cref="MenuManager"/> and named by
	/// its game object. Subclasses may animate the transitions; they must call onComplete when
	/// done. (gameObject, not the cache: a menu that starts inactive has not run Awake yet.)
	/// </summary>
	public class Menu : CachedMonoBehaviour, IWindow
	{
		/// <summary>
		/// Activates the menu, then calls onComplete.
		/// </summary>
		public virtual void Activate(Action onComplete = null)
		{
			this.gameObject.SetActive(true);
			if (onComplete != null)
			{
				onComplete();
			}
		}

		/// <summary>
		/// Deactivates the menu, then calls onComplete.
		/// </summary>
		public virtual void Deactivate(Action onComplete = null)
		{
			this.gameObject.SetActive(false);
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
