/*
 * Tests MachineKeyCryptography, which encodes and decodes text under each CookieProtection mode,
 * and HttpSecureCookie, which protects a cookie's value.
 */
using System;
using System.Web;
using System.Web.Security;
using ixvono.Framework.Security;
using Xunit;

namespace ixvono.Framework.Tests
{
    public class SecurityTests
    {
        [Theory]
        [InlineData(CookieProtection.All)]
        [InlineData(CookieProtection.Encryption)]
        [InlineData(CookieProtection.Validation)]
        public void MachineKeyCryptographyProtectsAndRestoresText(CookieProtection protection)
        {
            // Each protected mode must round-trip the text and change it on the way.
            string cypher = MachineKeyCryptography.Encode("secret value", protection);

            Assert.NotEqual("secret value", cypher);
            Assert.Equal("secret value", MachineKeyCryptography.Decode(cypher, protection));

            // Dropping the last two characters must be detected and throw
            // InvalidCypherTextException rather than return wrong text, for Validation alone as
            // well.
            string changed = cypher.Substring(0, cypher.Length - 2);
            Assert.Throws<InvalidCypherTextException>(() => MachineKeyCryptography.Decode(changed, protection));
        }

        [Fact]
        public void NoProtectionPassesTextThrough()
        {
            Assert.Equal("plain", MachineKeyCryptography.Encode("plain", CookieProtection.None));
            Assert.Equal("plain", MachineKeyCryptography.Decode("plain", CookieProtection.None));
            // Empty input stays empty even under full protection.
            Assert.Equal("", MachineKeyCryptography.Encode("", CookieProtection.All));
        }

        [Fact]
        public void HttpSecureCookieProtectsACopyOfTheCookie()
        {
            var cookie = new HttpCookie("session", "user=42") { Path = "/app", HttpOnly = true, Expires = new DateTime(2030, 1, 1) };

            // Encode returns a new cookie: the original keeps its value, and path, HttpOnly and
            // expiry carry over to the copy.
            HttpCookie encoded = HttpSecureCookie.Encode(cookie);
            Assert.Equal("user=42", cookie.Value);
            Assert.NotEqual("user=42", encoded.Value);
            Assert.Equal("/app", encoded.Path);
            Assert.True(encoded.HttpOnly);

            HttpCookie decoded = HttpSecureCookie.Decode(encoded);
            Assert.Equal("user=42", decoded.Value);
            Assert.Equal(new DateTime(2030, 1, 1), decoded.Expires);
        }
    }
}
