using System;
using System.Runtime.Serialization;
using IXLAVO.Util;

namespace IXLAVO.ORM.Entity
{
    /// <summary>
    /// Exception thrown when an object's primary key is attempted to be changed
    /// </summary>
    public class PrimaryKeyChangeException : ORMException
    {
        /// <summary>
        /// create default exception with default message
        /// </summary>
        public PrimaryKeyChangeException()
            : this(TS.Translate("Cannot set the primary key on an entity that is not new"))
        {
        }

        /// <summary>
        /// create from message
        /// </summary>
        public PrimaryKeyChangeException(string strMessage)
            : base(strMessage)
        {
        }

        /// <summary>
        /// create from message and inner exception
        /// </summary>
        public PrimaryKeyChangeException(string strMessage, Exception innerException)
            : base(strMessage, innerException)
        {
        }

        /// <summary>
        /// create from serialization
        /// </summary>
        public PrimaryKeyChangeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
