using System;

/// <summary>
/// The framework's level loader; announces level loads.
/// </summary>
public static class SceneManager
{
	/// <summary>
	/// Raised with the scene name when a level starts loading.
	/// </summary>
	public static event Action<string> OnStartLoadLevel;
}
