using System;

namespace IXLAVO.RPC
{
	/// <summary>
	/// Thrown when an operation specified an invalid frame header.
	/// </summary>
	[Serializable]
	public class InvalidFrameHeaderException : RPCException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public InvalidFrameHeaderException() : base(Resources.ERR_INVALID_FRAME_HEADER) { }

		/// <summary>
		/// Deserialisation constructor.
		/// </summary>
		public InvalidFrameHeaderException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }
	}
}
