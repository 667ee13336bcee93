/*
 * Exception for an invalid identity, with default, message and serialization constructors that
 * each pass straight through to Exception.
 */
using System;

namespace IXLAVO.Integriti.DbObjects
{
    public class InvalidIdentityException : Exception
    {
        public InvalidIdentityException() : base() { }
        public InvalidIdentityException(string message) : base(message) { }
        public InvalidIdentityException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    
    }
}
