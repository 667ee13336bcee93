/*
 * Describes a new-connection request: connection kind, serial number, identifiers, version and
 * capability flags.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
	public class NewConnectionRequest : BaseMessage, IConnectionRequest
	{
		/// <summary>
		/// Ordinals run from T4000 = 0 to IntegritiSkycommandService = 14. This is a separate type
		/// from ConnectionType, with a different member list, so values do not map one-to-one.
		/// </summary>
		public enum ConnectionTypes : int
		{
			T4000,
			Inception,
			IntegritiPro,
			SkySDK,
			IntegritiController,
			SkyCommand,
			IntegritiSwToPanel,
			IntegritiSoftware,
			AlarmAggregator,
			GSMModemServer,
			TV4000,
			MobileAccess,
			IntegritiSwMobileAccess,
			HttpWebForward,
			IntegritiSkycommandService,
		} 

		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_NEW_CONNECTION_REQUEST;

		/// <summary>
		/// An unset request reports T4000, because that is the 0 value.
		/// </summary>
		public ConnectionTypes ConnectionType { get; set; }
		public string SerialNumber { get; set; }
		public Guid ID { get; set; }
		public string Version { get; set; }
		public string ConnectionDisambiguator { get; set; }
		public string Name { get; set; }
		public bool UnderstandsSkytunnelPacketExtension { get; set; }
        /// <summary>
        /// Nullable, so "not stated" stays distinct from false.
        /// </summary>
        public bool? IsCsSoftware { get; set; }
	}
}
