using System;
using System.Diagnostics.CodeAnalysis;

namespace IXLAVO.Integriti.WELLEVIO
{
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public sealed class PacketValidator
	{
		#region --> PUBLIC CONSTANTS
		/// <summary>
		/// Default WELLEVIO TCP Port
		/// </summary>
		public const  int ListenPort = 4711;

		/// <summary>
		/// This value is declared here but not read by any of these checks.
		/// </summary>
		public const  int MaxSessions = 126;

		/// <summary>
		/// The time in msecs a User Element client waits for a reply to a crypt packet.
		/// </summary>
		public const  int ConnectTimeoutMs = 30000;

		/// <summary>
		/// The maximum time to wait between sent messages on an WELLEVIO Link to a communication peripheral.
		/// </summary>
		public const  int IdleTimeoutMs = 90000;

		/// <summary>
		/// The maximum amount of time in milliseconds from sending a message to a peripheral before one of its subordinate peripherals must respond.
		/// </summary>
		public const  int ReadTimeoutMs = 40000;

		/// <summary>
		/// This is the delay between reconnect attempts. MaxRetries limits how many there are.
		/// </summary>
		public const  int RetryDelayMs = 5000;

		public const  int MaxRetries = 200;

		public const  int WriteTimeoutMs = 10000;

		/// <summary>
		/// This is the size in bytes of the fixed header that precedes each packet.
		/// </summary>
		public const  int HeaderSize = 4;

		public const  int PollIntervalMs = 30000;

		public const  int SessionTimeoutMs = 240000;

		/// <summary>
		/// The number of times a packet can fail to send due to socket write exceptions
		/// before the client disconnects the link.
		/// </summary>
		public const  int MaxAttempts = 5;

		/// <summary>
		/// Links default to no encryption. IsCryptTypeValid accepts this value only while
		/// allowCryptNone is true.
		/// </summary>
		public const  IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CRYPT_TYPES_T DefaultCryptType = IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CRYPT_TYPES_T.WELLEVIO_CRYPT_NONE_T;
		#endregion

		#region Methods
		/// <summary>
		/// Clearing this flag makes IsCryptTypeValid reject WELLEVIO_CRYPT_NONE_T, including the
		/// default crypt type above.
		/// </summary>
		private static bool allowCryptNone = true;

		/// <summary>
		/// Standard defined as being Master/ManMachineInterface/DatabaseEngine etc.
		/// </summary>
		public static bool IsModifierTypeValid(IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T c)
		{
			// Only the listed module type values are accepted. Any other value, including an
			// undefined cast, returns false.
			switch (c)
			{
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_CM:
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_LT:
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_PM:
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_GT:
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_ZE:
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_TR:
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_FR:
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_RE:
				case IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T.MOD_VM:
						return true;
			}
			return false;
		}


		/// <summary>
		/// Checks if the crypt type is accepted, which is a defined value that is also allowed when it means no encryption.
		/// </summary>
		/// <param name="c">Crypt type to check.</param>
		/// <returns>If the Crypt Type is accepted.</returns>
		public static bool IsCryptTypeValid(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CRYPT_TYPES_T c)
		{
			// Enum.IsDefined rejects integers cast to the enum that have no named member, so
			// arbitrary wire values fail here.
			return (Enum.IsDefined(typeof(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CRYPT_TYPES_T), c) &&
					(allowCryptNone || c != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CRYPT_TYPES_T.WELLEVIO_CRYPT_NONE_T));
		}


		/// <summary>
		/// Indicates if a packet type is a client only.
		/// </summary>
		/// <param name="c">The packet type.</param>
		/// <returns><c>true</c> if the packet type is client only, <c>false</c> otherwise.</returns>
		public static bool IsTcpPacketTypeSupported(IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T c)
		{
			// Only the two client data packet types pass. Every other TCP packet type is reported
			// as unsupported.
			return (c == IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.IR_PKT_CLIENT_DATA_REJECT_T ||
					c == IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.IR_PKT_CLIENT_DATA_REQ_T);
		}

		#endregion
	}
}
