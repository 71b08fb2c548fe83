/*
 * Brings a phone number written any way on the site into one national format.
 */
using System.Linq;

namespace Obsalin.Shared.Helper
{
    public static class PhoneHelper
    {
        /// <summary>
        /// Keeps the digits, then puts format in place of a leading country code 62, else of a
        /// leading 0. A phone with no digit gives an empty string.
        /// </summary>
        public static string Format(string phone, string format)
        {
            string digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
            if (digits.StartsWith("62"))
            {
                return format + digits.Substring(2);
            }

            if (digits.StartsWith("0"))
            {
                return format + digits.Substring(1);
            }

            return digits;
        }
    }
}
