/*
 * Exception for CSV text that cannot be parsed, carrying where the failure happened. One group of
 * constructors takes a plain message, sets the raw data to empty and sets the position, record and
 * field indexes to -1. The other group takes the location and builds the message from a resource
 * format string using the invariant culture. All five values are stored in fields, exposed through
 * Message and the read-only properties, and written to and read back from serialization under
 * their field names.
 */
namespace LumenWorks.Framework.IO.Csv
{
    using Resources;
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    [Serializable]
    public class MalformedCsvException : Exception
    {
        /// <summary>
        /// Holds the text that Message returns; the base constructor gets string.Empty, so this
        /// override is the only source of the message.
        /// </summary>
        private string _message;
        private string _rawData;
        private int _currentFieldIndex;
        private long _currentRecordIndex;
        private int _currentPosition;

        public MalformedCsvException() : this(null, null)
        {
        }

        public MalformedCsvException(string message) : this(message, null)
        {
        }

        public MalformedCsvException(string message, Exception innerException) : base(string.Empty, innerException)
        {
            // A null message becomes empty, and -1 marks each location value as unknown.
            _message = message ?? string.Empty;
            _rawData = string.Empty;
            _currentPosition = -1;
            _currentRecordIndex = -1;
            _currentFieldIndex = -1;
        }

        public MalformedCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex) : this(rawData, currentPosition, currentRecordIndex, currentFieldIndex, null)
        {
        }

        public MalformedCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex, Exception innerException) : base(string.Empty, innerException)
        {
            _rawData = rawData ?? string.Empty;
            _currentPosition = currentPosition;
            _currentRecordIndex = currentRecordIndex;
            _currentFieldIndex = currentFieldIndex;
            // The resource format arguments are the record index, field index, position and raw
            // data, in that order.
            _message = string.Format(CultureInfo.InvariantCulture, ExceptionMessage.MalformedCsvException, _currentRecordIndex, _currentFieldIndex, _currentPosition, _rawData);
        }

        /// <summary>
        /// Reads back the keys written by GetObjectData; the key names must match on both sides.
        /// </summary>
        protected MalformedCsvException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _message = info.GetString("_message");
            _rawData = info.GetString("_rawData");
            _currentPosition = info.GetInt32("_currentPosition");
            _currentRecordIndex = info.GetInt64("_currentRecordIndex");
            _currentFieldIndex = info.GetInt32("_currentFieldIndex");
        }

        public string RawData => _rawData;

        public int CurrentPosition => _currentPosition;

        public long CurrentRecordIndex => _currentRecordIndex;

        public int CurrentFieldIndex => _currentFieldIndex;

        public override string Message => _message;

        /// <summary>
        /// Base data is written first, then the five fields under the names the serialization
        /// constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("_message", _message);
            info.AddValue("_rawData", _rawData);
            info.AddValue("_currentPosition", _currentPosition);
            info.AddValue("_currentRecordIndex", _currentRecordIndex);
            info.AddValue("_currentFieldIndex", _currentFieldIndex);
        }
    }
}
