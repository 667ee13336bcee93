/*
 * Holds the persisted status of one module as mapped columns: bus presence, licence and security
 * flags, hardware identity, and the progress and outcome of a firmware download. The class turns
 * these values into three views: a tile hint with a colour and progress, a one-line status, and an
 * extended status of bracketed flags. Both text views return an empty string for an unsaved object
 * whose ID is still zero. They use the module type decoded from the ID to decide which details to
 * add.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.ORM.Mapping;
using System.ComponentModel;
using System.Drawing.Design;
using IXLAVO.Util.Translation;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
	// Derived class for EntityState
	[TypeId(EntityStateType.Module)]
	[Union()]
	public partial class ModuleState: EntityState
	{
		// Constructor taking an ID
		public ModuleState(Int64 id) : base(id)
		{
			// MacAddress and SerialNumber start empty rather than null; HardwareRevision and the
			// firmware version strings get no start value here.
			MacAddress = "";
			SerialNumber = "";
		}
		
		// Default constructor
		public ModuleState()
		{
			MacAddress = "";
			SerialNumber = "";
		}

		// Return the StateType for this class
		protected override EntityStateType StateType
		{
			// Must agree with the TypeId attribute on the class, which names the same state type.
			get { return EntityStateType.Module; }
		}

		// DataCRCBad
		[Column()]
		public bool DataCRCBad { get; set; }
		
		// PresentOnBus
		[Column()]
		[IRDisplayName("Online"), ReadOnly(true)]
		public bool PresentOnBus { get; set; }
		
		// Disabled
		[Column()]
		public bool Disabled { get; set; }
		
		// Secured
		[Column()]
		public bool Secured { get; set; }
		
		// Licensed
		[Column()]
		public bool Licensed { get; set; }
		
		// PowerSupply1Present
		[Column()]
		public bool PowerSupply1Present { get; set; }
		
		// SaveInfo
		[Column()]
		public bool SaveInfo { get; set; }
		
		// UpdateFirmware
		[Column()]
		public bool UpdateFirmware { get; set; }
		
		// FCastFBack
		[Column()]
		public bool FCastFBack { get; set; }
		
		// DownloadState
		[Column()]
		[ReadOnly(true), IRDisplayName("State"), Category("Extended status")]
		public FirmwareUpdateState DownloadState {get;set;}
		/// <summary>
		/// The converter shows each member's IRDescription text in place of its identifier.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum FirmwareUpdateState
		{
			[IRDescription("Idle")]
			Idle,
			[IRDescription("Erasing")]
			Erasing,
			[IRDescription("LAN Download")]
			Downloading,
			[IRDescription("Verifying downloaded firmware")]
			Verifying,
			// States the server's controller file service reads from a LAN download status.
			[IRDescription("Complete")]
			Complete,
			/// <summary>
			/// Members take the numbers 0 to 5 in declaration order, so inserting one in the middle
			/// shifts the numbers of every later member.
			/// </summary>
			[IRDescription("Replicating to module")]
			ReplicationSent
		};

		// DownloadError
		[Column()]
		[ReadOnly(true), IRDisplayName("Error"), Category("Extended status")]
		public FirmwareUpdateError DownloadError {get;set;}
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum FirmwareUpdateError
		{
			[IRDescription("(None)")]
			None,
			[IRDescription("Module failed to erase")]
			EraseError,
			[IRDescription("Module failed to save uploaded data")]
			SaveError,
			[IRDescription("Module failed to verify data")]
			VerifyError,
			[IRDescription("Module failed to initiate reboot")]
			BootError,
			[IRDescription("Module does not support the specified file type")]
			FileTypeError,
			[IRDescription("Module does not have room for the file")]
			NoSpaceError,
			[IRDescription("Illegal Type")]
			IllegalType,
			[IRDescription("Missing Module")]
			MissingModule,
			[IRDescription("Info Timeout")]
			InfoTimeout,
			[IRDescription("Initial State")]
			InitialState,
			[IRDescription("No Module")]
			NoModule,
			[IRDescription("Tx Fail")]
			TxFail,
			[IRDescription("Aborted")]
			Aborted,
			[IRDescription("Unknown Result")]
			UnknownResult,
			[IRDescription("Erase Timeout")]
			EraseTimeout,
			[IRDescription("Wrong State")]
			WrongState,
			[IRDescription("Reboot Timeout")]
			RebootTimeout,
			[IRDescription("Illegal State")]
			IllegalState,
			[IRDescription("Illegal File")]
			IllegalFile,
			[IRDescription("File Read Fail")]
			FileReadFail,
			[IRDescription("Timeout")]
			Timeout,
			/// <summary>
			/// Complete is an alias of None with the same value 0, so a completed download reads as
			/// no error and FormatStatus adds no error text for it.
			/// </summary>
			Complete = None
		};

		// DownloadPercent
		[Column()]
		public Int32 DownloadPercent { get; set; }
		
		// DownloadedPackets
		[Column()]
		[ReadOnly(true), IRDisplayName("Downloaded Packets"), IRCategory("Extended status")]
		public UInt32 DownloadedPackets { get; set; }
		
		// MacAddress
		[Column()]
		[ReadOnly(true), IRDisplayName("MAC Address"), IRCategory("Extended status")]
		public String MacAddress { get; set; }
		
		// HardwareRevision
		[Column()]
		[ReadOnly(true), IRDisplayName("Hardware Revision"), IRCategory("Extended status")]
		public String HardwareRevision { get; set; }
		
		// SerialNumber
		[Column()]
		[ReadOnly(true), IRDisplayName("Serial Number"), Category("Extended status")]
		public String SerialNumber { get; set; }
		
		// FirmwareVersion
		[Column(FieldLength=32)]
		[ReadOnly(true), IRDisplayName("Current Firmware Version"), IRCategory("Extended status")]
		public String FirmwareVersion { get; set; }
		
		// AlternateFirmwareVersion
		[Column(FieldLength=32)]
		[ReadOnly(true), IRDisplayName("Alternate Version"), IRCategory("Extended status")]
		public String AlternateFirmwareVersion { get; set; }
	

		/// <summary>
		/// Red covers both the offline and the unlicensed case and takes priority, so an offline
		/// module at 50% gets no progress bar.
		/// </summary>
		public override StatusDisplayHint SummaryDisplayHint(Entity obj)
		{
			var hint = new StatusDisplayHint();

			// Show module as red if not present or unlicensed
			if (!PresentOnBus || !Licensed)
			{
				hint.Intensity = StatusIntensity.Red;
			}
			else
			{
				// If a firmware update is in progress show a progress bar on the tile
				int percent = DownloadPercent;
				// Only 1 to 99 counts as in progress; 0 (not started) and 100 (finished) leave
				// PercentComplete unset.
				if ((percent >= 1 && percent <= 99))
				{
					hint.PercentComplete = DownloadPercent;
				}
			}

			return hint;
		}

		protected override string FormatStatus()
		{
			// An unsaved object with no ID has nothing to describe yet.
			if (ID == 0 && IsNew())
				return "";

			// Get the type of module from the object id
			var moduleType = NaturalKey.GetModuleType(ID);

			// Create a string with the status of the module
			var s = PresentOnBus ? TS.Translate("Present") : TS.Translate("Offline");

			// If it is a control module include some more information
			if (moduleType == ModuleType.ControlModule)
			{
				// For a control module that is present, has no error and is downloading at 40%,
				// the parts chain to "Present - LAN Download 40%"; error text always comes before
				// state text.
				if (DownloadError != FirmwareUpdateError.None)
					s = s + " - " + EnumDescriptionTypeConverter.GetEnumDescription(DownloadError);
				
				if (DownloadState != FirmwareUpdateState.Idle)
					s = s + " - " + EnumDescriptionTypeConverter.GetEnumDescription(DownloadState);

				if (DownloadState == FirmwareUpdateState.Downloading)
					s = s + $" {DownloadPercent}%";
			}

			return s;
		}

		protected override string FormatExtendedStatus()
		{
			if (ID == 0 && IsNew())
				return "";

			// Starts empty and only gets es appended, so the result equals es.
			var s = "";

			// Get what type of module we are dealing with
			var moduleType = NaturalKey.GetModuleType(ID);

			// This is in a seperate string for quick localization
			var es = String.Format(TS.Translate("{0}{1}{2}{3}{4}{5}{6}{7}"),
					Licensed ? "" : TS.Translate(" (Unlicensed)"),
					Disabled ? TS.Translate(" (Disabled)") : "",
					Secured || moduleType == ModuleType.ControlModule ? "" : TS.Translate(" (Unsecured)"),
					HardwareRevision,
					PowerSupply1Present ? TS.Translate(" (Power Supply)") : "",
					SaveInfo ? TS.Translate(" (Saving Info)") : "",
					UpdateFirmware ? TS.Translate(" (Updating Firmware)") : "",
					FCastFBack ? TS.Translate(" (FCast Feedback)") : ""
					);

			s = s + es;

			return s;
		}
	}
}
