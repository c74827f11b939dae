using System;
using System.Text;
using System.Web.Security;

namespace ixvono.Framework.Security
{
    /// <summary>
    /// Protects data with the machine key through System.Web.Security.MachineKey. CookieProtection
    /// and MachineKeyProtection number their members differently, so the level is mapped by name.
    /// None leaves the data as UTF-8 text.
    /// </summary>
    internal static class CookieProtectionHelperWrapper
    {
        public static string Encode(CookieProtection cookieProtection, byte[] data, int count)
        {
            if (cookieProtection == CookieProtection.None)
            {
                return Encoding.UTF8.GetString(data, 0, count);
            }

            byte[] buffer = new byte[count];
            Array.Copy(data, buffer, count);
            return MachineKey.Encode(buffer, ToMachineKeyProtection(cookieProtection));
        }

        public static byte[] Decode(CookieProtection cookieProtection, string data)
        {
            if (cookieProtection == CookieProtection.None)
            {
                return Encoding.UTF8.GetBytes(data);
            }

            return MachineKey.Decode(data, ToMachineKeyProtection(cookieProtection));
        }

        private static MachineKeyProtection ToMachineKeyProtection(CookieProtection cookieProtection)
        {
            return (MachineKeyProtection)Enum.Parse(typeof(MachineKeyProtection), cookieProtection.ToString());
        }
    }
}
