/*
 * Configures a receiver that listens for SNMP traps on a UDP port and formats each trap into text
 * using a format string. The FormatString attribute names SNMPTrapMessage as its FormatType. That
 * class's display-named properties describe the trap fields the format string is tied to.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.Common.Communication
{
	public class SNMPTrapReceiverServiceSettings : CommunicationServiceSettings
	{
		public SNMPTrapReceiverServiceSettings()
		{
			// Port 162 is the standard SNMP trap port, so it is the default until changed.
			ListeningPort = 162;
		}

		[IRDescription("The UDP Port to listen for SNMP Traps")]
		[IRDisplayName("Listening Port")]
		[IRCategory(category: "Basic Configuration")]
		public int ListeningPort { get; set; }

		/// <summary>
		/// Fields wrapped in percent signs are substituted, and the remaining text is kept
		/// literally.
		/// </summary>
		[IRDescription("A format string depicting how the review data will be formatted. This can be a mixture of literal text and review fields. \r\n- Review fields are surrounded by % characters. \r\n- Review fields can include any field that is shown in the Review window on Integriti System designer")]
		[IRDisplayName("Format String")]
		[FormatString(FormatType = typeof(SNMPTrapMessage))]
        [IRCategory(category: "Basic Configuration")]
        public string FormatString { get; set; }
	}

	public class SNMPTrapMessage
	{
		public SNMPTrapMessage()
		{
		}

		[IRDisplayName("Agent address")]
		public string AgentAddress { get; set; }

		[IRDisplayName("Community")]
		public string Community { get; set; }

		[IRDisplayName("Enterprise")]
		public string Enterprise { get; set; }

		[IRDisplayName("Generic")]
		public int Generic { get; set; }

		[IRDisplayName("Specific")]
		public int Specific { get; set; }

		[IRDisplayName("TimeStamp")]
		public uint TimeStamp { get; set; }

		[IRDisplayName("PDU Type")]
		public string PDUType { get; set; }

		[IRDisplayName("Variable Count")]
		public string VariableCount { get; set; }

		[IRDisplayName("ASN Type")]
		public string ASNType { get; set; }

		[IRDisplayName("Trap OID")]
		public string TrapOid { get; set; }

		[IRDisplayName("Value OID")]
		public string ValueOid { get; set; }

		[IRDisplayName("Value")]
		public string Value { get; set; }
	}
}
