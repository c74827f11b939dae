/*
 * Turns a dotted IPv4 address into one number, first segment highest.
 */
namespace ixvono.Framework.Web
{
    using System;

    public class IPAddress
    {
        public static long IPAddressToNumber(string ipAddress)
        {
            string[] segments = ipAddress.Split('.');
            if (segments.Length != 4)
            {
                throw new ArgumentException("Invalid IP Address: " + ipAddress);
            }

            return ((long.Parse(segments[0]) * 256L * 256L * 256L) + (int.Parse(segments[1]) * 256 * 256) + (int.Parse(segments[2]) * 256) + (int.Parse(segments[3])));
        }
    }

}
