/*
 * Protects and recovers strings by converting them to UTF-8 bytes and back around
 * CookieProtectionHelperWrapper, using CookieProtection.All unless another level is given; decode
 * failures surface as InvalidCypherTextException.
 */
using System;
using System.Web.Security;
using System.Text;

namespace ixvono.Framework.Security
{
    public static class MachineKeyCryptography
    {

        public static string Encode(string text)
        {
            return Encode(text, CookieProtection.All);
        }

        public static string Encode(string text, CookieProtection cookieProtection)
        {
            // Null or empty text, or a None protection level, comes back unchanged.
            if (string.IsNullOrEmpty(text) || cookieProtection == CookieProtection.None)
            {
                return text;
            }

            byte[] data = Encoding.UTF8.GetBytes(text);
            return CookieProtectionHelperWrapper.Encode(cookieProtection, data, data.Length);
        }

        public static string Decode(string text)
        {
            return Decode(text, CookieProtection.All);
        }

        public static string Decode(string text, CookieProtection cookieProtection)
        {
            byte[] data;

            // Empty text returns as is, so an empty string round-trips; unlike Encode, a None
            // level is still passed to the wrapper.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            try
            {
                data = CookieProtectionHelperWrapper.Decode(cookieProtection, text);
            }
            catch (Exception ex)
            {
                // The new exception carries the caught exception's InnerException, not the caught
                // exception itself, as its cause.
                throw new InvalidCypherTextException("Unable to decode the text", ex.InnerException);
            }

            if (data == null || data.Length == 0)
            {
                throw new InvalidCypherTextException("Unable to decode the text");
            }

            return Encoding.UTF8.GetString(data, 0, data.Length);

        }
    }
}
