/*
 * Holds the fields of one IIS log line as plain settable properties. IISWebLogFileProvider fills
 * it by looking up each property's field name from the #Fields: line; a field the file does not
 * list leaves an empty string, 0 or DateTime.MinValue.
 */
using System;

namespace ixvono.Framework.Web
{

    public class LogEntry
    {
        private DateTime _date;
        /// <summary>
        /// Date and Time are parsed separately from the date and time fields, each with
        /// Convert.ToDateTime, so neither alone holds the full moment.
        /// </summary>
        private DateTime _time;
        /// <summary>
        /// SiteName, Computername and Host come from s-sitename, s-computername and cs-host.
        /// </summary>
        private string _siteName;
        private string _computername;
        /// <summary>
        /// IpAddress comes from c-ip, Method from cs-method, UriStem and UriQuery from cs-uri-stem
        /// and cs-uri-query, Version from cs-version, and PortNumber from s-port.
        /// </summary>
        private string _ipAddress;
        private string _method;
        private string _uriStem;
        private string _uriQuery;
        private int _portNumber;
        private string _version;
        private string _userAgent;
        /// <summary>
        /// Cookie, Referrer and UserAgent come from cs(Cookie), cs(Referer) and cs(User-Agent),
        /// with each '+' replaced by a space.
        /// </summary>
        private string _cookie;
        private string _referrer;
        private string _host;
        /// <summary>
        /// Status, SubStatus and Win32Status are kept as trimmed strings from sc-status,
        /// sc-substatus and sc-win32-status, not as numbers.
        /// </summary>
        private string _status;
        private string _subStatus;
        private string _win32Status;
        /// <summary>
        /// Bytes comes from sc-bytes and Bytes1 from cs-bytes, each parsed with Convert.ToInt32.
        /// </summary>
        private int _bytes;
        private int _bytes1;
        private TimeSpan _timeTaken;

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }
        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }
        public string SiteName
        {
            get { return _siteName; }
            set { _siteName = value; }
        }
        public string Computername
        {
            get { return _computername; }
            set { _computername = value; }
        }
        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }
        public string Method
        {
            get { return _method; }
            set { _method = value; }
        }
        public string UriStem
        {
            get { return _uriStem; }
            set { _uriStem = value; }
        }
        public string UriQuery
        {
            get { return _uriQuery; }
            set { _uriQuery = value; }
        }
        public int PortNumber
        {
            get { return _portNumber; }
            set { _portNumber = value; }
        }
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        public string UserAgent
        {
            get { return _userAgent; }
            set { _userAgent = value; }
        }
        public string Cookie
        {
            get { return _cookie; }
            set { _cookie = value; }
        }
        public string Referrer
        {
            get { return _referrer; }
            set { _referrer = value; }
        }
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string SubStatus
        {
            get { return _subStatus; }
            set { _subStatus = value; }
        }
        public string Win32Status
        {
            get { return _win32Status; }
            set { _win32Status = value; }
        }
        public int Bytes
        {
            get { return _bytes; }
            set { _bytes = value; }
        }
        public int Bytes1
        {
            get { return _bytes1; }
            set { _bytes1 = value; }
        }
        public TimeSpan TimeTaken
        {
            get { return _timeTaken; }
            set { _timeTaken = value; }
        }
    }
}
