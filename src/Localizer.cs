using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Looks up localized texts by loca id. The texts come from the embedded file Localization.csv:
/// a header "Key;English;German;..." and one line per id, with one column per language.
/// </summary>
public class Localizer : AutoCreatedMonoBehaviourSingleton<Localizer>
{
	private const string DataResourceName = "Localization.csv";
	private const string DefaultLanguage = "English";

	private readonly Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>();
	private readonly List<string> languages = new List<string>();
	private string currentLanguage;

	#region Properties

	/// <summary>
	/// Gets whether the localization data has been loaded.
	/// </summary>
	public bool IsDataInitialized { get; private set; }

	/// <summary>
	/// Gets the language whose texts <see cref="Get"/> returns, e.g. "German". It follows the
	/// system's UI culture and falls back to English.
	/// </summary>
	public string CurrentLanguage
	{
		get
		{
			this.EnsureData();
			return this.currentLanguage;
		}
	}

	#endregion

	#region Static API

	/// <summary>
	/// Returns the text of the loca id in the current language, or the id itself when there is
	/// none.
	/// </summary>
	public static string Get(string locaId)
	{
		var localizer = Instance;
		if (!localizer || string.IsNullOrEmpty(locaId))
		{
			return locaId;
		}

		string text;
		return localizer.TryGetText(locaId, localizer.CurrentLanguage, out text) ? text : locaId;
	}

	/// <summary>
	/// Returns whether the key has a text in the language, or in any language when it is null.
	/// </summary>
	public static bool Contains(string key, string language = null)
	{
		var localizer = Instance;
		if (!localizer || key == null)
		{
			return false;
		}

		localizer.EnsureData();
		if (language != null)
		{
			string text;
			return localizer.TryGetText(key, language, out text);
		}

		return localizer.texts.ContainsKey(key);
	}

	#endregion

	#region Data

	/// <summary>
	/// Loads the localization data, chooses the language from the system's UI culture and sends
	/// "OnLocalize" with this localizer to every active GameObject.
	/// </summary>
	public void InitializeData()
	{
		this.texts.Clear();
		this.languages.Clear();

		using (var stream = typeof(Localizer).Assembly.GetManifestResourceStream(DataResourceName))
		using (var reader = new StreamReader(stream))
		{
			var header = reader.ReadLine().Split(';');
			for (int i = 1; i < header.Length; i++)
			{
				this.languages.Add(header[i].Trim());
			}

			string line;
			while ((line = reader.ReadLine()) != null)
			{
				var cells = line.Split(';');
				if (cells[0].Trim().Length == 0)
				{
					continue;
				}

				var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				for (int i = 1; i < cells.Length && i <= this.languages.Count; i++)
				{
					row[this.languages[i - 1]] = cells[i].Trim();
				}

				this.texts[cells[0].Trim()] = row;
			}
		}

		this.IsDataInitialized = true;
		this.currentLanguage = this.FindLanguage(CultureInfo.CurrentUICulture);

		// Shown texts are refreshed by the "OnLocalize" message to every active GameObject.
		var receivers = new HashSet<GameObject>();
		foreach (var behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			if (behaviour && receivers.Add(behaviour.gameObject))
			{
				behaviour.gameObject.SendMessage("OnLocalize", this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void EnsureData()
	{
		if (!this.IsDataInitialized)
		{
			this.InitializeData();
		}
	}

	private bool TryGetText(string key, string language, out string text)
	{
		this.EnsureData();
		Dictionary<string, string> row;
		text = null;
		return this.texts.TryGetValue(key, out row) && row.TryGetValue(language, out text) && !string.IsNullOrEmpty(text);
	}

	/// <summary>
	/// Maps a culture such as de-DE to the column of its language ("German"), or English.
	/// </summary>
	private string FindLanguage(CultureInfo culture)
	{
		while (!culture.IsNeutralCulture && !culture.Equals(CultureInfo.InvariantCulture))
		{
			culture = culture.Parent;
		}

		foreach (var language in this.languages)
		{
			if (string.Equals(language, culture.EnglishName, StringComparison.OrdinalIgnoreCase))
			{
				return language;
			}
		}

		return DefaultLanguage;
	}

	#endregion
}
