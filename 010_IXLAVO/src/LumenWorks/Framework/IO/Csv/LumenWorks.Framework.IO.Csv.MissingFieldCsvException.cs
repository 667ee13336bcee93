/*
 * A distinct subtype of MalformedCsvException that handlers can catch on its own. It adds no
 * state, and each constructor forwards its arguments to the matching base constructor, so the
 * location, the message and serialization behave as in the base class.
 */
namespace LumenWorks.Framework.IO.Csv
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class MissingFieldCsvException : MalformedCsvException
    {
        public MissingFieldCsvException() : base()
        {
        }

        public MissingFieldCsvException(string message) : base(message)
        {
        }

        public MissingFieldCsvException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public MissingFieldCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex) : base(rawData, currentPosition, currentRecordIndex, currentFieldIndex)
        {
        }

        public MissingFieldCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex, Exception innerException) : base(rawData, currentPosition, currentRecordIndex, currentFieldIndex, innerException)
        {
        }

        /// <summary>
        /// Lets a serialized instance be rebuilt; the base constructor restores all stored fields.
        /// </summary>
        protected MissingFieldCsvException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
