using System;

namespace IXLAVO.RPC
{
	/// <summary>
	/// Thrown when an operation is attempted which requires an active RPC session.
	/// </summary>
	[Serializable]
	public class NoRPCSessionException : RPCException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public NoRPCSessionException() : base(Resources.ERR_NO_SESSION) { }

		/// <summary>
		/// Constructor.
		/// </summary>		
		public NoRPCSessionException(string strMessage) : base(strMessage) { }

		/// <summary>
		/// Deserialisation constructor.
		/// </summary>
		public NoRPCSessionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }
	}
}
