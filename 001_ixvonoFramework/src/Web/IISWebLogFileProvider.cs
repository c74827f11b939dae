/*
 * Parses an IIS log file one line at a time into LogEntry objects, keeping state across calls. A
 * header line naming Microsoft Internet Information marks the format as verified, and the first
 * #Fields: line fixes the position of each field. Only after both are seen is a data line split
 * with a regular expression, with each LogEntry property looked up by its field name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace ixvono.Framework.Web
{
    public class IISWebLogFileProvider : IWebLogFileProvider
    {
        #region Instance Methods

        /// <summary>
        /// Each match is the line start or one space, then either a token opened by a quote or [
        /// and closed by a quote or ], with doubled quotes allowed inside, or a run of non-space
        /// characters; match values keep that leading space.
        /// </summary>
        readonly string _regEx = "(?:^|[ ])([\"\\[](?:[^\"\\]]+|\"\")*[\"\\]]|[^ ]*)";
        /// <summary>
        /// Maps each field name from the #Fields: line to its match index; it is never cleared, so
        /// it stays fixed for every later line given to this instance.
        /// </summary>
        Dictionary<string, int> _availableFields = new Dictionary<string, int>();
        private bool _logFormatVerified = false;

        public LogEntry Parse(string logEntry)
        {
            // Header, field, blank and comment lines all return null, so only data lines yield an
            // entry.
            if (!_logFormatVerified && logEntry.Contains("Microsoft Internet Information"))
            {
                _logFormatVerified = true;
                return null;
            }

            if (_availableFields.Count == 0 && logEntry.StartsWith("#Fields:"))
            {
                ParseAvailableFields(logEntry);
                return null;
            }

            if (logEntry.Length == 0 || logEntry.StartsWith("#"))
            {
                return null;
            }

            if (_logFormatVerified && _availableFields.Count > 0)
            {
                return ParseLogEntry(logEntry);
            }

            // A data line that comes before the header or before the #Fields: line throws, naming
            // which one is missing; the header is checked first.
            if (_logFormatVerified == false)
            {
                throw new ArgumentException("Invalid format - file must be an IIS Log file.");
            }
            if (_availableFields.Count == 0)
            {
                throw new ArgumentException("Unable to identify the fields in this file.");
            }

            throw new ArgumentException("Unexpected log entry format.");
        }

        private void ParseAvailableFields(string logEntry)
        {
            // Example: "#Fields: date time c-ip" splits into four segments; skipping "#Fields:"
            // gives date→0, time→1, c-ip→2. A repeated field name makes Dictionary.Add throw.
            string[] segments = logEntry.Split(' ');
            for (int i = 1; i < segments.Length; i++)
            {
                _availableFields.Add(segments[i], i - 1);
            }
        }

        private LogEntry ParseLogEntry(string logEntry)
        {
            MatchCollection matches = Regex.Matches(logEntry, _regEx, RegexOptions.Compiled);

            LogEntry entry = new LogEntry();

            entry.Bytes = ProcessIntValue("sc-bytes", matches);
            entry.Bytes1 = ProcessIntValue("cs-bytes", matches);
            entry.Computername = ProcessStringValue("s-computername", matches);
            entry.Cookie = ProcessStringValue("cs(Cookie)", matches);
            entry.Date = ProcessDateTime("date", matches);
            entry.Host = ProcessStringValue("cs-host", matches);
            entry.IpAddress = ProcessStringValue("c-ip", matches);
            entry.Method = ProcessStringValue("cs-method", matches);
            entry.PortNumber = ProcessIntValue("s-port", matches);
            entry.Referrer = ProcessStringValue("cs(Referer)", matches);
            entry.SiteName = ProcessStringValue("s-sitename", matches);
            entry.Status = ProcessStringValue("sc-status", matches);
            entry.SubStatus = ProcessStringValue("sc-substatus", matches);
            entry.Time = ProcessDateTime("time", matches);
            entry.UriQuery = ProcessStringValue("cs-uri-query", matches);
            entry.UriStem = ProcessStringValue("cs-uri-stem", matches);
            entry.UserAgent = ProcessStringValue("cs(User-Agent)", matches);
            entry.Version = ProcessStringValue("cs-version", matches);
            entry.Win32Status = ProcessStringValue("sc-win32-status", matches);

            return entry;
        }

        private string ProcessStringValue(string key, MatchCollection matches)
        {
            // A field missing from the #Fields: line yields an empty string here, 0 from
            // ProcessIntValue and DateTime.MinValue from ProcessDateTime.
            if (_availableFields.ContainsKey(key))
            {
                string value = matches[_availableFields[key]].Value;
                // Trim drops the leading space the match carries; each '+' becomes a space, so
                // "Mozilla/5.0+(Windows)" reads "Mozilla/5.0 (Windows)". Quote marks around a
                // quoted token stay.
                value = value.Replace("+", " ");
                value = value.Trim();

                return value;
            }

            return "";
        }
        private int ProcessIntValue(string key, MatchCollection matches)
        {
            if (_availableFields.ContainsKey(key))
            {
                return Convert.ToInt32(matches[_availableFields[key]].Value);
            }

            return 0;
        }
        private DateTime ProcessDateTime(string key, MatchCollection matches)
        {
            if (_availableFields.ContainsKey(key))
            {
                return Convert.ToDateTime(matches[_availableFields[key]].Value);
            }

            return DateTime.MinValue;
        }
        #endregion
    }
}
