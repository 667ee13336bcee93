/*
 * Pairs a received tunnel envelope with its platform packet extension; the constructor sets both,
 * and callers can then only read them.
 */
using IXLAVO.Integriti.WELLEVIO;
using Platform = IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
	public sealed class WellevioPacketBinding
	{
		/// <summary>
		/// Arguments are stored without checks, so null stays null.
		/// </summary>
		public WellevioPacketBinding(SkytunnelEnvelope wellevioPacket, Platform.SkytunnelPacketExtension wellevioPacketExtension)
		{
			WellevioPacketExtension = wellevioPacketExtension;
			WellevioPacket = wellevioPacket;
		}

		public Platform.SkytunnelPacketExtension WellevioPacketExtension { get; private set; }

		public SkytunnelEnvelope WellevioPacket { get; private set; }
	}
}
