using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES encryption of strings with a secret. Key and IV are the two halves of the secret's MD5
/// hash, so the same secret always gives the same result.
/// </summary>
public class DESEncryption
{
	// Throws on invalid bytes, so text decrypted with a wrong secret is rarely taken for valid.
	private static readonly Encoding strictUtf8 = new UTF8Encoding(false, true);

	/// <summary>
	/// Encrypts value and returns the result as base64.
	/// </summary>
	public string Encrypt(string value, string secret)
	{
		using (var des = CreateDES(secret))
		{
			var bytes = strictUtf8.GetBytes(value);
			return Convert.ToBase64String(des.EncryptCbc(bytes, des.IV));
		}
	}

	/// <summary>
	/// Decrypts a base64 string made by <see cref="Encrypt"/>. Returns false when it is no such
	/// string or the secret is wrong.
	/// </summary>
	public bool TryDecrypt(string encrypted, string secret, out string value)
	{
		value = null;
		try
		{
			using (var des = CreateDES(secret))
			{
				var bytes = des.DecryptCbc(Convert.FromBase64String(encrypted), des.IV);
				value = strictUtf8.GetString(bytes);
				return true;
			}
		}
		catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException)
		{
			return false;
		}
	}

	private static DES CreateDES(string secret)
	{
		var hash = MD5.HashData(strictUtf8.GetBytes(secret));
		var des = DES.Create();
		des.Key = hash.AsSpan(0, 8).ToArray();
		des.IV = hash.AsSpan(8, 8).ToArray();
		return des;
	}
}
