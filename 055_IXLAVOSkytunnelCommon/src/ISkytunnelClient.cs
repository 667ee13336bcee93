/*
 * Lets callers hand a SkytunnelPacket to any sender through one Send method.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System.Net.NetworkInformation;

namespace IXLAVO.Skytunnel.Common
{
	public interface ISkytunnelClient
	{
		void Send(SkytunnelPacket skyPacket);
	}
}
