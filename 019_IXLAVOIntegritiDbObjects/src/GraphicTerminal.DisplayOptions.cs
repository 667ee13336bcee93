/*
 * Holds general and logged-off display settings for the graphic terminal as mapped properties. The
 * ORM attributes tie each property to a column or a relation. The display-name, description and
 * category attributes label and group the settings by name, and several are also tagged with a
 * minimum firmware version string. The class has no methods, so nothing here sets a required order
 * of calls.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;


namespace IXLAVO.Integriti.DbObjects
{
	public partial class GraphicTerminal : LANModuleBase, IDoorAccessModule
	{

		/// <summary>
		/// Tagged with firmware version 23.0, like the two firmware-update flags below.
		/// </summary>
		[Column()]
		[IRDisplayName("Require Card + PIN to Login")]
		[IRCategory("General")]
        [RequiredFirmwareVersion("23.0")]
		public bool CardAndPinReqired { get; set; }

        [Column()]
        [IRDescription("Beep during firmware update to indicate that it is being executed")]
        [RequiredFirmwareVersion("23.0")]
        public bool FirmwareUpdateBeep { get; set; }

        [Column()]
        [IRDescription("Display a message during firmware update to indicate that it is being executed")]
        [RequiredFirmwareVersion("23.0")]
        public bool FirmwareUpdateDisplay { get; set; }

        /// <summary>
        /// An enum-typed column, so the database column holds one GraphicTerminalLEDMode value for
        /// each terminal.
        /// </summary>
        [Column()]
		[IRDisplayName("LED Mode")]
		[IRDescription("Default led operation for this terminal")]
		[IRCategory("General")]
		public GraphicTerminalLEDMode LEDMode { get; set; }


        /// <summary>
        /// Carries firmware version 24.0, a higher tag than the 23.0 settings in this class.
        /// </summary>
        [Column()]
        [IRDisplayName("Area Arming Mode")]
        [IRDescription("Area list filtering based on area arming permissions, filters area list where all areas in the list have required permission:\r\n\r\nControl - Show all area lists where user has permissions to Arm and Disarm all area's contained in the area list\r\nArm - Show all area lists where user has permissions to Arm all area's contained in the area list\r\nDisarm - Show all area lists where user has permissions to Disarm all area's contained in the area list\r\n None - Don't apply filtering to the area list menu. Users can see all area lists where user has permissions to Arm/Disarm one of more areas in the area list\r\n\r\nNOTE: An area or area list in the \"Extra Restrictions\" can apply further filtering to the available area lists")]
        [IRCategory("General")]
        [RequiredFirmwareVersion("24.0")]
        public GraphicTerminalAreaArming AreaArmingMode { get; set; }


		/// <summary>
		/// The explicit ColumnName means the reference to the chosen EndOfLine record is stored in
		/// a column named EOLConfig.
		/// </summary>
		[ManyToOne(ColumnName = "EOLConfig")]
		[IRDisplayName("EOL Index")]
		[IRDescription("Select the End Of Line Resistor scheme to be used for the Zone Inputs.  ")]
		[IRCategory("General")]
		public EndOfLine EOLConfig { get; set; }


		/// <summary>
		/// No column name is given here, so the column for this reference is left to the ORM's
		/// default mapping.
		/// </summary>
		[ManyToOne()]
		[IRDisplayName("Air-Conditioner")]
		[IRDescription("Air-Conditioner associated with this Terminal")]
		[IRCategory("General")]
		public AirConditioner Airconditioner { get; set; }

		/// <summary>
		/// Stored as a byte; the 0-7 range appears only in the description text.
		/// </summary>
		[Column()]
		[IRDisplayName("Air-Conditioner Zone")]
		[IRDescription("The (optional) zone (0-7) within the associated Air-Conditioner that is associated with this Terminal")]
		[IRCategory("General")]
		public byte AirconZone { get; set; }


		/// <summary>
		/// Stored through the RefGraphicTerminalIdleEntities link table, keyed back to this
		/// terminal by GraphicTerminal_ID. PreserveOrder keeps the list order, and the Area type
		/// filter narrows an Entity-typed list.
		/// </summary>
		[ManyToMany("RefGraphicTerminalIdleEntities", PreserveOrder = true, LocalColumnName = "GraphicTerminal_ID")]
		[IRDisplayName("Idle Entities")]
		[IRDescription("Select up to 10 entities for which the Graphic Terminal will display the current state when the Terminal is logged off and the “Idle Entities” setting is chosen in one or more of the Logged Off Display options.")]
		[IRCategory("Logged Off Display")]
		[TypeFilter(typeof(Area))]
		public List<Entity> IdleEntities { get; set; }


		/// <summary>
		/// An enum column whose values the description text lists in turn.
		/// </summary>
		[Column()]
		[IRDisplayName("Idle Display")]
		[IRDescription("Determines what is displayed on the Graphic Terminal whilst logged off:\r\n\r\nSystem Ready - The text “System Ready” is displayed.\r\nSystem Time - The current system time and date is displayed.\r\nSingle Area - The status of the Associated Area is displayed.\r\nArea Array - A status array for the Associated Area and the subsequent 7 Areas is displayed.\r\nLogo - Displays the full-size logo.")]
		[IRCategory("Logged Off Display")]
		public GraphicTerminalIdleDisplay IdleMode { get; set; }



	}
			
		
}
