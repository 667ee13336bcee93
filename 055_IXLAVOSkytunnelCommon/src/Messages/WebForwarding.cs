/*
 * Extends the connection request for web-forwarding services, adds an Integriti-specific subtype,
 * and defines the matching response. Request IDs come from Guid.NewGuid in the base constructor,
 * but response IDs start as Guid.Empty.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
	public class SkyWebForwardingServiceConnectionRequest : NewConnectionRequest, ISkyWebForwardingServiceConnectionRequest
	{
		public SkyWebForwardingServiceConnectionRequest()
		{
			// Overwrites the inherited ID, so every request instance, including every subclass
			// instance, gets a new unique Guid.
			this.ID = Guid.NewGuid();
		}
		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_WEBFORWARDER_CONNECTION_REQUEST;

		public string ServiceProviderTypeName { get; set; }

		public string SecurityToken { get; set; }
		/// <summary>
		/// Here a string, while the crypt messages use an int for ProtocolVersion.
		/// </summary>
		public string ProtocolVersion { get; set; }

		// Filled by the web request forwarder's connection request (SkytunnelWebRequestForwarder).
		public string UserAgent { get; set; }
		public Guid IntegritiId { get; set; }
		public string HubConnectionId { get; set; }
		public Guid OwnerGuid { get; set; }
		public bool GuaranteeMessageOrder { get; set; }
		public string ClientHubConnectionIdHash { get; set; }
		public string IPEndpoint { get; set; }
	}

	public class IntegritiSkyConnectionRequest : SkyWebForwardingServiceConnectionRequest
	{
		/// <summary>
		/// The empty constructor still runs the base constructor first, so the ID is still
		/// generated. PacketType is not overridden, so this subtype reports
		/// SKY_WEBFORWARDER_CONNECTION_REQUEST.
		/// </summary>
		public IntegritiSkyConnectionRequest()
		{

		}

		public string ProductKeyString { get; set; }

		// Filled by the Skycommandship service's connection request (SkycommandshipCommunicationService.SetupManagers).
		public string DestinationAddress { get; set; }
		public Guid IntegritiSkyAccountGuid { get; set; }
		public string IntegritiSkyAccountName { get; set; }
		public string ServerName { get; set; }
		public string SkyAccountSecurityPassword { get; set; }
		public bool HasPermission { get; set; }
		public bool IsClient { get; set; }
		public string ClientType { get; set; }
		public string SkyAccountPublicKey { get; set; }
	}

	public class SkyWebForwardingServiceConnectionResponse : BaseMessage, ISkyWebForwardingServiceConnectionResponse
	{
		public SkyWebForwardingServiceConnectionResponse()
		{
		}

		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_WEBFORWARDER_CONNECTION_RESPONSE;
		/// <summary>
		/// Nothing assigns this by default, so it remains Guid.Empty unless the responder copies in
		/// the request's ID.
		/// </summary>
		public Guid ID { get; set; }
		public bool Success { get; set; }

		public string RegisteredApplicationPath { get; set; }

		public string RegisteredServiceType { get; set; }

		public string RegisteredUrlPath { get; set; }

		public string Message { get; set; }
		public string SecurityToken { get; set; }
	}
}
