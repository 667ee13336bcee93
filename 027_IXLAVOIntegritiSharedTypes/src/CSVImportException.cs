/*
 * Exception type for CSV import failures with the usual four constructors; the SerializationInfo
 * one rebuilds the base exception state when an instance is deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace IXLAVO.Integriti.SharedTypes
{
	[Serializable]
	public class CSVImportException : Exception
	{
		public CSVImportException()
		{
		}

		public CSVImportException(string message) : base(message)
		{
		}

		public CSVImportException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public CSVImportException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
