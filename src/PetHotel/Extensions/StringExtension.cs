using System;

namespace PetHotel.Extensions
{
    /// <summary>
    /// Extensions for strings.
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// True when value occurs in s, ignoring case.
        /// </summary>
        public static bool ContainsIgnoreCase(this string s, string value)
        {
            return s.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
