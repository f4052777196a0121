/*
 * Normalizes a phone number into hyphen-separated digit groups. Non-digits and leading zeros are
 * removed first. Numbers of nine or fewer digits get "971" prepended, and longer ones keep at most
 * their last 13 digits. The final length, 10 to 13, then picks the group sizes.
 */
using System.Text.RegularExpressions;

namespace Galvelin.Connect.Services.Obtatia.Extensions
{

    public static class PhoneNumberExtensions
    {
        public static string ToFormattedPhoneNumber(this string phoneNumber)
        {

            if (phoneNumber == null)
            {
                return null;
            }
            
            phoneNumber = Regex.Replace(phoneNumber, @"[\D]", string.Empty);

            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                return null;
            }

            phoneNumber = phoneNumber.TrimStart('0');

            if (phoneNumber.Length <= 9)
            {
                phoneNumber = "971" + phoneNumber;
            }
            else if (phoneNumber.Length > 13)
            {
                phoneNumber = phoneNumber.Substring(phoneNumber.Length - 13);
            }

            if (phoneNumber.Length < 10)
            {
                phoneNumber = phoneNumber.PadLeft(10, '0');
            }

            var phonePattern = @"(\d{3})(\d{1})(\d{6})";

            // For example, "050 123 4567" becomes "501234567", then "971501234567" (12 digits),
            // which the 3-2-7 pattern formats as "971-50-1234567".
            switch (phoneNumber.Length)
            {
                case 11:
                    phonePattern = @"(\d{3})(\d{2})(\d{6})";
                    break;

                case 12:
                    phonePattern = @"(\d{3})(\d{2})(\d{7})";
                    break;

                case 13:
                    phonePattern = @"(\d{3})(\d{2})(\d{8})";
                    break;
            }

            return Regex.Replace(phoneNumber, phonePattern, "$1-$2-$3");
        }
    }
}
