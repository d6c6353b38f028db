namespace elbeRo.UI.Menu
{
	/// <summary>
	/// A window of the user interface: a menu or a dialog.
	/// </summary>
	public interface IWindow
	{
	}
}
