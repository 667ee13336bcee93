/*
 * Maps an LCD terminal's access-control and PIN-lockout settings to stored columns and presents
 * the terminal to door-handling code as a module with one reader, one lock and one door. The
 * TimeSpan properties wrap long tick columns, and the Column attribute sits on the tick values
 * rather than on the TimeSpan properties. The IDoorAccessModule members build fresh one-element
 * lists from Reader1, Door1 and Door1HardwareOptions, and their setters act on index 0 alone.
 * Preconstructor seeds a placeholder reader, default door hardware and empty collections. The
 * private Read/Write pairs get and set backing fields one to one.
 */
#pragma warning disable 1591
namespace IXLAVO.Integriti.DbObjects
{
	using System;
	using System.Collections.Generic;
    using System.Linq;
	using IXLAVO.ORM.Mapping;
	using IXLAVO.ORM.Entity.Changes;
	using IXLAVO.Util;
	using IXLAVO.Util.Translation;
	using IXLAVO.Integriti.DbObjects.Doors;
	
	/// <summary>
	/// This is an PCD LCD Terminal
	/// PCD LCD terminals
	/// </summary>
	public partial class LCDTerminal : LANModuleBase, IDoorAccessModule
	{
		/// <summary>
		/// These are plain stored booleans; the IR attributes give the category, label and
		/// description shown for them.
		/// </summary>
		[IRCategory("Access Control")]
		[IRDescription("LCD Terminal Zone 2 functions as the Exit (REX) button")]
		[Column]
		[IRDisplayName("Zone 2 Rex")]
		public bool Zone2Rex { get; set; }
		
		[IRDisplayName("Zone 2 Opposite Side")]
		[Column]
		[IRCategory("Access Control")]
		[IRDescription("LCD Terminal Zone 2 REX/REN button is on the opposite side of the Door to where this Terminal is installed.")]
		public bool Zone2OppositeSide { get; set; }
		
		/// <summary>
		/// Reader programming.
		/// </summary>
		[Composition]
		[ManyToOne(ColumnName="Reader_ID")]
		[IRCategory("Access Control")]
		[IRDescription("Reader programming.")]
		[IRDisplayName("Reader")]
		public Reader Reader1 { get; set; }
		
		/// <summary>
		/// Stored as a ushort, so the count ranges from 0 to 65535.
		/// </summary>
		[IRDisplayName("Lockout Attempts")]
		[IRDescription("The number of incorrect PIN entries before the LCD terminal is Locked Out. \r\nThe number of tries must occur within the Attempts Time.")]
		[IRCategory("Security")]
		[Column]
		public ushort LockoutAttempts { get; set; }
		
		/// <summary>
		/// Backing column for LockoutTime in TimeSpan ticks, at 10,000,000 per second; for example,
		/// 30 seconds is stored as 300000000.
		/// </summary>
		[Column]
		public long LockoutTimeTicks { get; set; }
		
		/// <summary>
		/// The editor allows 0 to 255000 ms, which is up to 4 mins 15 secs, and the mask shows
		/// minutes and seconds.
		/// </summary>
		[IRDescription("Defines how long this LCD terminal will reject PIN operations once the number of Lockout Attempts has been reached within the Attempts Time.")]
		[IRCategory("Security")]
		[IRDisplayName("Lockout Time")]
		[TimeEditor(MinimumValueMS=0, MaximumValueMS=255000, EditMask="m 'mins' ss 'secs'")]
		public TimeSpan LockoutTime
		{
			get
			{
				// FromTicks and Ticks convert exactly, so a value written through the setter reads
				// back unchanged.
				return TimeSpan.FromTicks(LockoutTimeTicks);
			}
			set
			{
				LockoutTimeTicks = value.Ticks;
			}
		}
		
		/// <summary>
		/// Backing column for AttemptTimeout, using the same tick encoding as LockoutTimeTicks.
		/// </summary>
		[Column]
		public long AttemptTimeoutTicks { get; set; }
		
		/// <summary>
		/// PIN attempts Timer. 
		/// The amount of time in which the Lockout Attempts must be reached before the LCD terminal becomes Locked Out. 
		/// This is the time required to elapse before the lockout count is reset after an illegal PIN has been entered.
		/// 
		/// This functionality was removed from in 4.0.1 firmware and newer.
		/// </summary>
		[TimeEditor(MinimumValueMS=0, MaximumValueMS=255000, EditMask="m 'mins' ss 'secs'")]
		[IRDescription("PIN attempts Timer. \r\nThe amount of time in which the Lockout Attempts must be reached before the LCD terminal becomes Locked Out. \r\nThis is the time required to elapse before the lockout count is reset after an illegal PIN has been entered.\n\nThis functionality was removed from in 4.0.1 firmware and newer.")]
		public TimeSpan AttemptTimeout
		{
			get
			{
				return TimeSpan.FromTicks(AttemptTimeoutTicks);
			}
			set
			{
				AttemptTimeoutTicks = value.Ticks;
			}
		}
		
		/// <summary>
		/// Select the End of Line Resistor Scheme for an Integriti 2-Door Reader Module.
		/// </summary>
		[ManyToOne(ColumnName="EOLRange")]
		[IRCategory("General")]
		[IRDisplayName("EOL for Zones")]
		[IRDescription("Select the End of Line Resistor Scheme for an Integriti 2-Door Reader Module.")]
		public EndOfLine EOLRange { get; set; }
		
