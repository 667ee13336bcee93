/*
 * Signals that the database cannot be reached; it is marked serializable, and its
 * SerializationInfo constructor restores the base exception state after deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace IXLAVO.Integriti.SharedTypes
{
	[Serializable]
	public class DatabaseUnavailableException : Exception
	{
		public DatabaseUnavailableException()
		{
		}

		public DatabaseUnavailableException(string message) : base(message)
		{
		}

		public DatabaseUnavailableException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public DatabaseUnavailableException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
