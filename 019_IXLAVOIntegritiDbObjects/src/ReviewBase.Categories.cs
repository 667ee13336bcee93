/*
 * Declares two enums nested in ReviewBase: the review Categories and the bit-flag
 * ClassificationFlags. Each member carries an IRDescription text. Both enums are bound to
 * EnumDescriptionTypeConverter through TypeConverterAttribute, so TypeDescriptor.GetConverter on
 * either enum type returns that converter. Categories is a plain enum numbered implicitly from
 * zero, with a CustomEnumSort attribute naming a preferred order for some of its members.
 * ClassificationFlags is a Flags enum whose members are single bits meant to be OR-ed together.
 * The file holds only these declarations, with no fields or methods.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System;
using System.Linq;
using System.ComponentModel;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.ORM.Criteria;
using PostSharp.Aspects.Advices;
using PostSharp.Extensibility;
using IXLAVO.ORM.Util;

namespace IXLAVO.Integriti.DbObjects
{
    public abstract partial class ReviewBase : IXLAVO.ORM.DBObject, ILocationProvider
    {
		#region Declarations
		/// <summary>
		/// The array lists Access, Intruder, Software, Controller, Integrations and Advanced, which
		/// are also the first six declared members (values 0 to 5); no later member is named in it.
		/// Because the parameter is an object array, the compiler accepts any value there, so the
		/// entries stay Categories members only by keeping them that way.
		/// </summary>
		[CustomEnumSort(new object[] { Categories.Access, Categories.Intruder, Categories.Software, Categories.Controller, Categories.Integrations, Categories.Advanced })]
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum Categories
		{
			// Members take implicit values from 0 in declaration order (Access 0, Intruder 1,
			// Software 2, and so on). Inserting, removing or reordering a member therefore shifts
			// the number of every member after it, and only appending at the end keeps existing
			// values unchanged. Count is an ordinary category with the text "Count", not the
			// number of members, since it sits in the middle of the list. The closing group from
			// AlarmUnacknowledged to Interactive carries no IRDescription, unlike every member
			// declared before it.
			[IRDescription("Access")]
			Access,	 			// For Credential access events
            [IRDescription("Intruder")]
            Intruder,           // For Area activities (arm/disarm/input changes)
            [IRDescription("Software")]
			Software,			// For app aspects/options
			[IRDescription("Controller")]
			Controller,			// For controller stuff (comms)
			[IRDescription("Integrations")]
			Integrations,		// Only for Integrations
			[IRDescription("Advanced")]
			Advanced,			// Anything else goes into this category
			[IRDescription("XMIT")]
			Xmit,
            [IRDescription("CCTV Integration")]
            CCTV,
            [IRDescription("Intercom Integration")]
            Intercom,
            [IRDescription("3rd Party Integrations")] // This is for all the actual Controller Event logged from the Controller entity that originated from an ir connect integration
            GenericIntegrations, 
            [IRDescription("Persisted Connection")]
            PersistedConnection,
            [IRDescription("Device State")]
            IntegratedDeviceState,
            [IRDescription("Area Change")]
            AreaChange,
            [IRDescription("Xmit Area Change")]
            XmitAreaChange,
            [IRDescription("Arm")]
			Arm,
			[IRDescription("Disarm")]
			Disarm,
			[IRDescription("Automation")]
			Automation,
			[IRDescription("Errors")]
			Errors,
            [IRDescription("Access Denied")]
            AccessDenied,
            [IRDescription("Access Granted")]
            AccessGranted,
            [IRDescription("Access In")]
            AccessIn,
            [IRDescription("Access Out")]
            AccessOut,
            [IRDescription("Access Passback")]
            AccessPassback,
            [IRDescription("Alarm")]
            Alarm,
            [IRDescription("Alarm Restore")]
            AlarmRestore,
            [IRDescription("Card Info")]
            CardInfo,
            [IRDescription("Client Login")]
            ClientLogin,
            [IRDescription("Global State")]
            GlobalState,
            [IRDescription("Input Change")]
            InputChange,
            [IRDescription("Xmit Input Change")]
            XmitInputChange,
            [IRDescription("Isolate")]
            Isolate,
            [IRDescription("Zone Self Test Changed")]
            ZoneSelfTestChanged,
            [IRDescription("Unlicensed Input Changed")]
            UnlicensedInputChanged,
            [IRDescription("Connections")]
            Connections,
            [IRDescription("Door Event")]
            DoorEvent,
            [IRDescription("Door Unlocked")]
            DoorUnlocked,
            [IRDescription("Door Locked")]
            DoorLocked,
            [IRDescription("Door Timed")]
            DoorTimed,
            [IRDescription("Door Unnecessary")]
            DoorUnnecessary,
            [IRDescription("Door Refreshed")]
            DoorRefreshed,
            [IRDescription("Door Opened")]
            DoorOpened,
            [IRDescription("Unclassified")]
            Unclassified,
            [IRDescription("Error")]
            Error,
            [IRDescription("Unknown Event")]
            UnknownEvent,
            [IRDescription("User Event")]
            UserEvent,
            [IRDescription("Comms Task")]
            CommsTask,
            [IRDescription("RTOS")]
            RTOS,
            [IRDescription("Lift")]
            Lift,
            [IRDescription("Lift Call")]
            LiftCall,
            [IRDescription("Lift Enable")]
            LiftEnable,
            [IRDescription("Lift Button")]
            LiftButton,
            [IRDescription("Floor Change")]
            FloorChange,
            [IRDescription("Module Event")]
            ModuleEvent,
            [IRDescription("Module Extras")]
            ModuleExtras,
            [IRDescription("EN50131")]
            EN50131,
            [IRDescription("Modem Manager")]
            ModemManager,
            [IRDescription("Timer")]
            Timer,
            [IRDescription("Aux Change")]
            AuxChange,
            [IRDescription("Siren")]
            Siren,
            [IRDescription("Count")]
            Count,
            [IRDescription("RF Remote")]
            RFRemote,
            [IRDescription("Firmware")]
            Firmware,
            [IRDescription("Macro")]
            Macro,
            [IRDescription("SIM Card")]
            SIMCard,
            [IRDescription("Log Input")]
            LogInput,
            [IRDescription("Salto")]
            Salto,
            [IRDescription("Power Supply")]
            PowerSupply,
            [IRDescription("PIN Change")]
            PINChange,
            [IRDescription("Web Server")]
            WebServer,
            [IRDescription("System Messages")]
            SystemMessage,
			[IRDescription("Locker Access")]
			LockerAccess,
			[IRDescription("Actions")]
			ScheduledTaskAction,
			[IRDescription("Cleanup Database Action")]
			CleanupDatabaseTaskAction,
			[IRDescription("Operator Action")]
			OperatorAction,
            [IRDescription("Communication Handler")]
            CommunicationHandler,
            [IRDescription("Status")]
            Status,
            [IRDescription("Elevator Interface")]
            LiftHLI,
            [IRDescription("Elevator Logger Interface")]
            LiftHLILogger,
            [IRDescription("Elevator User Sync Interface")]
            LiftHLIUserSync,
            [IRDescription("API")]
            API,
            [IRDescription("License Change")]
            LicenseChange,
            [IRDescription("User Expiry")]
            UserExpiry,
            [IRDescription("Advanced (Controller)")]
            ControllerAdvanced,
            [IRDescription("Video Analytics")]
            VideoAnalytics,
            [IRDescription("Audio Analytics")]
            AudioAnalytics,
            [IRDescription("Recording")]
            Recording,
            [IRDescription("Server Event")]
            ServerEvent,
            [IRDescription("Camera Event")]
            CameraEvent,
            [IRDescription("Intercom Point")]
            IntercomPoint,
            [IRDescription("Motion Detection")]
            MotionDetection,
            [IRDescription("Video Status")]
            VideoStatus,
            [IRDescription("Integration Event")]
            IntegrationEvent,
            [IRDescription("Integration Alarm")]
            IntegrationAlarm,
            [IRDescription("Intercom Call")]
            IntercomCall,
            [IRDescription("Intercom Announcement")]
            IntercomAnnouncement,
            [IRDescription("Intercom Door Event")]
            IntercomDoorEvent,
            [IRDescription("Generic")]
            IntegrationsGeneric, // This is an actual Event only for IXLAVO Connect level events and not actual Controller Events that were logged by an IXLAVO Connect Review
            [IRDescription("License Plate Recognition")]
            LicensePlateRecognition,
            [IRDescription("Intercom State")]
            IntercomState,
            [IRDescription("Intercom Event")]
            IntercomEvent,
			[IRDescription("Credentials")]
			Credentials,
			[IRDescription("Expiring Credential")]
			ExpiringCredential,
			[IRDescription("Temporary Credential")]
			TemporaryCredential,
			[IRDescription("Inactive Credential Use")]
			InactiveCredentialUse,
			[IRDescription("Entity Change")]
			EntityChange,
			[IRDescription("RTLS Integration")]
			RTLSEvent,
			[IRDescription("Door Schedule")]
			DoorSchedule,
			[IRDescription("Keylocker Event")]
            KeylockerEvent,
			[IRDescription("Keylocker Alarm")]
			KeylockerAlarm,
			[IRDescription("Entity Sync Integration")]
			EntitySyncIntegration,
			[IRDescription("Keylocker Integration")]
			KeylockerIntegration,
			[IRDescription("Biometric Integration")]
			BiometricIntegration,
			[IRDescription("Integration State")]
			IntegrationState,
			[IRDescription("Biometric Verification")]
			BiometricVerification,
			[IRDescription("Biometric Door Event")]
			BiometricDoorEvent,
			[IRDescription("Device Changed")]
			DeviceChange,
			[IRDescription("Anti-Passback Rule Event")]
			Antipassback,
            [IRDescription("Radar Integration")]
            Radar,
            [IRDescription("Integration Sensor Event")]
            IntegrationSensorEvent,
            [IRDescription("Mobile Credential Event")]
            MobileCredentialEvent,
            [IRDescription("Mobile Credential Invitation Sent")]
            MobileCredentialInviteSent,
            [IRDescription("Mobile Credential Invitation Accepted")]
            MobileCredentialInviteAccepted,
            [IRDescription("IXLAVO Connect Integration API Service Event")]
            SkycommandIntegrationAPIServiceEvent,
            [IRDescription("All Review Transitions")]
            AllReviewTransitions,

            // categories the review list (047 ReviewListView) colours its rows by
            AlarmUnacknowledged,
            Breached,
            AlarmActive,

            // the transitions an integrated device editor (047 IntegratedDeviceUserControl) offers a plug-in device
            IntegrationExternalDevice,

			// Category the integration alert source editor filters on
			Alerts,

			// the general and the interactive review lists of the System Designer's default layout (054 ReviewDockingLayout)
			General,
			Interactive
        }

		/// <summary>
		/// Flags lets values be combined with bitwise OR and tested with &amp; or HasFlag. Each
		/// member is a distinct power of two, from 1 (bit 0) up to 8388608 (bit 23), so no two
		/// overlap. For example InputReview | UserReview is 5, and its ToString gives "InputReview,
		/// UserReview". No member has the value 0, so an empty combination prints as "0".
		/// </summary>
		[Flags]
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum ClassificationFlags
		{
			/// <summary>
			/// Bit 0. InputReview through General occupy bits 0 to 7, so any value below 256 can
			/// hold only these eight, and all eight together make 255.
			/// </summary>
			[IRDescription("Input Review")]
			InputReview = 1,
			[IRDescription("Area Review")]
			AreaReview = 2,
			[IRDescription("User Review")]
			UserReview = 4,
			/// <summary>
			/// Testing membership uses the bit: (flags &amp; CommsReview) != 0 is true for 8, 9 or
			/// 255 but false for 7, which holds only bits 0 to 2.
			/// </summary>
			[IRDescription("Comms Review")]
			CommsReview = 8,
			[IRDescription("Isolate Review")]
			IsolateReview = 16,
			[IRDescription("Module Review")]
			ModuleReview = 32,
			[IRDescription("Siren Review")]
			SirenReview = 64,
			[IRDescription("General")]
			General = 128,
			[IRDescription("GeneralVariableReview")]
			G_varReview = 256,
			[IRDescription("General Timer")]
            G_timerReview = 512,
			/// <summary>
			/// From InputReview on, each member doubles the previous one, with Aux at 1024 (bit
			/// 10). A new member would take 16777216 (bit 24), and the underlying int leaves room
			/// up to bit 30 before the sign bit.
			/// </summary>
			[IRDescription("Aux")]
			Aux = 1024,
			[IRDescription("Door")]
			Door = 2048,
			[IRDescription("Rtos")]
			Rtos = 4096,
			[IRDescription("Area Timer")]
			Atimer = 8192,
			[IRDescription("Card Info")]
			Cinfo = 16384,
			[IRDescription("Message Ack")]
			Msgack = 32768,
			[IRDescription("Time Period")]
			Tperiod = 65536,
			/// <summary>
			/// Holiday is 131072, that is 1 &lt;&lt; 17. A combination such as Tperiod | Holiday |
			/// Schedule is 65536 + 131072 + 262144 = 458752, and each of the three bits can still
			/// be tested on its own.
			/// </summary>
			[IRDescription("Holiday")]
			Holiday = 131072,
			[IRDescription("Schedule")]
			Schedule = 262144,
			[IRDescription("Debug")]
			Debug = 524288,
			[IRDescription("Air Conditioning")]
			Aircon = 1048576,
			[IRDescription("Area Count")]
			Acount = 2097152,
			[IRDescription("I Count")]
			Icount = 4194304,
			/// <summary>
			/// Rfinfo, 8388608 = 1 &lt;&lt; 23, is the highest bit in use. OR-ing all 24 members
			/// gives 16777215, which is 2^24 − 1.
			/// </summary>
			[IRDescription("RF Info")]
			Rfinfo = 8388608
		}
		#endregion
	}
}
