/*
 * Produces protected or unprotected copies of HTTP cookies. It clones the name, domain, expiry,
 * HttpOnly, path and secure flag, then replaces only the value with its MachineKeyCryptography
 * encoded or decoded form. The caller's cookie object is left untouched. The one-argument
 * overloads apply CookieProtection.All.
 */
using System.Web;
using System.Web.Security;

namespace ixvono.Framework.Security
{
    public static class HttpSecureCookie
    {
        
        public static HttpCookie Encode(HttpCookie cookie)
        {
            return Encode(cookie, CookieProtection.All);
        }
        public static HttpCookie Encode(HttpCookie cookie, CookieProtection cookieProtection)
        {
            HttpCookie newCookie = CloneCookie(cookie);
            newCookie.Value = MachineKeyCryptography.Encode(cookie.Value,cookieProtection);
            return newCookie;
        }

        public static HttpCookie Decode(HttpCookie cookie)
        {
            return Decode(cookie, CookieProtection.All);
        }

        public static HttpCookie Decode(HttpCookie cookie, CookieProtection cookieProtection)
        {
            HttpCookie newCookie = CloneCookie(cookie);
            newCookie.Value = MachineKeyCryptography.Decode(cookie.Value, cookieProtection);
            return newCookie;
        }

        /// <summary>
        /// Any property other than these five and the name and value starts at its default in the
        /// clone.
        /// </summary>
        public static HttpCookie CloneCookie(HttpCookie cookie)
        {
            HttpCookie newCookie = new HttpCookie(cookie.Name, cookie.Value);
            newCookie.Domain = cookie.Domain;
            newCookie.Expires = cookie.Expires;
            newCookie.HttpOnly = cookie.HttpOnly;
            newCookie.Path = cookie.Path;
            newCookie.Secure = cookie.Secure;
            return newCookie;
        }
    }
}
