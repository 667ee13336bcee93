/*
 * Declares enums for network provider, connection option and connection type. The first two carry
 * [Description] text and a TypeConverter attribute pointing at a converter type declared
 * elsewhere. Members without explicit values take implicit ordinals from 0 in declaration order.
 * Inserting a member mid-list shifts every later number.
 */
using System.ComponentModel;

namespace IXLAVO.Skytunnel.Common
{
    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum ENetworkProviders
    {
        [Description("Unknown")]
        Unknown,
        [Description("Public Internet")]
        PublicInternet,
		[Description("Telstra AU VPN")]
		Telstra_AU_VPN,
		[Description("Optus AU VPN")]
		Optus_AU_VPN,
		[Description("Vodafone NZ VPN")]
		Vodafone_NZ_VPN,
		[Description("WELDAVEL VPN")]
		WELDAVEL_VPN
	}


    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum EStuConnectionOptions
    {
        [Description("None")]
        None,
        [Description("Ethernet")]
        Ethernet,
        /// <summary>
        /// The description text differs from the member name, so any conversion based on the
        /// description sees GPRS1, not PrimarySIM.
        /// </summary>
        [Description("GPRS1")]
        PrimarySIM,
        [Description("GPRS2")]
        BackupSIM,
    }

    public enum ConnectionType
    {
        /// <summary>
        /// Ordinals run from RedSquare = 0 to IntegritiSkycommandService = 12. Add new members only
        /// at the end to keep existing numbers stable.
        /// </summary>
        RedSquare,
        Inception,
        T4000Stu,
        SW_HW,
        MultiPath,
        SecureNetSDK,
        SkyCommand,
        T4000Pro,
        MobileAccess,
		IntegritiSWMobileAccess,
		T4000Expander,
		GenericWebForwarder,
        IntegritiSkycommandService,
	}

}
