using System;
using System.Text.Json;

/// <summary>
/// Turns objects into strings and back, e.g. to store them in PlayerPrefs. The string holds the
/// object's type name on its first line and the object as JSON after it, so it can be read back
/// without knowing the type.
/// </summary>
public static class CustomSerializer
{
	private static readonly JsonSerializerOptions options = new JsonSerializerOptions
	{
		// Public fields are serialized as Unity does; computed read-only properties such as
		// Vector3.normalized are left out.
		IncludeFields = true,
		IgnoreReadOnlyProperties = true,
	};

	/// <summary>
	/// Serializes the object; null gives an empty string.
	/// </summary>
	public static string SerializeToString(object o)
	{
		if (o == null)
		{
			return string.Empty;
		}

		var type = o.GetType();
		return type.FullName + ", " + type.Assembly.GetName().Name + "\n" + JsonSerializer.Serialize(o, type, options);
	}

	/// <summary>
	/// Reads back an object written by <see cref="SerializeToString"/>; an empty string gives null.
	/// </summary>
	public static object DeserializeFromString(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			return null;
		}

		int lineEnd = s.IndexOf('\n');
		if (lineEnd < 0)
		{
			throw new FormatException("The string holds no type name.");
		}

		var type = Type.GetType(s.Substring(0, lineEnd), true);
		return JsonSerializer.Deserialize(s.Substring(lineEnd + 1), type, options);
	}

	public static T DeserializeFromString<T>(string s)
	{
		return (T)DeserializeFromString(s);
	}
}
