// Stand-in for the Prime31 string extensions: a real MD5 hash.
using System;
using System.Security.Cryptography;
using System.Text;

namespace P31.Extensions
{
	public static class StringExtensions
	{
		/// <summary>
		/// The MD5 hash of the string's UTF-8 bytes as 32 lowercase hex digits.
		/// </summary>
		public static string ToMD5(this string value)
		{
			return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(value)));
		}
	}
}
