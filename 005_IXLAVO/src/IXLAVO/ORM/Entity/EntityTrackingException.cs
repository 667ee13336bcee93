using System;
using System.Runtime.Serialization;


namespace IXLAVO.ORM.Entity
{
    /// <summary>
    /// Exception that is thrown when there is a problem in the entity state machine
    /// </summary>
    public class EntityTrackingException : ORMException
    {
        /// <summary>
        /// create with message
        /// </summary>
        public EntityTrackingException(string strMessage)
            : base(strMessage)
        {
        }

        /// <summary>
        /// create from format string
        /// </summary>
        public EntityTrackingException(string strFormat, params object[] args)
            : base(string.Format(strFormat, args))
        {
        }

        /// <summary>
        /// create from serialized exception
        /// </summary>
        public EntityTrackingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// create from inner exception
        /// </summary>
        public EntityTrackingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
