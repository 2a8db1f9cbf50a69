using System.Text.RegularExpressions;

namespace Patriot.Helpers
{
    /// <summary>
    /// Format checks for text typed into forms; each returns false for null or blank input.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// One "@" with text on both sides and a dot in the domain, e.g. "name@example.com". Spaces
        /// anywhere, including around the address, fail.
        /// </summary>
        public static bool ValidateEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }

            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// An optional leading "+" and 3 to 15 digits; spaces between the digits are allowed, so
        /// "112" and "+420 123 456 789" both pass.
        /// </summary>
        public static bool ValidatePhone(string phone)
        {
            if (string.IsNullOrWhiteSpace(phone))
            {
                return false;
            }

            return Regex.IsMatch(phone.Replace(" ", string.Empty), @"^\+?[0-9]{3,15}$");
        }

        /// <summary>
        /// The unit identifier as the add-unit page builds it: four characters, the dash the page
        /// inserts, then four more (nine in all, the entry's maximum), e.g. "1234-5678". Letters
        /// and digits are accepted.
        /// </summary>
        public static bool ValidateUuid(string uuid)
        {
            if (string.IsNullOrWhiteSpace(uuid))
            {
                return false;
            }

            return Regex.IsMatch(uuid, @"^[0-9A-Za-z]{4}-[0-9A-Za-z]{4}$");
        }
    }
}
