/*
 * Exception type that adds nothing beyond the base Exception.
 */
using System;

namespace ixvono.Framework.Security
{
    public class ExpiredTrackingCodeException : Exception
    {
        public ExpiredTrackingCodeException()
        {
        }
    }
}
