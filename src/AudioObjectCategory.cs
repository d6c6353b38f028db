/*
 * Holds one audio category's designer settings together with its player-facing mute flag and
 * volume. The mute flag and volume are read lazily from PlayerPrefsManager, cached in nullable
 * fields, and written back with an immediate Save on every set. FinalVolume multiplies the player
 * volume, the serialized designer volume and the runtime ducking level into one gain.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioObjectCategory
{
	[SerializeField] string name;
	[SerializeField] AudioObject[] audioObjects;
	[SerializeField, Range(0f, 1f)] float volume = 1f;

	/// <summary>
	/// Runtime ducking level, set through DuckingVolume and hidden in the inspector; its default of
	/// 1 leaves FinalVolume unchanged.
	/// </summary>
	[SerializeField, Range(0f, 1f), HideInInspector] float duckingVolume = 1f;

	string audioCategoryIsMutedName;
	string audioCategoryVolumeName;
	/// <summary>
	/// Null until the first read or write; after that the getters return the cached value without
	/// consulting PlayerPrefsManager again.
	/// </summary>
	float? cachedCategoryVolume;
	bool? cachedIsMuted;

	public AudioObjectCategory() { }

	public AudioObjectCategory(string id)
	{
		name = id;
	}

	public bool IsMuted
	{
		get
		{
			// The key is built once from the category name, so categories with different names
			// keep separate stored settings.
			if (audioCategoryIsMutedName == null)
			{
				audioCategoryIsMutedName = "AudioCategoryIsMuted" + name;
			}

			cachedIsMuted = cachedIsMuted ??
							PlayerPrefsManager.GetBool(audioCategoryIsMutedName, false);

			return cachedIsMuted.Value;
		}

		set
		{
			if (audioCategoryIsMutedName == null)
			{
				audioCategoryIsMutedName = "AudioCategoryIsMuted" + name;
			}

			PlayerPrefsManager.SetBool(audioCategoryIsMutedName, value);
			PlayerPrefsManager.Save();
			cachedIsMuted = value;
		}
	}

	public float Volume
	{
		get
		{
			if (audioCategoryVolumeName == null)
			{
				audioCategoryVolumeName = "AudioCategoryVolume" + name;
			}

			cachedCategoryVolume = cachedCategoryVolume ??
								   PlayerPrefsManager.GetFloat(audioCategoryVolumeName, 1f);
			return cachedCategoryVolume.Value;
		}

		set
		{
			if (audioCategoryVolumeName == null)
			{
				audioCategoryVolumeName = "AudioCategoryVolume" + name;
			}

			PlayerPrefsManager.SetFloat(audioCategoryVolumeName, value);
			PlayerPrefsManager.Save();
			cachedCategoryVolume = value;
		}
	}

	public float FinalVolume
	{
		get
		{
			// Example: player Volume 0.5, designer volume 0.8 and ducking 1 give 0.5 * 0.8 * 1 =
			// 0.4.
			return Volume * volume * DuckingVolume;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
	}

	public AudioObject[] AudioObjects
	{
		get
		{
			return audioObjects;
		}
	}

	public float DuckingVolume
	{
		get { return duckingVolume; }
		set { duckingVolume = value; }
	}
}
