// Stand-in for UnityEngine.PlayerPrefs: typed key/value preferences, kept in memory and written by Save to
// a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Saved preferences of int, float and string values.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, object> values;

		/// <summary>
		/// The values, read from the file on first use after start or after Host changed the folder.
		/// </summary>
		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					string path = Path.Combine(Application.persistentDataPath, FileName);
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 3)
							{
								string text = Uri.UnescapeDataString(parts[2]);
								values[Uri.UnescapeDataString(parts[1])] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
									: parts[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
							}
						}
					}
				}
				return values;
			}
		}

		/// <summary>
		/// Drops the values held in memory, so the next use reads the file again.
		/// </summary>
		internal static void Unload()
		{
			values = null;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		/// <summary>
		/// Writes all values to the file.
		/// </summary>
		public static void Save()
		{
			var text = new StringBuilder();
			foreach (var pair in Values)
			{
				string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(kind).Append('\t').Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
			}
			File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), text.ToString());
		}

		#region Typed access

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		/// <summary>
		/// The int stored under the key, or the default when the key is missing or holds another type.
		/// </summary>
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out var value) && value is float f ? f : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
		}

		#endregion
	}
}
