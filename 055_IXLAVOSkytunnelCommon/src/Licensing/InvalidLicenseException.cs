/*
 * Reports a license or product key that could not be decoded or validated. KeyDecryptor and
 * KeyFormatter throw it with a translated message, and every constructor forwards to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    public class InvalidLicenseException : Exception
    {
        public InvalidLicenseException()
            : base()
        { }

        public InvalidLicenseException(string message)
            : base(message)
        { }

        public InvalidLicenseException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public InvalidLicenseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
