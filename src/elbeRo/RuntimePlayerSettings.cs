using System.Reflection;

namespace elbeRo
{
	/// <summary>
	/// Player settings known at run time: keyed values (e.g. "twitterKey", "twitterSecret") and the
	/// bundle version. This build configures no keyed values, so every key answers its default.
	/// </summary>
	public static class RuntimePlayerSettings
	{
		/// <summary>
		/// Gets the version of the application, taken from the entry assembly.
		/// </summary>
		public static string BundleVersion
		{
			get
			{
				var assembly = Assembly.GetEntryAssembly() ?? typeof(RuntimePlayerSettings).Assembly;
				return assembly.GetName().Version.ToString();
			}
		}

		/// <summary>
		/// Returns the value configured for the key, or defaultValue when there is none.
		/// </summary>
		public static string Get(string key, string defaultValue)
		{
			return defaultValue;
		}
	}
}
