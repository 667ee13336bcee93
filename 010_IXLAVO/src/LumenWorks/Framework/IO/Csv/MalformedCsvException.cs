using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace LumenWorks.Framework.IO.Csv
{
	#region MalformedCsvException

	/// <summary>
	/// Represents the exception that is thrown when a CSV file is malformed.
	/// </summary>
	[Serializable]
	public class MalformedCsvException : Exception
	{
		#region Fields

		/// <summary>
		/// Position and index fields hold -1 when the exception was not built from parser state, so
		/// -1 means "unknown".
		/// </summary>
		private string _message;
		private string _rawData;
		private int _currentFieldIndex;
		private long _currentRecordIndex;
		private int _currentPosition;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MalformedCsvException"/> class.
		/// </summary>
		public MalformedCsvException() : this((string)null, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="MalformedCsvException"/> class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public MalformedCsvException(string message) : this(message, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="MalformedCsvException"/> class with a specified error message
		/// and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception that is the cause of this exception.</param>
		public MalformedCsvException(string message, Exception innerException) : base(string.Empty, innerException)
		{
			// A null message becomes empty, so Message never returns null.
			_message = message ?? string.Empty;

			_rawData = string.Empty;
			_currentPosition = -1;
			_currentRecordIndex = -1;
			_currentFieldIndex = -1;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MalformedCsvException"/> class with the raw data and the parser position.
		/// </summary>
		/// <param name="rawData">The raw data</param>
		/// <param name="currentPosition">The position of the parser in the raw data</param>
		/// <param name="currentRecordIndex">The index of the current record</param>
		/// <param name="currentFieldIndex">The index of the current field</param>
		public MalformedCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex)
			: this(rawData, currentPosition, currentRecordIndex, currentFieldIndex, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="MalformedCsvException"/> class with the raw data, the parser position
		/// and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="rawData">The raw data</param>
		/// <param name="currentPosition">The position of the parser in the raw data</param>
		/// <param name="currentRecordIndex">The index of the current record</param>
		/// <param name="currentFieldIndex">The index of the current field</param>
		/// <param name="innerException">The inner exception that is the cause of this exception.</param>
		public MalformedCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex, Exception innerException)
			: base(string.Empty, innerException)
		{
			_rawData = rawData ?? string.Empty;
			_currentPosition = currentPosition;
			_currentRecordIndex = currentRecordIndex;
			_currentFieldIndex = currentFieldIndex;

			// Message is formatted once here with the invariant culture, so the numbers do not
			// follow the user's locale. The base receives an empty string because Message is
			// overridden.
			_message = string.Format(CultureInfo.InvariantCulture, Resources.ExceptionMessage.MalformedCsvException,
				_currentRecordIndex, _currentFieldIndex, _currentPosition, _rawData);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MalformedCsvException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">An object that contains contextual information about the source or destination.</param>
		protected MalformedCsvException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// These keys and their types (Int32, Int64) must match those written in GetObjectData,
			// or deserialization throws.
			_message = info.GetString(Annotations.Strings.Lookup(411));
			_rawData = info.GetString(Annotations.Strings.Lookup(430));
			_currentPosition = info.GetInt32(Annotations.Strings.Lookup(445));
			_currentRecordIndex = info.GetInt64(Annotations.Strings.Lookup(476));
			_currentFieldIndex = info.GetInt32(Annotations.Strings.Lookup(513));
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the raw data when the error occurred.
		/// </summary>
		public string RawData
		{
			get { return _rawData; }
		}

		/// <summary>
		/// Gets the current position in the raw data.
		/// </summary>
		public int CurrentPosition
		{
			get { return _currentPosition; }
		}

		/// <summary>
		/// Gets the current record index.
		/// </summary>
		public long CurrentRecordIndex
		{
			get { return _currentRecordIndex; }
		}

		/// <summary>
		/// Gets the current field index.
		/// </summary>
		public int CurrentFieldIndex
		{
			get { return _currentFieldIndex; }
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		public override string Message
		{
			// Returns the stored text rather than the base message, which was always given an
			// empty string.
			get { return _message; }
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Sets the <see cref="SerializationInfo"/> with information about the exception.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">An object that contains contextual information about the source or destination.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base goes first so the standard exception state is stored next to the extra
			// fields below.
			base.GetObjectData(info, context);

			info.AddValue(Annotations.Strings.Lookup(411), _message);
			info.AddValue(Annotations.Strings.Lookup(430), _rawData);
			info.AddValue(Annotations.Strings.Lookup(445), _currentPosition);
			info.AddValue(Annotations.Strings.Lookup(476), _currentRecordIndex);
			info.AddValue(Annotations.Strings.Lookup(513), _currentFieldIndex);
		}

		#endregion
	}

	#endregion
}
