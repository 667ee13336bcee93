using System;

namespace IXLAVO.RPC
{
	/// <summary>
	/// Top level exception class
	/// </summary>
	[Serializable]
	public abstract class RPCException : Exception
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RPCException() {}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message"></param>
		public RPCException(string message) : base(message)	{	}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strMessage"></param>
		/// <param name="innerException"></param>
		public RPCException(string strMessage, Exception innerException)
			: base(strMessage, innerException) { }

		/// <summary>
		/// Deserialisation constructor
		/// </summary>
		public RPCException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}
	}
}
