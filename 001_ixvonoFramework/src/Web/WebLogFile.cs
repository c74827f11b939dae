/*
 * Streams parsed entries from a text log file one line at a time. Each line goes to the provider's
 * Parse method, and only non-null results are yielded. The file is opened again on every
 * enumeration and closed when that enumeration finishes or is disposed. Nothing is read at
 * construction.
 */
using System.IO;
using System.Collections.Generic;
using System.Collections;

namespace ixvono.Framework.Web
{
    public class WebLogFile : IEnumerable<LogEntry>
    {
        string _fileName;
        IWebLogFileProvider _provider;
        #region Constructors

        public WebLogFile(string fileName, IWebLogFileProvider provider)
        {
            _fileName = fileName;
            _provider = provider;
        }

        #endregion

        #region IEnumerable<LogEntry> Members

        public IEnumerator<LogEntry> GetEnumerator()
        {
            // A missing or unreadable file surfaces only when enumeration begins, not in the
            // constructor.
            using (StreamReader reader = new StreamReader(this.FileName))
            {
                string line;
                while (( line = reader.ReadLine()) != null)
                {
                    LogEntry entry = Provider.Parse(line);
                    // Null results are skipped, so a provider can drop lines it does not want.
                    if (entry != null)
                        yield return entry;
                }
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the full path of the WebLog file
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Gets the file parsing provider that was passed in the constructor
        /// </summary>
        public IWebLogFileProvider Provider
        {
            get { return _provider; }
        }
        #endregion
    }
}
