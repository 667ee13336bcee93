/*
 * Contracts for a client connection: one-way object sending, requests that return a typed result
 * or nothing, and releasing a server object by its handle.
 */
using System;
namespace IXLAVO.RPC.Client
{
	public interface IObjectSender
	{
		void SendObject(object o);
	}

	public interface IClientConnection : IObjectSender
	{
		ReturnType SendSynchronousRequest<ReturnType>(IXLAVO.RPC.Protocol.NetObject netObject);
		void SendVoidSynchronousRequest(IXLAVO.RPC.Protocol.NetObject netObject);
		void ReleaseProxyObjectInstance(System.Guid serverObjectHandle);
	}
}
