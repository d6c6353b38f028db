using System.Reflection;
using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// Player settings known at run time: keyed values (e.g. "twitterKey", "twitterSecret"), kept in
	/// the settings asset "RuntimePlayerSettings" loaded with Resources.Load, and the bundle version.
	/// </summary>
	public class RuntimePlayerSettings : ScriptableObject
	{
		private static string fileName = "RuntimePlayerSettings";

		private static RuntimePlayerSettings instance = null;

		/// <summary>
		/// The keys of the configured values; the value of keys[i] is values[i].
		/// </summary>
		[SerializeField]
		private string[] keys = new string[0];

		[SerializeField]
		private string[] values = new string[0];

		private static RuntimePlayerSettings Instance
		{
			get
			{
				if (!instance)
				{
					instance = Resources.Load(fileName, typeof(RuntimePlayerSettings)) as RuntimePlayerSettings;
				}

				return instance;
			}
		}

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
		/// Returns the value configured for the key, or defaultValue when the settings asset is
		/// missing or has no such key.
		/// </summary>
		public static string Get(string key, string defaultValue)
		{
			if (Instance)
			{
				int index = System.Array.IndexOf(Instance.keys, key);
				if (index >= 0)
				{
					return Instance.values[index];
				}
			}

			return defaultValue;
		}
	}
}
