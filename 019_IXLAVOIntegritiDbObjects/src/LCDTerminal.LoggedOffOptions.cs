/*
 * Declares the part of an LCD terminal's settings that controls what it shows and allows while no
 * user is logged on, plus the first door it serves. Each setting is a plain auto-property with no
 * logic. Its attributes supply a column or foreign-key mapping and the caption, help text and
 * category used to present it. Door1 and Door1HardwareOptions are object references mapped through
 * the Door_ID and DoorHardwareOptions_ID columns. Only the hardware options are marked
 * Composition.
 */
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using System;

using IXLAVO.Integriti.DbObjects.Doors;

using System.Xml.Serialization;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class LCDTerminal : LANModuleBase, IXLAVO.Integriti.DbObjects.IDoorAccessModule
    {
        #region Always On Display Settings

        /// <summary>
        /// This setting has no IRDisplayName or IRCategory, unlike the other settings in this part,
        /// so only the description accompanies it.
        /// </summary>
        [Column]
        [IRDescription("Terminal will display a Single Message for the Associated Area.")]
        public bool DisplaySingleMessage { get; set; }

        /// <summary>
        /// The property name and its caption differ: LimitedMsg is shown as "Display Area Arm
        /// Warning" under the Logged Off Display category.
        /// </summary>
        [IRDisplayName("Display Area Arm Warning")]
        [IRDescription("(Limited Messages) Restricts the LCD Messages to the Defer Arm Warning ('Area about to turn on') and LCD Message 1 broadcasts.")]
        [Column]
        [IRCategory("Logged Off Display")]
        public bool LimitedMsg { get; set; }
        #endregion






        #region Logged Off Settings
        [IRDisplayName("Up/Down Arrow Mode")]
        [IRDescription("Select the Up/Down Arrow key operation for Area Status:\r\n\r\nNone - No Area status selection by the Up/Down Arrow keys.\r\nArray - Up/Down Arrow keys will display Area status as an array of 8 Areas per screen.\r\nText - Up/Down Arrow keys will display Area status as a text message, one Area at a time.")]
        [Column]
        [IRCategory("Logged Off Keys")]
        public ArrowMode LoggedOffArrowMode { get; set; }

        [IRDisplayName("Allow Quick Alarm Review")]
        [IRDescription("Quick Alarm Review allowed via <MENU>, <1>.")]
        [IRCategory("Logged Off Keys")]
        [Column]
        public bool LoggedOffQuickAlarmReview { get; set; }

        /// <summary>
        /// The property is named for user actions but captioned "Allow Named Actions". It enables
        /// only the key; each named action also needs its own logged-off option.
        /// </summary>
        [IRCategory("Logged Off Keys")]
        [IRDisplayName("Allow Named Actions")]
        [Column]
        [IRDescription("Named Actions allowed via the > key.  Note that the named action must have the “Allow Logged Off Access” option enabled.")]
        public bool LoggedOffUserActions { get; set; }

        [IRCategory("Logged Off Keys")]
        [IRDescription("Select whether AirCon Control will work when logged off.")]
        [Column]
        [IRDisplayName("Allow AirCon Control")]
        public bool LoggedOffAirconControl { get; set; }

        [Column]
        [IRDisplayName("Allow Show Info")]
        [IRDescription("System Information allowed via <MENU>, <1>, <9>.")]
        [IRCategory("Logged Off Keys")]
        public bool LoggedOffShowInfo { get; set; }

        [IRDisplayName("Allow Logged off panic")]
        [IRCategory("Logged Off Keys")]
        [IRDescription("The LCD Terminal “Panic” System Input can be triggered by pressing the <HELP> key 3 times in succession.   Note that since this is a “logged off” operation, the LCD Terminal rather than the User will be identified in Review and Reporting messages.")]
        [Column]
        public bool LoggedOffPanic { get; set; }
        #endregion






        #region Door 1 Settings

        /// <summary>
        /// This is a reference-type property, so it stays null when no door is associated. The
        /// door's key is mapped to the Door_ID column, which carries no 1 suffix despite the
        /// property name.
        /// </summary>
        [IRDisplayName("Door")]
        [IRCategory("Access Control")]
        [ManyToOne(ColumnName = "Door_ID")]
        [IRDescription("Optionally select a Door to be associated to this LCD terminal. \r\nThe Door nominated will be controlled and monitored by this terminal.")]
        public IXLAVO.Integriti.DbObjects.Door Door1 { get; set; }


        [IRCategory("Access Control")]
        [IRDescription("Set this option to only allow access control at this terminal.  \r\nCAUTION:  Once set, you will not be able to access other operations or Menus from this Terminal.")]
        [IRDisplayName("Access Only")]
        [ORM.Mapping.Column]
        public bool Door1AccessOnly { get; set; }

        [IRDisplayName("Door Hardware")]
        [IRCategory("Access Control")]
        [ManyToOne(ColumnName = "DoorHardwareOptions_ID")]
        [Composition]
        public IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions Door1HardwareOptions { get; set; }

        #endregion
    }
}
