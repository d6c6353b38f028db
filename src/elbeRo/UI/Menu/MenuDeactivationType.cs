namespace elbeRo.UI.Menu
{
	/// <summary>
	/// What happens to the current menu when another one is activated.
	/// </summary>
	public enum MenuDeactivationType
	{
		/// <summary>The current menu is deactivated before the new one is activated.</summary>
		Deactivate
	}
}
