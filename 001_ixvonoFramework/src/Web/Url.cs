using System;
using System.Text.RegularExpressions;

namespace ixvono.Framework.Web
{
    public class Url : Uri
    {
        #region constructors
        public Url(string uriString) : base(uriString) { }
        public Url(string uriString, bool stripDefaultHost) 
            : base(Initialize(uriString, stripDefaultHost)) 
        {
        }
        #endregion

        #region Private Static Methods
        private static string Initialize(string uriString, bool stripDefaultHost)
        {
            if (stripDefaultHost && uriString.Contains("www."))
                uriString = Regex.Replace(uriString, "^([^:/?#]+://)www\\.", "$1");
            return uriString;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the SubDomain of this URL.
        /// <example>
        /// http://www.example.com/index.html?var1=yes&amp;var2=no
        /// returns "www"
        /// </example>
        /// <example>
        /// http://example.com/
        /// returns ""
        /// </example>
        /// </summary>
        public string SubDomain
        {
            get
            {
                string[] labels = this.Host.Split('.');
                if (labels.Length > 2)
                    return labels[0];
                else
                    return "";
            }
        }

        public string Path { get { return this.PathAndQuery; } }

        public string HostRoot
        {
            get
            {
                // Example: a.b.example.com gives b.example.com; a two-label host is returned
                // unchanged.
                if (! string.IsNullOrEmpty(SubDomain))
                    return this.Host.Substring(this.SubDomain.Length + 1);
                
                return this.Host;

            }
        }
        #endregion
    }
}