		/// <summary>
		/// The explicit ColumnName keeps this mapped to the Door1EnableReed column whatever the
		/// property is called.
		/// </summary>
		[Column(ColumnName="Door1EnableReed")]
		public bool depricated_Door1EnableReed { get; set; }
		
		[Column(ColumnName="Door1Tongue")]
		public bool depricated_Door1Tongue { get; set; }
		
		System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions> IDoorAccessModule.DoorHoles
		{
			// A new list is built on each call, so changing the returned list does not change the
			// terminal; use SetDoorHole to replace the entry.
			get { return new List<DoorHardwareOptions>(new[] { Door1HardwareOptions}); }
		}
		
		void IDoorAccessModule.SetDoorHole(int i, IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions door)
		{
			// Any index other than 0 is ignored without error, since the terminal has a single
			// door hole.
			if (i == 0) Door1HardwareOptions = door;
		}
		
		/// <summary>
		/// These fixed counts of 1 match the one-element lists returned by Readers, Doors and
		/// DoorHoles.
		/// </summary>
		int IDoorAccessModule.NumReaders
		{
			get { return 1; }
		}
		
		int IDoorAccessModule.NumLocks
		{
			get { return 1; }
		}
		
		int IDoorAccessModule.NumLockOnModule
		{
		    	get { return 1; }
		}
		
		List<Reader> IDoorAccessModule.Readers
		{
			// If Reader1 were null, the list would still hold one element, which would be null.
			get { return new List<Reader>(new []{ Reader1}); }
		}
		
		void IDoorAccessModule.SetReader(int i, Reader reader)
		{
			if(i == 0)
				Reader1 = reader;
		}
		
		List<Door> IDoorAccessModule.Doors
		{
		    get { return new List<Door>(new[] { Door1 }); }
		}
		
		void IDoorAccessModule.SetDoor(int i, Door door)
		{
			if (i == 0) Door1 = door;
		}
		
		/// <summary>
		/// The base setup runs first. Then Reader1 gets an EmptyReader and the door hardware
		/// defaults to onboard Wiegand, so Readers and DoorHoles hold objects rather than nulls by
		/// default.
		/// </summary>
		protected override void Preconstructor()
		{
			base.Preconstructor();
			
			QPairs = new List<TerminalQPair>();
			Reader1 = new EmptyReader();
			Door1HardwareOptions = new DoorHardwareOptions() { DoorHardwareType = DoorHardwareType.OnboardWiegand };
			InputAlarmMessagesCategories = new MessageCategory();
		}
		
		/// <summary>
		/// These accessors return or assign their backing fields directly, with no validation or
		/// change tracking in between.
		/// </summary>
		private List<TerminalQPair> ReadQPairs()
		{
			return qPairs;
		}
		
		private void WriteQPairs(List<TerminalQPair> value)
		{
			qPairs = value;
		}
		
		private Area ReadArea()
		{
			return area;
		}
		
		private void WriteArea(Area value)
		{
			area = value;
		}
		
		private AreaList ReadAreaList()
		{
			return areaList;
		}
		
		private void WriteAreaList(AreaList value)
		{
			areaList = value;
		}
		
		/// <summary>
		/// Option numbers map to fields as follows: 1 noBeep, 2 noImmediateDisarmOnEntry, 3
		/// logOffAfterAreaArm, 4 entryDisplay, 5 entryBeep, 6 exitDisplay, 7 exitBeep, 9
		/// beepOnAlert; options 8 and 10 keep generic field names.
		/// </summary>
		private bool ReadOption1()
		{
			return noBeep;
		}
		
		private void WriteOption1(bool value)
		{
			noBeep = value;
		}
		
		private bool ReadOption2()
		{
			return noImmediateDisarmOnEntry;
		}
		
		private void WriteOption2(bool value)
		{
			noImmediateDisarmOnEntry = value;
		}
		
		private bool ReadOption3()
		{
			return logOffAfterAreaArm;
		}
		
		private void WriteOption3(bool value)
		{
			logOffAfterAreaArm = value;
		}
		
		private bool ReadOption4()
		{
			return entryDisplay;
		}
		
		private void WriteOption4(bool value)
		{
			entryDisplay = value;
		}
		
		private bool ReadOption5()
		{
			return entryBeep;
		}
		
		private void WriteOption5(bool value)
		{
			entryBeep = value;
		}
		
		private bool ReadOption6()
		{
			return exitDisplay;
		}
		
		private void WriteOption6(bool value)
		{
			exitDisplay = value;
		}
		
		private bool ReadOption7()
		{
			return exitBeep;
		}
		
		private void WriteOption7(bool value)
		{
			exitBeep = value;
		}
		
		private bool ReadOption8()
		{
			return option8;
		}
		
		private void WriteOption8(bool value)
		{
			option8 = value;
		}
		
		private bool ReadOption9()
		{
			return beepOnAlert;
		}
		
		private void WriteOption9(bool value)
		{
			beepOnAlert = value;
		}
		
		private bool ReadOption10()
		{
			return option10;
		}
		
		private void WriteOption10(bool value)
		{
			option10 = value;
		}
		
		private LCDTerminal.LCDTerminalLEDMode ReadLedMode()
		{
			return ledMode;
		}
		
		private void WriteLedMode(LCDTerminal.LCDTerminalLEDMode value)
		{
			ledMode = value;
		}
		
		/// <summary>
		/// Option11 reads the firmwareUpdateBeep field.
		/// </summary>
		private bool ReadOption11()
		{
			return firmwareUpdateBeep;
		}
	}
}
#pragma warning restore 1591
