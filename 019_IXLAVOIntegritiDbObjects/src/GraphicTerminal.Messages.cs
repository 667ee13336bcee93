/*
 * Declares the persisted settings that govern a Graphic Terminal while no user is logged on: what
 * it shows when idle and which menu shortcuts stay usable. Every member is a plain auto-property
 * with no logic or validation, mapped to storage by Column or ManyToOne and labelled by IR
 * attributes. The attributes group the members under "Logged Off Display" and "Logged Off Keys".
 * Several display flags only take effect together with other settings named in their descriptions.
 */
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents a Graphic Terminal module in the Integriti system.
    /// </summary>
    public partial class GraphicTerminal : LANModuleBase, IDoorAccessModule
    {
        #region Idle Properties
        /// <summary>
        /// Per its description, this mode applies only when the terminal has an associated Area and
        /// that Area is off. Otherwise the terminal's normal idle display is used.
        /// </summary>
        [Column,
        IRCategory("Logged Off Display"),
        IRDisplayName("Idle Area Off Display"),
        IRDescription("This alternative message will be displayed on the Graphic Terminal if an associated Area has been assigned to the Terminal, and that Area is Off.")]
        public GraphicTerminalIdleDisplay IdleAreaOffMode { get; set; }
        /// <summary>
        /// This flag alone shows nothing unless InputAlarmMessagesCategories is also programmed,
        /// because the categories decide which zone messages qualify.
        /// </summary>
        [Column,
        IRCategory("Logged Off Display"),
        IRDisplayName("Display Alarm Messages"),
        IRDescription("Select whether terminal will display area alarm messages. \r\nArea Alarm Message Categories must also be programmed.")]
        public bool DisplayAlarmMsg { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="MessageCategory"/> assigned to this 
        /// <see cref="GraphicTerminal"/>. Message categories determine which area state 
        /// messages are displayed on the terminal and are stored in the "MessageCategories" column.
        /// </summary>
        [ManyToOne(ColumnName = "MessageCategories"),
        Composition,
        IRCategory("Logged Off Display"),
        IRDisplayName("Alarm Message Categories"),
        IRDescription("Message Categories 1-8 determine which Area Zone state messages will be displayed on this Terminal.  \r\nMessages will be displayed for Zones that have a matching category set in their Process Group.")]
        public MessageCategory InputAlarmMessagesCategories { get; set; }


        /// <summary>
        /// Covers system-level status such as power supply, battery, communication and LAN faults,
        /// not per-area alarms.
        /// </summary>
        [Column,
        IRCategory("Logged Off Display"),
        IRDisplayName("Display Status Messages"),
        IRDescription("Select whether terminal will display System Status messages such as Power Supply, Battery, Communication or LAN Network problems.")]
        public bool DisplayStatusMsg { get; set; }
        /// <summary>
        /// A valid LCD Message overrides the chosen idle display, and LimitedMsg can narrow which
        /// LCD Messages appear.
        /// </summary>
        [Column,
        IRCategory("Logged Off Display"),
        IRDisplayName("Display LCD Messages"),
        IRDescription("Select whether terminal will display custom LCD Messages.  An LCD Message, if Valid, will override the selected Idle Display.")]
        public bool DisplayLcdMsg { get; set; }

        /// <summary>
        /// A separate flag from the alarm and status message options above.
        /// </summary>
        [Column,
        IRCategory("Logged Off Display"),
        IRDisplayName("Display Input Levels"),
        IRDescription("Select whether terminal will display input level messages.")]
        public bool DisplayInputLevels { get; set; }

        /// <summary>
        /// This is the only member here tagged RequiredFirmwareVersion ("23.0"). Its property name
        /// reflects its effect of limiting LCD broadcasts rather than its display label.
        /// </summary>
        [Column,
        IRCategory("Logged Off Display"),
        IRDisplayName("Display Area Arm Warning"),
        RequiredFirmwareVersion("23.0"),
        IRDescription("(Limited Messages) Restricts the LCD Messages to the Defer Arm Warning ('Area about to turn on') and LCD Message 1 broadcasts.")]
        public bool LimitedMsg { get; set; }
        #endregion
        #region Actions
        /// <summary>
        /// Reached via MENU then 2 while logged off.
        /// </summary>
        [Column,
        IRCategory("Logged Off Keys"),
        IRDisplayName("Allow Quick Alarm Review"),
        IRDescription("Quick Alarm Review allowed via <MENU>, <2>.")]
        public bool LoggedOffQuickAlarmReview { get; set; }


        /// <summary>
        /// Both this flag and each named action's own "Allow Logged Off Access" option must be
        /// enabled.
        /// </summary>
        [Column,
        IRCategory("Logged Off Keys"),
        IRDisplayName("Allow Named Actions"),
        IRDescription("Named Actions allowed via <MENU>, <1>.  Note that the named action must have the “Allow Logged Off Access” option enabled.")]
        public bool LoggedOffUserActions { get; set; }
      
        /// <summary>
        /// Reached via MENU then 3 while logged off.
        /// </summary>
        [Column,
        IRCategory("Logged Off Keys"),
        IRDisplayName("Allow AirCon Control"),
        IRDescription("AirCon Control allowed via <MENU>, <3>")]
        public bool LoggedOffAirconControl { get; set; }

        /// <summary>
        /// Reached via MENU then 4 while logged off.
        /// </summary>
        [Column,
        IRCategory("Logged Off Keys"),
        IRDisplayName("Allow Show Info"),
        IRDescription("System Information allowed via <MENU>, <4> .")]
        public bool LoggedOffShowInfo { get; set; }
        #endregion
    }
}
