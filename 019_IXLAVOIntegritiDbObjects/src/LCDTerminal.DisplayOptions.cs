/*
 * Holds the display and LED settings of an LCD terminal as plain auto-properties with no logic of
 * their own. Each setting is mapped to a storage column through the Column attribute. The one
 * exception is the message categories, which are a many-to-one reference held in an explicitly
 * named column. The IR attributes attach a category, a display name and description text to each
 * setting, grouping them under General or Logged Off Display. No setter validates or links values,
 * so any dependency between settings is left to the code that reads them.
 */
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class LCDTerminal : LANModuleBase, IDoorAccessModule
    {
        #region Major Settings

        #region General

        [Column]
        [IRCategory("General")]
        [IRDisplayName("Require Card + PIN to Login")]
        public bool CardAndPinReqired { get; set; }

        /// <summary>
        /// The two firmware update flags are stored independently, so either, both or neither can
        /// be set.
        /// </summary>
        [Column]
        [IRDisplayName("Firmware Update Beep")]
        [IRDescription("Beep during firmware update to annunciate that it is being executed")]
        [IRCategory("General")]
        public bool FirmwareUpdateBeep { get; set; }

        [Column]
        [IRDisplayName("Firmware Update Display")]
        [IRDescription("Display a message during firmware update to annunciate that it is being executed")]
        [IRCategory("General")]
        public bool FirmwareUpdateDisplay { get; set; }

        [IRDisplayName("LED Mode")]
        [IRCategory("General")]
        [IRDescription("Select the default LED operation for this LCD Terminal:\r\n\r\nNone - LEDs are controlled by the associated Auxiliary only.\r\nArray - LEDs will display Area status by default.\r\nAuxiliary Array - Ignores aux beeper modes and area broadcasts. Physical AUXes 1-4 are still driven. (EliteX only)")]
        [Column]
        public LCDTerminalLEDMode LEDMode { get; set; }

        /// <summary>
        /// The setter does not look at LEDMode, so this flag is stored as given whatever LED mode
        /// is selected.
        /// </summary>
        [Column]
        [IRDescription("Set to true to associate the left most LED with Area 1 instead of the associated area when the LED Mode is set to Area Array")]
        [IRCategory("General")]
        [RequiredFirmwareVersion("")]
        public bool LEDArrayFromA1 { get; set; }

        // UI Display Options for Types.
        [IRCategory("Logged Off Display")]
        [IRDisplayName("Idle Display")]
        [IRDescription("This message will be displayed on the LCD whilst logged off:\r\n\r\nSystem Ready - The text “System Ready” is displayed.\r\nSystem Time - The current system time and date is displayed.\r\nSingle Area - The status of the Associated Area is displayed.\r\nArea Array - A status array for the Associated Area and the subsequent 7 Areas is displayed.")]
        [Column]
        public LCDTerminalIdleDisplay IdleMode { get; set; }

        /// <summary>
        /// Stored separately from InputAlarmMessagesCategories below, so this flag can be true
        /// while that reference is unset, and nothing here rejects that combination.
        /// </summary>
        [IRDescription("Select whether terminal will display Area Alarm Messages. Area Alarm Message Categories must also be programmed.")]
        [Column]
        [IRCategory("Logged Off Display")]
        [IRDisplayName("Display Alarm Messages")]
        public bool DisplayAlarmMsg { get; set; }

        /// <summary>
        /// The column name is given explicitly, so renaming this property still leaves the stored
        /// column as MessageCategories. The property holds a MessageCategory object rather than a
        /// flag, and nothing here prevents it from being null.
        /// </summary>
        [IRDisplayName("Alarm Message Categories")]
        [IRDescription("Message Categories 1-8 determine which Area Zone state messages will be displayed on this LCD terminal. \r\nMessages will be displayed for Zones that have a matching category set in their Process Group.")]
        [ManyToOne(ColumnName = "MessageCategories")]
        [IRCategory("Logged Off Display")]
        [Composition]
        public MessageCategory InputAlarmMessagesCategories { get; set; }

        [IRCategory("Logged Off Display")]
        [IRDescription("Select whether terminal will display System Status messages such as Power Supply, Battery, Communication or LAN Network problems.")]
        [Column]
        [IRDisplayName("Display Status Messages")]
        public bool DisplayStatusMsg { get; set; }

        [IRCategory("Logged Off Display")]
        [IRDescription("Select whether terminal will display custom LCD Messages.  An LCD Message, if Valid, will override the selected Idle Display.")]
        [Column]
        [IRDisplayName("Display LCD Messages")]
        public bool DisplayLcdMsg { get; set; }

        /// <summary>
        /// Like the other Display flags in this group, this is a plain boolean column with no
        /// initializer here.
        /// </summary>
        [IRDescription("Select whether terminal will display input level messages.")]
        [Column]
        [IRCategory("Logged Off Display")]
        [IRDisplayName("Display Input Levels")]
        public bool DisplayInputLevels { get; set; }

        #endregion

        #endregion

    }
}
