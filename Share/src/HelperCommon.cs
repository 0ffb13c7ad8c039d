/*
 * Turns a phone number with a leading zero into international form, so 0901 becomes 84901, and
 * returns any other number unchanged.
 */
using System.Security.Cryptography;

namespace Share
{
    public class HelperCommon
    {
        public static string GetPhoneNumberFull(string phoneNumber)
        {
            if (phoneNumber.StartsWith("0"))
            {
                return "84" + phoneNumber.Remove(0, 1);
            }

            return phoneNumber;
        }
    }
}
