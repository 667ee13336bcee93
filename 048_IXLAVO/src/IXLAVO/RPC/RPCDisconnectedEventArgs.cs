/*
 * Carries whether a disconnect came from the remote side; ClientRPCConnection sets it to true
 * unless Close was called locally.
 */
using System;

namespace IXLAVO.RPC
{
	/// <summary>
	/// Disconnected event args - detailing whether the disconnect was remote
	/// </summary>
	public class RPCDisconnectedEventArgs : EventArgs
	{
		/// <summary>
		/// Accessor of whether the disconnect was from the remote client
		/// </summary>
		public	bool		RemoteDisconnect
		{
			get; private set;
		}

		public RPCDisconnectedEventArgs(bool remoteDisconnect)
		{
			RemoteDisconnect = remoteDisconnect;
		}
	}
}
