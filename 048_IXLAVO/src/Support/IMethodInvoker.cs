/*
 * Contract that takes a host session, a service type and creation parameters and returns an
 * object.
 */
using System;
namespace Support
{
	internal interface IMethodInvoker
	{
		object Invoke(IXLAVO.RPC.Server.IHostSession session, System.Type serviceType, object[] createParams);
	}
}
