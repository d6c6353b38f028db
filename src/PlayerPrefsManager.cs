/*
 * Static front end over Unity PlayerPrefs that adds change notifications and optional per-call
 * encryption. Without a secret, values are stored natively under the given key. With a secret,
 * each value is turned into text, DES-encrypted and stored under the key's MD5 form, so one name
 * can hold an encrypted entry and a plain entry side by side. Every setter ends in
 * NotifyKeyHasChanged, which posts a pooled PlayerPrefsEvent and raises OnChanged; setters do not
 * save, so Save must be called to flush. Readers return a default when the key is missing or when
 * decryption or parsing fails.
 */
using System;
using P31.Extensions;
using UnityEngine;

/// <summary>
/// PlayerPrefsManager is wrapper with automatically key save.
/// Allow the use of non-primitive values by saving objects serialized into a string.
/// Event system that allow you to register to any changes.
/// Optional DES encryption for making it harder to trick.
/// </summary>
public static class PlayerPrefsManager
{
  /// <summary>
  /// One instance is shared by all encrypted reads and writes, and the secret comes with each call.
  /// </summary>
  private static DESEncryption desEncryption = new DESEncryption();

  public static event Action<string> OnChanged;

  public static event Action<string> OnDeleteKey;

  public static event Action OnDeleteAll;

  /// <summary>
  /// The wipe is saved straight away, so the deletion is flushed before OnDeleteAll listeners run.
  /// </summary>
  public static void DeleteAll()
  {
    PlayerPrefs.DeleteAll();
    PlayerPrefs.Save();
    
    if (OnDeleteAll != null)
    {
      OnDeleteAll();
    }
  }

  public static void Save()
  {
    PlayerPrefs.Save();
  }

  /// <summary>
  /// Removes both the plain entry and the hashed entry, so a value written with or without a secret
  /// is gone either way. Raises OnDeleteKey and OnChanged but, unlike the setters, posts no
  /// PlayerPrefsEvent.
  /// </summary>
  public static void DeleteKey(string key)
  {
    PlayerPrefs.DeleteKey(key);
    PlayerPrefs.DeleteKey(key.ToMD5());

    if (OnDeleteKey != null)
    {
      OnDeleteKey(key);
    }
    if (OnChanged != null)
    {
      OnChanged(key);
    }
  }

  /// <summary>
  /// With isEncrypted set, the key is hashed first to match where the encrypted setters write, so
  /// callers always pass the plain name.
  /// </summary>
  public static bool HasKey(string key, bool isEncrypted = false)
  {
    if (!isEncrypted)
    {
      return PlayerPrefs.HasKey(key);
    }
    else
    {
      return PlayerPrefs.HasKey(key.ToMD5());
    }
  }

  public static void NotifyKeyHasChanged(string key)
  {
    Singleton<EventSystem>.Instance.SendEvent(
      ObjectPoolManager.CreateObject<PlayerPrefsEvent>(e =>
      {
        e.Key = key;
      }));
    if (OnChanged != null)
    {
      OnChanged(key);
    }
  }

