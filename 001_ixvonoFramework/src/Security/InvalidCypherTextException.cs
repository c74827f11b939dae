/*
 * Thrown by MachineKeyCryptography.Decode when protected text cannot be turned back into a string;
 * the constructors only forward to Exception.
 */
using System;

namespace ixvono.Framework.Security
{
    public class InvalidCypherTextException : Exception
    {
        public InvalidCypherTextException()
        { }

        public InvalidCypherTextException(string message) : base(message)
        { }

        public InvalidCypherTextException(string message, Exception innerException) : base(message, innerException)
        { }

    }
}
