/*
 * Checks the web helpers against small real inputs: log files written to temporary files and
 * parsed through a provider, address and URL parsing, an HTTP page fetched from a listener on the
 * local machine, value storage with and without an HTTP context, and client time zone conversion.
 * Each test calls a helper and asserts on its result, and the listener and the hand-built HTTP
 * context are torn down in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using ixvono.Framework.Web;
using Xunit;

namespace ixvono.Framework.Tests
{
    public class WebLogFileTests
    {
        /// <summary>
        /// Writes the lines to a fresh temporary file and returns its path, and the caller deletes
        /// the file afterwards.
        /// </summary>
        static string WriteLog(params string[] lines)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void IISLogGivesOneEntryPerRequestLine()
        {
            // Lines starting with # are directives, so the #Date line between the two requests is
            // skipped and only the two request lines become entries, while the #Fields line sets
            // the column order used to map each value.
            string file = WriteLog(
                "#Software: Microsoft Internet Information Services 10.0",
                "#Version: 1.0",
                "#Fields: date time s-sitename cs-method cs-uri-stem cs-uri-query s-port c-ip cs(User-Agent) sc-status sc-bytes",
                "2024-03-01 10:15:30 W3SVC1 GET /index.html - 80 127.0.0.1 Mozilla/5.0+(X11) 200 5120",
                "#Date: 2024-03-01 10:20:00",
                "2024-03-01 10:20:01 W3SVC1 POST /api/orders id=7 443 127.0.0.2 curl/8.0 500 12");

            var entries = new WebLogFile(file, new IISWebLogFileProvider()).ToList();

            Assert.Equal(2, entries.Count);
            Assert.Equal(new DateTime(2024, 3, 1), entries[0].Date);
            Assert.Equal(new TimeSpan(10, 15, 30), entries[0].Time.TimeOfDay);
            Assert.Equal("GET", entries[0].Method);
            Assert.Equal("/index.html", entries[0].UriStem);
            // The log stores spaces in the user agent as +, and the entry gives them back as
            // spaces.
            Assert.Equal("Mozilla/5.0 (X11)", entries[0].UserAgent);
            Assert.Equal(5120, entries[0].Bytes);
            // No cs-host column is listed in the fields, so Host comes back as an empty string
            // rather than null.
            Assert.Equal("", entries[0].Host);
            Assert.Equal("id=7", entries[1].UriQuery);
            Assert.Equal(443, entries[1].PortNumber);
            // The status is kept as text, so it is compared with a string and not a number.
            Assert.Equal("500", entries[1].Status);
            File.Delete(file);
        }

        [Fact]
        public void LogsThatAreNotIISOrHaveNoFieldsFail()
        {
            // The first file names a different server in its #Software line, and the second names
            // the expected server but has no #Fields line.
            string notIis = WriteLog("#Software: Apache", "2024-03-01 GET /");
            string noFields = WriteLog("#Software: Microsoft Internet Information Services 10.0", "2024-03-01 GET /");

            // The lambda covers both construction and reading, and each message names the check
            // that failed.
            Assert.Contains("IIS", Assert.Throws<ArgumentException>(() => new WebLogFile(notIis, new IISWebLogFileProvider()).ToList()).Message);
            Assert.Contains("fields", Assert.Throws<ArgumentException>(() => new WebLogFile(noFields, new IISWebLogFileProvider()).ToList()).Message);
            File.Delete(notIis);
            File.Delete(noFields);
        }
    }

    public class WebHelperTests
    {
        [Fact]
        public void IPAddressToNumberGivesTheNumberOfAnAddress()
        {
            // The four octets are weighted by powers of 256, so 1·16777216 + 2·65536 + 3·256 + 4
            // gives 16909060.
            Assert.Equal(16909060L, Web.IPAddress.IPAddressToNumber("1.2.3.4"));
            Assert.Equal(4294967295L, Web.IPAddress.IPAddressToNumber("255.255.255.255"));
            // An address with only three octets is rejected.
            Assert.Throws<ArgumentException>(() => Web.IPAddress.IPAddressToNumber("1.2.3"));
        }

        [Fact]
        public void UrlGivesItsParts()
        {
            // The first host label is the subdomain and the rest is the host root, while Path
            // keeps the query string.
            var url = new Url("http://www.shop.example.com/items/list?page=2");
            Assert.Equal("www", url.SubDomain);
            Assert.Equal("shop.example.com", url.HostRoot);
            Assert.Equal("/items/list?page=2", url.Path);

            // With the second argument true, the leading www is removed from Host, which leaves no
            // subdomain.
            var stripped = new Url("http://www.example.com/", true);
            Assert.Equal("example.com", stripped.Host);
            Assert.Equal("", stripped.SubDomain);
            Assert.Equal("example.com", stripped.HostRoot);
        }

        [Fact]
        public void GetHtmlReadsAPageServedOnThisMachine()
        {
            var listener = new HttpListener();
            // A random port from 18000 to 18999 lowers the chance of clashing with another
            // listener.
            int port = 18000 + new Random().Next(1000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Only one request is answered, and the body echoes the requested path so the
            // assertion shows which path reached the server.
            listener.BeginGetContext(result =>
            {
                var context = listener.EndGetContext(result);
                byte[] body = Encoding.UTF8.GetBytes("<html>" + context.Request.Url.AbsolutePath + "</html>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);

            try
            {
                // The address is passed without a scheme.
                Assert.Equal("<html>/page</html>", new Request().GetHtml("127.0.0.1:" + port + "/page"));
            }
            finally
            {
                // Stopping here frees the port even when the assertion fails.
                listener.Stop();
            }
        }

        [Fact]
        public void SafeLocalStorageKeepsValuesOutsideAWebRequest()
        {
            SafeLocalStorage.StoreItem("answer", 41);
            // Storing the same key twice replaces the earlier value.
            SafeLocalStorage.StoreItem("answer", 42);

            Assert.Equal(42, SafeLocalStorage.RetrieveItem<int>("answer"));
            // A key that was never stored yields null for a reference type.
            Assert.Null(SafeLocalStorage.RetrieveItem<string>("missing"));
        }

        [Fact]
        public void TimeZoneExConvertsBetweenUtcAndTheClientZone()
        {
            // Berlin is one hour ahead of UTC in winter and two in summer, so 12:00 UTC in winter
            // becomes 13:00 and a summer 12:00 becomes 10:00 UTC.
            TimeZoneEx.SetClientTimeZone("Europe/Berlin");

            Assert.Equal(new DateTime(2024, 1, 15, 13, 0, 0), TimeZoneEx.ConvertUtcToClientTime(new DateTime(2024, 1, 15, 12, 0, 0, DateTimeKind.Utc)));
            Assert.Equal(new DateTime(2024, 7, 15, 10, 0, 0), new DateTime(2024, 7, 15, 12, 0, 0).ToUtcTime());
            // A null nullable value stays null.
            Assert.Null(((DateTime?)null).ToClientTime());
        }
    }

    /// <summary>
    /// Runs in build.sh's second pass: once Mono's System.Web has made an HttpContext, this AppDomain
    /// no longer reads the test App.config.
    /// </summary>
    public class WebRequestTests
    {
        [Fact]
        public void SafeLocalStorageReplacesAValueWithinAWebRequest()
        {
            // A hand-built context makes the storage calls run as if inside a web request.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            try
            {
                SafeLocalStorage.StoreItem("answer", 41);
                SafeLocalStorage.StoreItem("answer", 42);
                Assert.Equal(42, SafeLocalStorage.RetrieveItem<int>("answer"));
            }
            finally
            {
                // Clearing the context keeps later tests from seeing a request.
                HttpContext.Current = null;
            }
        }
    }
}
