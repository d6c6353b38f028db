/// <summary>
/// Sent when a PlayerPrefs value was written through PlayerPrefsManager.
/// </summary>
public class PlayerPrefsEvent
{
	/// <summary>
	/// Gets or sets the key that changed.
	/// </summary>
	public string Key { get; set; }
}