  /// <summary>
  /// With a secret, the ToString text of the value is encrypted, so an int is stored as a string
  /// under the hashed key.
  /// </summary>
  public static void SetInt(string key, int value, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      PlayerPrefs.SetInt(key, value);
    }
    else
    {
      string encryptedValue = desEncryption.Encrypt(value.ToString(), encryptionSecret);
      PlayerPrefs.SetString(key.ToMD5(), encryptedValue);
    }
    NotifyKeyHasChanged(key);
  }

  public static void SetFloat(string key, float value, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      PlayerPrefs.SetFloat(key, value);
    }
    else
    {
      string encryptedValue = desEncryption.Encrypt(value.ToString(), encryptionSecret);
      PlayerPrefs.SetString(key.ToMD5(), encryptedValue);
    }
    NotifyKeyHasChanged(key);
  }

  public static void SetString(string key, string value, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      PlayerPrefs.SetString(key, value);
    }
    else
    {
      string encryptedValue = desEncryption.Encrypt(value, encryptionSecret);
      PlayerPrefs.SetString(key.ToMD5(), encryptedValue);
    }
    NotifyKeyHasChanged(key);
  }

  /// <summary>
  /// Plain bools are stored as 1 or 0; encrypted bools are stored as the text of bool.ToString,
  /// which GetBool parses back.
  /// </summary>
  public static void SetBool(string key, bool value, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
    else
    {
      string encryptedValue = desEncryption.Encrypt(value.ToString(), encryptionSecret);
      PlayerPrefs.SetString(key.ToMD5(), encryptedValue);
    }
    NotifyKeyHasChanged(key);
  }

  /// <summary>
  /// Example: with a secret, GetInt("score", 5, s) hashes "score" and returns 5 if that entry is
  /// missing, fails to decrypt or holds text that is not an int.
  /// </summary>
  public static int GetInt(string key, int defaultValue, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      return PlayerPrefs.GetInt(key, defaultValue);
    }
    else
    {
      string encryptedKey = key.ToMD5();
      // The key is already hashed here, so HasKey is called without isEncrypted to avoid hashing
      // it twice.
      if (HasKey(encryptedKey))
      {
        string encryptedValue = PlayerPrefs.GetString(encryptedKey);
        string decryptedValue = string.Empty;
        if (desEncryption.TryDecrypt(encryptedValue, encryptionSecret, out decryptedValue))
        {
          int value = defaultValue;
          if (int.TryParse(decryptedValue, out value))
          {
            return value;
          }
        }
      }
    }
    return defaultValue;
  }

  public static bool GetBool(string key, bool defaultValue, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      // Only a stored 1 reads as true; any other stored int reads as false.
      return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }
    else
    {
      string encryptedKey = key.ToMD5();
      if (HasKey(encryptedKey))
      {
        string encryptedValue = PlayerPrefs.GetString(encryptedKey);
        string decryptedValue = string.Empty;
        if (desEncryption.TryDecrypt(encryptedValue, encryptionSecret, out decryptedValue))
        {
          bool value = defaultValue;
          if (bool.TryParse(decryptedValue, out value))
          {
            return value;
          }
        }
      }
    }
    return defaultValue;
  }

  public static float GetFloat(string key, float defaultValue, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      return PlayerPrefs.GetFloat(key, defaultValue);
    }
    else
    {
      string encryptedKey = key.ToMD5();
      if (HasKey(encryptedKey))
      {
        string encryptedValue = PlayerPrefs.GetString(encryptedKey);
        string decryptedValue = string.Empty;
        if (desEncryption.TryDecrypt(encryptedValue, encryptionSecret, out decryptedValue))
        {
          float value = defaultValue;
          if (float.TryParse(decryptedValue, out value))
          {
            return value;
          }
        }
      }
    }
    return defaultValue;
  }

  public static string GetString(string key, string defaultValue, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      return PlayerPrefs.GetString(key, defaultValue);
    }
    else
    {
      string encryptedKey = key.ToMD5();
      if (HasKey(encryptedKey))
      {
        string encryptedValue = PlayerPrefs.GetString(encryptedKey);
        string decryptedValue = string.Empty;
        if (desEncryption.TryDecrypt(encryptedValue, encryptionSecret, out decryptedValue))
        {
          return decryptedValue;
        }
      }
    }
    return defaultValue;
  }

  /// <summary>
  /// Unlike the overloads that take a default, these skip the existence check and fall back to 0,
  /// 0.0f, null or false when decryption or parsing fails.
  /// </summary>
  public static int GetInt(string key, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      return PlayerPrefs.GetInt(key);
    }
    else
    {
      string encryptedValue = PlayerPrefs.GetString(key.ToMD5());
      string decryptedValue = string.Empty;
      if (desEncryption.TryDecrypt(encryptedValue, encryptionSecret, out decryptedValue))
      {
        int value = 0;
        if (int.TryParse(decryptedValue, out value))
        {
          return value;
        }
      }
    }
    return 0;
  }

  public static float GetFloat(string key, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      return PlayerPrefs.GetFloat(key);
    }
    else
    {
      string encryptedValue = PlayerPrefs.GetString(key.ToMD5());
      string decryptedValue = string.Empty;
      if (desEncryption.TryDecrypt(encryptedValue, encryptionSecret, out decryptedValue))
      {
        float value = 0.0f;
        if (float.TryParse(decryptedValue, out value))
        {
          return value;
        }
      }
    }
    return 0.0f;
  }

  public static string GetString(string key, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      return PlayerPrefs.GetString(key);
    }
    else
    {
      string encryptedValue = PlayerPrefs.GetString(key.ToMD5());
      string decryptedValue = string.Empty;
      if (desEncryption.TryDecrypt(encryptedValue, encryptionSecret, out decryptedValue))
      {
        return decryptedValue;
      }
    }
    // The null result comes only from the encrypted path; the plain path returns whatever
    // PlayerPrefs.GetString gives.
    return null;
  }

  public static bool GetBool(string key, string encryptionSecret = null)
  {
    if (string.IsNullOrEmpty(encryptionSecret))
    {
      return PlayerPrefs.GetInt(key) == 1;
    }
    else
    {
      string encryptedValue = PlayerPrefs.GetString(key.ToMD5());
      string decryptedValue = string.Empty;
      if (desEncryption.TryDecrypt(encryptedValue, encryptionSecret, out decryptedValue))
      {
        bool value = false;
        if (bool.TryParse(decryptedValue, out value))
        {
          return value;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// A missing key is not only defaulted but written: the default is serialized, stored and
  /// announced through NotifyKeyHasChanged, then returned.
  /// </summary>
  public static T GetObject<T>(string key, T defaultValue, string encryptionSecret = null)
  {
    if (!HasKey(key, !string.IsNullOrEmpty(encryptionSecret)))
    {
      SetObject(key, defaultValue, encryptionSecret);
    }
    else
    {
      T ret = GetObject<T>(key, encryptionSecret);
      // A stored value that deserializes to null is replaced by the default; for value types this
      // check never matches.
      return ret == null ? defaultValue : ret;
    }

    return defaultValue;
  }


  public static T GetObject<T>(string key, string encryptionSecret = null)
  {
    // Empty or missing text yields default(T) without calling the deserializer.
    string serializedString = GetString(key, encryptionSecret);
    if (!string.IsNullOrEmpty(serializedString))
    {
      return CustomSerializer.DeserializeFromString<T>(serializedString);
    }
    return default(T);
  }

  /// <summary>
  /// Goes through SetString, so an object gets the same encryption, hashed key and change
  /// notification as a string.
  /// </summary>
  public static void SetObject(string key, object value, string encryptionSecret = null)
  {
    SetString(key, CustomSerializer.SerializeToString(value), encryptionSecret);
  }
}
