/*
 * Holds the stored settings of one LCD terminal module on a controller as a table-mapped entity.
 * Each option is a field with a get/set property that only reads or writes it. Attributes on the
 * properties give display names, descriptions, categories and column or relation mappings. No
 * property checks or converts its value.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Doors;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable, TypeId(EntityType.LCDTerminal), EntityDisplayName ("LCD Terminal","LCD Terminals"), Table]
	public partial class LCDTerminal : LANModuleBase, IDoorAccessModule
	{
		List<TerminalQPair> qPairs;
		Area area;
		AreaList areaList;
		bool noBeep;
		bool noImmediateDisarmOnEntry;
		bool logOffAfterAreaArm;
		bool entryDisplay;
		bool entryBeep;
		bool exitDisplay;
		bool exitBeep;
		bool option8;
		bool beepOnAlert;
		bool option10;
		LCDTerminal.LCDTerminalLEDMode ledMode;
		bool firmwareUpdateBeep;
		LCDTerminalIdleDisplay idleDisplay;
		bool allowDoorOverride;
		MessageCategory messageCategory;
		bool armedOnEntry;
		bool autoLogOff;
		bool allowAreaArm;
		bool allowAreaDisarm;
		bool showAlarmMessages;
		ArrowMode arrowMode;
		bool playExitTone;
		bool allowPanic;
		bool allowDuress;
		bool showClock;
		bool showDateLine;
		Door door;
		bool allowDoorOverride2;
		DoorHardwareOptions doorHardwareOptions;
		bool requireCardAndPin;
		bool showAlarmState;
		Reader reader;
		ushort readerCode;
		long lastSeenTicks;
		long lastUpdateTicks;
		EndOfLine endOfLine;
		bool showLineSeparator;
		bool autoRefresh;

		/// <summary>
		/// Passes the owning controller and module number to the base class, which keeps them.
		/// Every option here starts at its default: false flags and null references.
		/// </summary>
		public LCDTerminal (Controller controller, int number) : base (controller, number) 
		{
		}

		/// <summary>
		/// Runs the base parameterless constructor and leaves every field at its default, so QPairs
		/// is null until something assigns it.
		/// </summary>
		public LCDTerminal () 
		{
		}

		/// <summary>
		/// Gives a fixed value, so every instance reports the same module type whatever its
		/// settings.
		/// </summary>
		public override ModuleType ModuleType 
		{
			get { return ModuleType.LCDTerminal; }
		}

		/// <summary>
		/// Gives a fixed value that matches the EntityType given in the class's TypeId attribute.
		/// </summary>
		protected override EntityType EntityType 
		{
			get { return EntityType.LCDTerminal; }
		}

		/// <summary>
		/// Cascade delete and update tie the pairs to this terminal, so deleting the terminal
		/// deletes its pairs too. PreserveOrder means the list order is part of the stored data.
		/// </summary>
		[IRDisplayName ("Extra Restrictions"), IRDescription("Permissions can be assigned to an LCD Terminal to place additional restrictions on the operations allowed to be performed.  \r\ne.g.  A limited permission set may be required at particular LCD Terminals during certain times of the day, or while a particular Area is armed or disarmed."), Composition, OneToMany (CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade, PreserveOrder = true)]
		public List<TerminalQPair> QPairs
		{
			get { return qPairs; }
			
			// Keeps the caller's list reference rather than a copy, so later changes to that list
			// show up here.
			set { qPairs = value; }
		}

		/// <summary>
		/// Stored as a reference through the Area_ID column. It is set apart from
		/// AssociatedAreaList, and nothing here requires both, or either, to be present.
		/// </summary>
		[IRDisplayName ("Associated Area"), IRDescription("Determines the Associated Area for this LCD Terminal.  \r\nUsed in conjunction with other LCD Terminal options."), ManyToOne (ColumnName = "Area_ID"), IRCategory ("General")]
		public Area AssociatedArea
		{
			get { return area; }
			
			set { area = value; }
		}

		[IRDisplayName ("Associated Area List"), IRDescription("Determines the Associated Area List for this LCD Terminal.  \r\nUsed in conjunction with other LCD Terminal options."), ManyToOne (ColumnName = "AreaList_ID"), IRCategory ("General")]
		public AreaList AssociatedAreaList
		{
			get { return areaList; }
			
			set { areaList = value; }
		}

		[IRDisplayName ("No Keypad Beep"), IRDescription("No beep feedback when keys are pressed. Note: Some alerts will still cause the keypad to beep."), Column, IRCategory ("General")]
		public bool NoBeep
		{
			get { return noBeep; }
			
			set { noBeep = value; }
		}

		[IRDisplayName ("No Immediate Entry Disarm"), IRDescription("No area off if entry timer for assoc area > 30 sec to go."), Column, IRCategory ("General")]
		public bool NoImmediateDisarmOnEntry
		{
			get { return noImmediateDisarmOnEntry; }
			
			set { noImmediateDisarmOnEntry = value; }
		}

		/// <summary>
		/// The firmware attribute records a minimum version for this option, but the setter accepts
		/// any value no matter what version the controller runs.
		/// </summary>
		[IRDisplayName ("Log Off After Area Arm"), IRDescription("If set, operators will be logged off the terminal when performing an Area Arm."), RequiredFirmwareVersion ("21.1"), Column, IRCategory ("General")]
		public bool LogOffAfterAreaArm
		{
			get { return logOffAfterAreaArm; }
			
			set { logOffAfterAreaArm = value; }
		}

		/// <summary>
		/// This property and EntryBeep have a description and a column mapping, but no display name
		/// or category attribute.
		/// </summary>
		[IRDescription("Show Entry Timer countdown for the associated Area."), Column]
		public bool EntryDisplay
		{
			get { return entryDisplay; }
			
			set { entryDisplay = value; }
		}

		[IRDescription("Beep during entry timer for the associated Area."), Column]
		public bool EntryBeep
		{
			get { return entryBeep; }
			
			set { entryBeep = value; }
		}

		[IRDisplayName ("Exit Display"), IRDescription("Show Exit Timer countdown for the associated Area. The Exit Timer will be shown on the terminal only if the area has been armed from the terminal"), Column, IRCategory ("General")]
		public bool ExitDisplay
		{
			get { return exitDisplay; }
			
			// Stores the flag as given. Whether exit timing is shown depends on how the area was
			// armed, which is not tracked here.
			set { exitDisplay = value; }
		}

		[IRDisplayName ("Exit Beep"), IRDescription("Beep during exit timer for the associated Area. The terminal will beep only if the area has been armed from the terminal"), Column, IRCategory ("General")]
		public bool ExitBeep
		{
			get { return exitBeep; }
			
			set { exitBeep = value; }
		}
	}
}
