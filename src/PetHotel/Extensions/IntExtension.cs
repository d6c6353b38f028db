using System.Globalization;

namespace PetHotel.Extensions
{
    /// <summary>
    /// Extensions for int values.
    /// </summary>
    public static class IntExtension
    {
        /// <summary>
        /// Formats an amount of credits with thousands separators, e.g. 1234 gives "1,234".
        /// </summary>
        public static string ToCredits(this int credits)
        {
            return credits.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
