/*
 * Contract for parsing one web log line string into a LogEntry.
 */
#region

using System.Net.Mail;
using System.Web;
using System.Web.Configuration;
using ixvono.Framework.Collections;
using ixvono.Framework.Web;

#endregion

namespace ixvono.Framework.Web
{
    public interface IWebLogFileProvider
    {
        LogEntry Parse(string logEntry);
    }
}
