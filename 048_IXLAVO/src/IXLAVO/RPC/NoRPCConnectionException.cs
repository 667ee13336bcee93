using System;

namespace IXLAVO.RPC
{
	/// <summary>
	/// Thrown when an operation is attempted which requires an active socket connection.
	/// </summary>
	[Serializable]
	public class NoRPCConnectionException : RPCException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public NoRPCConnectionException() : base(Resources.ERR_NO_CONNECTION) { }

		/// <summary>
		/// Constructor.
		/// </summary>		
		public NoRPCConnectionException(string message) : base(message) { }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="strMessage"></param>
		/// <param name="innerException"></param>
		public NoRPCConnectionException(string strMessage, Exception innerException)
			: base(strMessage, innerException) { }

		/// <summary>
		/// Deserialisation constructor.
		/// </summary>
		public NoRPCConnectionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }
	}
}
