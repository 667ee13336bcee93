using System;
using System.Runtime.Serialization;

namespace IXLAVO.ORM.Entity
{
    /// <summary>
    /// Base class for exceptions thrown when the data object state machine reaches an unrecoverable state
    /// </summary>
    public class InvalidChangeTokenException : ORMException
    {
        /// <summary>
        /// create from message
        /// </summary>
        public InvalidChangeTokenException(string strMessage)
            : base(strMessage)
        {
        }

        /// <summary>
        /// create from message and inner exception
        /// </summary>
        public InvalidChangeTokenException(string strMessage, Exception innerException)
            : base(strMessage, innerException)
        {
        }

        /// <summary>
        /// create from serialization
        /// </summary>
        public InvalidChangeTokenException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
