/*
 * Exception raised when a filter cannot be handled, such as a time period the current database
 * driver does not support; it adds no members beyond its base.
 */
using System;
using System.Runtime.Serialization;

namespace IXLAVO.ORM.Criteria
{
    [Serializable]
    public class InvalidFilterException : ORMException 
    {
        public InvalidFilterException(string strMessage)
            : base(strMessage) { }

        public InvalidFilterException(string message, Exception innerException) : base(message, innerException)
        { }

        #region Serialization

        public InvalidFilterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        #endregion
    }
}
