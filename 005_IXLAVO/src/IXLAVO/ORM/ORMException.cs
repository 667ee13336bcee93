namespace IXLAVO.ORM
{
	using System;
	using System.Runtime.Serialization;


	/// <summary>
	///Exception class for ORMException.
	/// </summary>
	[Serializable()]
	public abstract class ORMException : Exception
	{
		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public ORMException()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance that has the supplied message.
		/// </summary>
		public ORMException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance for serialization.
		/// </summary>
		public ORMException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Initializes a new instance that has the supplied message and inner exception.
		/// </summary>
		public ORMException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
