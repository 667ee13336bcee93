/*
 * Holds the dialler settings of a comms task as mapped columns, grouped by reporting format into
 * IRFast, Contact ID and SIA categories. Each property carries a display name and description for
 * editing, and the SIA RTC, ASCII, Peripheral Identifier and Decimal Address options also declare
 * firmware version 23.0.
 */
using System;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class DiallerCTProgramming : IXLAVO.Integriti.DbObjects.CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The five IRFast options are independent flags with no validation between them, so any
        /// combination can be stored.
        /// </summary>
        [IRCategory("IRFast")]
        [IRDisplayName("Send Time")]
        [Column]
        [IRDescription("Send a text string of the Time/Date the event was recorded into review.")]
        public bool IRFastTime { get; set; }
        
        [IRDescription("The C3K Compatible Map is implemented for reporting Input events to Receivers and/or Automation Software that have not yet been updated for Integriti IRFast mapping.")]
        [IRCategory("IRFast")]
        [Column]
        [IRDisplayName("C3K Compatible")]
        public bool IRFastC3Kmap { get; set; }
        
        [IRCategory("IRFast")]
        [IRDescription("Forces all communications to 300 Baud instead of the default 1200 Baud. This need only be set if there are communication difficulties at 1200 Baud")]
        [Column]
        [IRDisplayName("300 BAUD")]
        public bool IRFast300baud { get; set; }
        
        [Column]
        [IRCategory("IRFast")]
        [IRDisplayName("XMIT Info")]
        [IRDescription("Send miscellaneous panel information before hanging up, including panel serial number, software version and security option settings.")]
        public bool IRFastxmit_info { get; set; }
        
        [IRCategory("IRFast")]
        [IRDescription("Causes the Receiver to Update the panel time and date from its system clock prior to hanging up.")]
        [Column]
        [IRDisplayName("Save Time")]
        public bool IRFastsave_time { get; set; }

        /// <summary>
        /// The type is the enumeration nested in CommsTask, so the values allowed here are set by
        /// that enumeration.
        /// </summary>
        [IRDisplayName("Map")]
        [IRCategory("Contact ID")]
        [IRDescription("Select Contact ID Mapping for this Comms Task. \r\nDetermines which zones are uniquely reported.")]
        [Column]
        public IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType CidMap { get; set; }
        
        /// <summary>
        /// Stored as a raw byte, so the setter accepts any value from 0 to 255, not only the 0 and
        /// 1 that the description names. Unlike the SIA flags below, it carries no firmware
        /// requirement.
        /// </summary>
        [IRCategory("SIA")]
        [IRDisplayName("Map")]
        [IRDescription("Select whether Hex (0) or Dec (1) digits are used for the address field.")]
        [Column]
        public byte SiaMap { get; set; }
        
        /// <summary>
        /// The firmware requirement is given as the text "23.0", not as a number or version type.
        /// </summary>
        [IRDisplayName("RTC")]
        [Column]
        [IRDescription("If enabled, a time modifier (ti) prefixes every Event Data Code to provide the historical time stamp of the event. \r\nNote that this option may considerably slow down the rate of alarm transmission.")]
        [RequiredFirmwareVersion("23.0")]
        [IRCategory("SIA")]
        public bool SiaRtc { get; set; }
        
        [Column]
        [IRDisplayName("ASCII")]
        [IRCategory("SIA")]
        [IRDescription("If enabled an ASCII text block is appended to the data to provide textual information from the system.")]
        [RequiredFirmwareVersion("23.0")]
        public bool SiaAscii { get; set; }

        [IRDescription("Send Peripheral Identifier modifier")]
        [RequiredFirmwareVersion("23.0")]
        [IRCategory("SIA")]
        [Column]
        [IRDisplayName("Peripheral Identifier")]
        public bool SiaPident { get; set; }
        
        /// <summary>
        /// This flag is stored in its own column, apart from SiaMap, so the two can hold differing
        /// choices.
        /// </summary>
        [IRCategory("SIA")]
        [RequiredFirmwareVersion("23.0")]
        [Column]
        [IRDisplayName("Decimal Address")]
        [IRDescription("Use decimal addresses instead of hexadecimal")]
        public bool SiaDecimalAddress { get; set; }
    }
}
