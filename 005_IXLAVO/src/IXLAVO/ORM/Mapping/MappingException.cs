using System;
using System.Runtime.Serialization;

namespace IXLAVO.ORM.Mapping
{
    /// <summary>
    /// This exception should be used when building the schemaView in the mapping process
    /// </summary>
    public class MappingException : ORMException
    {
        /// <summary>
        /// ctor
        /// </summary>
        public MappingException()
            : base()
        { }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public MappingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="strMessage"></param>
        public MappingException(string strMessage)
            : base(strMessage)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public MappingException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
