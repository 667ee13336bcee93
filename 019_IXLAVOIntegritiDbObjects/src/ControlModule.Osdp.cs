/*
 * Declares persisted settings for a control module in two groups: connection to a remote tunnel
 * service, and options for the OSDP reader bus. Each setting is a plain auto-property with no
 * logic. The IRCategory, IRDisplayName and IRDescription attributes give the text for the property
 * editor. Column and ManyToOne tell the mapping layer how each setting is stored.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region Properties

        #region SkyTunnel

        /// <summary>
        /// Each Boolean here is stored in its own column and starts as false on a new object,
        /// because an auto-property begins at the type's default.
        /// </summary>
        [IRCategory("SkyTunnel")]
        [IRDisplayName("Disable SkyTunnel")]
        [IRDescription("When set this controller will never connect to SkyTunnel")]
        [Column]
        public Boolean DisableSkyTunnel
        {
            get;
            set;
        }


        [IRCategory("SkyTunnel")]
        [IRDisplayName("Disable Web via SkyTunnel")]
        [IRDescription("")]
        [Column]
        public Boolean DisableWebViaSky
        {
            get;
            set;
        }


        [IRCategory("SkyTunnel")]
        [IRDisplayName("Disable WELLEVIO via SkyTunnel")]
        [IRDescription("")]
        [Column]
        public Boolean DisableWELLEVIOViaSky
        {
            get;
            set;
        }


        /// <summary>
        /// Unlike the flags around it, this is a reference to another Input record. It is stored as
        /// a many-to-one link through the SkyTunnelOnlineInput column and stays null until an input
        /// is assigned.
        /// </summary>
        [IRCategory( "SkyTunnel" )]
        [IRDisplayName( "SkyTunnel Online Input" )]
        [IRDescription( "Select an Input to be used to indicate the status of the connection to the SkyTunnel server. . \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled." )]
        [ManyToOne( ColumnName = "SkyTunnelOnlineInput" )]
        public Input SkyTunnelOnlineInput
        {
            get;
            set;
        }

        #endregion

        #region OSDP

        /// <summary>
        /// The reader options below are Boolean columns, so each one is off unless it is set
        /// explicitly.
        /// </summary>
        [IRCategory("OSDP Options")]
        [IRDisplayName("SIFER Local Feedback")]
        [IRDescription("Set to have SIFER readers respond immediately when a card is read")]
        [Column]
        public Boolean OSDP_LocalFeedback
        {
            get;
            set;
        }

        [IRCategory("OSDP Options")]
        [IRDisplayName("SIFER Proximity Feedback")]
        [IRDescription("If selected, SIFER readers will click and flash when card is detected, until it is close enough to read.")]
        [Column]
        public Boolean OSDP_ProximityFeedback
        {
            get;
            set;
        }

        [IRCategory("OSDP Options")]
        [IRDisplayName("OSDP Disable Auto-Addressing")]
        [IRDescription("Disable auto-addressing altogether.  Necessary for sharing the bus with some other OSDP devices.")]
        [Column]
        public Boolean OSDP_DisableAutoAddressing
        {
            get;
            set;
        }

        /// <summary>
        /// Holds an OSDPCryptMode enum value. The description ties the key below to a mode that
        /// uses it, but nothing in this property checks that link.
        /// </summary>
        [IRCategory("OSDP Options")]
        [IRDisplayName("OSDP Crypt Mode")]
        [IRDescription("Sets the mode of encryption on the OSDP bus for this module.\n" +
            "    [None] - Communications are sent without any encryption\n" +
            "    [Default] - Communications are encrypted as per the OSDP standard\n" +
            "    [Custom] - Communications are encrypted using an DorteVio key (custom keys are permitted within the OSDP standard for extra security), and will therefore only work with DorteVio equipment\n\n" +
            "Note DorteVio equipment is compatible with any setting.")]
        [Column]
        public OSDPCryptMode OSDP_CryptMode
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as a plain string. The description asks for 32 hexadecimal characters, which is 16
        /// bytes, but the setter stores whatever text it is given, including null.
        /// </summary>
        [IRCategory("OSDP Options")]
        [IRDisplayName("OSDP User Programmed Key")]
        [IRDescription("Encryption Key used when the 'Crypt Mode' is set to 'User Programmed Key'\n" +
            "32 Hexadecimal Characters")]
        [Column]
        public String OsdpEncryptionKey
        {
            get;
            set;
        }

        /// <summary>
        /// RequiredFirmwareVersion marks this option with firmware version 23.0. Unlike the options
        /// above, it has no IRDisplayName.
        /// </summary>
        [IRCategory("OSDP Options")]
        [IRDescription("Set to disable reader flash feedback when the capsense proximity is detected.")]
        [RequiredFirmwareVersion("23.0")]
        [Column]
        public Boolean OSDP_DisableTouchFeedback
        {
            get;
            set;
        }

        /// <summary>
        /// Carries the same 23.0 firmware marker as the touch feedback flag, and likewise has no
        /// display name attribute.
        /// </summary>
        [IRCategory("OSDP Options")]
        [IRDescription("Set to enable automatically repeating a credential badge if held at a reader.")]
        [RequiredFirmwareVersion("23.0")]
        [Column]
        public Boolean OSDP_AutoCardRepeat
        {
            get;
            set;
        }

        #endregion
        #endregion
    }
}
