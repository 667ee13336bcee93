using System;
using System.Runtime.Serialization;

namespace LumenWorks.Framework.IO.Csv
{
	#region MissingFieldCsvException

	/// <summary>
	/// Represents the exception that is thrown when a field is missing in a CSV file while trying to access that field
	/// </summary>
	[Serializable]
	public class MissingFieldCsvException : MalformedCsvException
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class
		/// </summary>
		public MissingFieldCsvException() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public MissingFieldCsvException(string message) : base(message) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class with a specified error message
		/// and a reference to the inner exception that is the cause of this
		/// exception.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception that is the cause of this exception.</param>
		public MissingFieldCsvException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class with the raw data and the parser position.
		/// </summary>
		/// <param name="rawData">The raw data</param>
		/// <param name="currentPosition">The position of the parser in the raw data</param>
		/// <param name="currentRecordIndex">The index of the current record</param>
		/// <param name="currentFieldIndex">The index of the current field</param>
		public MissingFieldCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex) : base(rawData, currentPosition, currentRecordIndex, currentFieldIndex) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class with the raw data, the parser position
		/// and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="rawData">The raw data. </param>
		/// <param name="currentPosition">The position of the parser in the raw data</param>
		/// <param name="currentRecordIndex">The index of the current record</param>
		/// <param name="currentFieldIndex">The index of the current field</param>
		/// <param name="innerException">A null reference (Nothing in Visual Basic) if no inner exception is specified. </param>
		public MissingFieldCsvException(string rawData, int currentPosition, long currentRecordIndex, int currentFieldIndex, Exception innerException) : base(rawData, currentPosition, currentRecordIndex, currentFieldIndex, innerException) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingFieldCsvException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">An object that contains contextual information about the source or destination.</param>
		protected MissingFieldCsvException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#endregion
	}
	#endregion
}
