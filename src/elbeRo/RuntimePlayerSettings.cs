using System.Collections.Generic;
using System.Reflection;

namespace elbeRo
{
	/// <summary>
	/// Player settings known at run time: a key/value table that the host fills with
	/// <see cref="Set"/> (e.g. "twitterKey", "twitterSecret") and the bundle version.
	/// </summary>
	public static class RuntimePlayerSettings
	{
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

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
		/// Returns the value set for the key, or defaultValue when there is none.
		/// </summary>
		public static string Get(string key, string defaultValue)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Sets the value of the key.
		/// </summary>
		public static void Set(string key, string value)
		{
			values[key] = value;
		}
	}
}
