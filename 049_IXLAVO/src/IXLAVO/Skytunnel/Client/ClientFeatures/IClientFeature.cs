using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Skytunnel.Common.Messages;

namespace IXLAVO.Skytunnel.Client.ClientFeatures
{
	/// <summary>
	/// A feature of a relay client connection: it sees every message and every packet the connection receives.
	/// </summary>
	public interface IClientFeature
	{
		void HandleSkyMessage(BaseMessage message);

		void HandleSkyPacket(SkytunnelPacket skyPacket);
	}
}
