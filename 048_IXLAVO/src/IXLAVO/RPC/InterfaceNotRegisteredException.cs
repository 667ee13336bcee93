using System;

namespace IXLAVO.RPC
{
	/// <summary>
	/// Exception generated when an interface is attempted to be tested that is not registered.
	/// </summary>
	[Serializable]
	public class InterfaceNotRegisteredException : RPCException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public InterfaceNotRegisteredException() { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strMessage"></param>
		public InterfaceNotRegisteredException(string strMessage) : base(strMessage) { }
		
		/// <summary>
		/// Deserialisation constructor
		/// </summary>
		public InterfaceNotRegisteredException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}
	}
}
