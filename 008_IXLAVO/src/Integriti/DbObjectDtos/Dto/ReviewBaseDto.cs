/*
 * ReviewBaseDto is a data carrier for one record. It derives from DBObjectDto and keeps ids, text,
 * controller details, three timestamps, five entity ids, two untyped objects, a byte payload and
 * an analog value, each behind a get/set property with no checks or side effects. Nested enums
 * supply the numeric codes stored in Classification, Level, Priority, Type and Transition, and
 * there is also a Categories list. Several of those enums give more than one name to the same
 * number, so the numbers, not the names, are what a stored value keeps. Properties can be set in
 * any order, and nothing here keeps related fields in step, such as the two delay forms or the
 * local and UTC times.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    using System;

    
    /// <summary>
    /// Adds no logic beyond field storage. Every value it declares comes from a property setter or
    /// stays at its CLR default, so code filling the DTO decides which members are meaningful.
    /// </summary>
    public class ReviewBaseDto : DBObjectDto
    {
        
        /// <summary>
        /// A long identifier kept apart from the Guid in id. The class never relates the two, so
        /// setting one leaves the other as it was. It starts at 0.
        /// </summary>
        private long databaseID;
        
        /// <summary>
        /// The Guid identity stays at its default until ID is assigned, because nothing in this
        /// class generates a Guid.
        /// </summary>
        private global::System.Guid id;
        
        /// <summary>
        /// Null until Text is set. The getter hands back whatever reference was stored, so readers
        /// must allow for null as well as an empty string.
        /// </summary>
        private string text;
        
        /// <summary>
        /// A long id with no link to any of the five entity id slots. It is 0 when never assigned.
        /// </summary>
        private long actor_ID;
        
        /// <summary>
        /// Held as int while Actor_ID and the entity ids are long, so copying an id between them
        /// needs an explicit narrowing cast.
        /// </summary>
        private int controllerSiteID;
        
        /// <summary>
        /// Stored apart from ControllerSiteID, ControllerName and ControllerSN. The DTO does not
        /// check that these four describe the same controller.
        /// </summary>
        private int controller_ID;
        
        /// <summary>
        /// Null until set. It is kept independently of controllerName, even though both are plain
        /// strings.
        /// </summary>
        private string sourceName;
        
        /// <summary>
        /// Null until set. Changing Controller_ID does not refresh it.
        /// </summary>
        private string controllerName;
        
        /// <summary>
        /// The delay as a whole number of seconds. The text form lives in transmissionDelay and
        /// neither is derived from the other, so a writer that sets only one leaves the other at 0
        /// or null.
        /// </summary>
        private int transmissionDelaySecs;
        
        /// <summary>
        /// The text form of the delay. It is never parsed here, so its content can disagree with
        /// transmissionDelaySecs without anything noticing.
        /// </summary>
        private string transmissionDelay;
        
        /// <summary>
        /// Kept as a string, so leading zeros or letters survive exactly as the caller supplied
        /// them.
        /// </summary>
        private string controllerSN;
        
        /// <summary>
        /// A long value, 0 until set. No uniqueness across instances is enforced.
        /// </summary>
        private long record;
        
        /// <summary>
        /// Holds the local generation time exactly as passed, including its DateTimeKind. It is
        /// never converted to or from utcTimeGenerated.
        /// </summary>
        private global::System.DateTime localTimeGenerated;
        
        /// <summary>
        /// The setter does not check that the Kind is Utc. A local or Unspecified time assigned
        /// here stays that way.
        /// </summary>
        private global::System.DateTime utcTimeGenerated;
        
        /// <summary>
        /// Kept apart from utcTimeGenerated, and no gap between them is computed. A generated
        /// 10:00:00 and an inserted 10:00:05 simply sit side by side.
        /// </summary>
        private global::System.DateTime utcTimeInserted;
        
        /// <summary>
        /// Holds a combination of ClassificationFlags bits. It starts at 0, which matches no named
        /// flag.
        /// </summary>
        private ReviewBaseDto.ClassificationFlags classification;
        
        /// <summary>
        /// Starts at 0, which is Everyone, a value it shares with Critical and CRITICAL. An unset
        /// level cannot be told apart from one set to Critical.
        /// </summary>
        private ReviewBaseDto.Levels level;
        
        /// <summary>
        /// Starts at Priorities.None, the 0 member.
        /// </summary>
        private ReviewBaseDto.Priorities priority;
        
        /// <summary>
        /// The default of 0 is RTOSGeneral, not ReviewTypes.None (9999999). An instance whose Type
        /// was never set therefore reads as RTOSGeneral.
        /// </summary>
        private ReviewBaseDto.ReviewTypes type;
        
        /// <summary>
        /// The first of five numbered long entity slots. None is required, each starts at 0, and
        /// the class sets no rule on which entity goes in which slot.
        /// </summary>
        private long entity_1_ID;
        
        private long entity_2_ID;
        
        private long entity_3_ID;
        
        private long entity_4_ID;
        
        private long entity_5_ID;
        
        /// <summary>
        /// Typed as object, so it can hold any reference or a boxed value. Assigning an int boxes a
        /// copy, and reading it back needs a cast or a type test.
        /// </summary>
        private object object_1;
        
        /// <summary>
        /// Independent of object_1, and neither has any type rule placed on it.
        /// </summary>
        private object object_2;
        
        /// <summary>
        /// The array reference is stored as given. The DTO and the caller share one array, so later
        /// writes through either side show up through Data.
        /// </summary>
        private byte[] data;
        
        /// <summary>
        /// Starts at Transitions.None (0).
        /// </summary>
        private ReviewBaseDto.Transitions transition;
        
        /// <summary>
        /// Starts at 0.0, so an explicit zero reading cannot be told apart from a value that was
        /// never set.
        /// </summary>
        private double analogValue;
        
        /// <summary>
        /// Runs no code of its own. DBObjectDto's parameterless constructor runs first, then every
        /// field here keeps its default: numbers 0, strings, object and array slots null, and enums
        /// at 0.
        /// </summary>
        public ReviewBaseDto()
        {
        }
        
        /// <summary>
        /// A straight pass-through to databaseID that accepts any long, including 0 and negative
        /// values.
        /// </summary>
        public long DatabaseID
        {
            get
            {
                return this.databaseID;
            }
            set
            {
                this.databaseID = value;
            }
        }
        
        /// <summary>
        /// Guid is a struct, so the getter returns a copy. Changing that copy does not alter the
        /// DTO.
        /// </summary>
        public global::System.Guid ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        
        /// <summary>
        /// Accepts null or empty strings without complaint. Trimming or limits, if wanted, belong
        /// to the code that fills the DTO.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
        
        /// <summary>
        /// Has no tie to the Entity_n_ID slots, so the same id may appear in both places.
        /// </summary>
        public long Actor_ID
        {
            get
            {
                return this.actor_ID;
            }
            set
            {
                this.actor_ID = value;
            }
        }
        
        /// <summary>
        /// No range check is made, so a negative or zero site id is stored as given.
        /// </summary>
        public int ControllerSiteID
        {
            get
            {
                return this.controllerSiteID;
            }
            set
            {
                this.controllerSiteID = value;
            }
        }
        
        /// <summary>
        /// Setting this does not touch ControllerName, ControllerSN or ControllerSiteID.
        /// </summary>
        public int Controller_ID
        {
            get
            {
                return this.controller_ID;
            }
            set
            {
                this.controller_ID = value;
            }
        }
        
        /// <summary>
        /// Any string or null is stored unchanged, with no length limit or normalisation.
        /// </summary>
        public string SourceName
        {
            get
            {
                return this.sourceName;
            }
            set
            {
                this.sourceName = value;
            }
        }
        
        /// <summary>
        /// Stored unchanged; nothing here looks it up from Controller_ID.
        /// </summary>
        public string ControllerName
        {
            get
            {
                return this.controllerName;
            }
            set
            {
                this.controllerName = value;
            }
        }
        
        /// <summary>
        /// Assigning 90 stores 90 and leaves TransmissionDelay as it was. No text form is produced
        /// from the number.
        /// </summary>
        public int TransmissionDelaySecs
        {
            get
            {
                return this.transmissionDelaySecs;
            }
            set
            {
                this.transmissionDelaySecs = value;
            }
        }
        
        /// <summary>
        /// Free text that is not parsed, so it may state a different delay than
        /// TransmissionDelaySecs.
        /// </summary>
        public string TransmissionDelay
        {
            get
            {
                return this.transmissionDelay;
            }
            set
            {
                this.transmissionDelay = value;
            }
        }
        
        /// <summary>
        /// Returns the stored string reference as is; the serial is not validated for format.
        /// </summary>
        public string ControllerSN
        {
            get
            {
                return this.controllerSN;
            }
            set
            {
                this.controllerSN = value;
            }
        }
        
        /// <summary>
        /// Reads back exactly the long that was last assigned, 0 before any assignment.
        /// </summary>
        public long Record
        {
            get
            {
                return this.record;
            }
            set
            {
                this.record = value;
            }
        }
        
        /// <summary>
        /// Reading before any assignment yields DateTime.MinValue.
        /// </summary>
        public global::System.DateTime LocalTimeGenerated
        {
            get
            {
                return this.localTimeGenerated;
            }
            set
            {
                this.localTimeGenerated = value;
            }
        }
        
        /// <summary>
        /// Returns the stored value with its original Kind. No ToUniversalTime or ToLocalTime call
        /// happens on either side.
        /// </summary>
        public global::System.DateTime UTCTimeGenerated
        {
            get
            {
                return this.utcTimeGenerated;
            }
            set
            {
                this.utcTimeGenerated = value;
            }
        }
        
        /// <summary>
        /// Independent of both generation times. An insert time earlier than the generated time is
        /// stored without objection.
        /// </summary>
        public global::System.DateTime UTCTimeInserted
        {
            get
            {
                return this.utcTimeInserted;
            }
            set
            {
                this.utcTimeInserted = value;
            }
        }
        
        /// <summary>
        /// Takes any int-backed value, including bit combinations and unnamed bits. For example,
        /// (ClassificationFlags)3 holds InputReview and AreaReview together.
        /// </summary>
        public ReviewBaseDto.ClassificationFlags Classification
        {
            get
            {
                return this.classification;
            }
            set
            {
                this.classification = value;
            }
        }
        
        /// <summary>
        /// Because of the aliases in Levels, assigning Levels.Warning and reading it back yields a
        /// value equal to SimpleUser and to Error.
        /// </summary>
        public ReviewBaseDto.Levels Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }
        
        /// <summary>
        /// Any byte can be cast in. A value such as 9, above Priority8, is stored even though no
        /// member names it.
        /// </summary>
        public ReviewBaseDto.Priorities Priority
        {
            get
            {
                return this.priority;
            }
            set
            {
                this.priority = value;
            }
        }
        
        /// <summary>
        /// Takes the ReviewTypes value directly. No check ties it to Transition, although both
        /// enums reuse some of the same names.
        /// </summary>
        public ReviewBaseDto.ReviewTypes Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        
        /// <summary>
        /// Entity_1_ID through Entity_5_ID are five identical long slots. Which entity each carries
        /// is decided by the code that fills the DTO.
        /// </summary>
        public long Entity_1_ID
        {
            get
            {
                return this.entity_1_ID;
            }
            set
            {
                this.entity_1_ID = value;
            }
        }
        
        public long Entity_2_ID
        {
            get
            {
                return this.entity_2_ID;
            }
            set
            {
                this.entity_2_ID = value;
            }
        }
        
        public long Entity_3_ID
        {
            get
            {
                return this.entity_3_ID;
            }
            set
            {
                this.entity_3_ID = value;
            }
        }
        
        public long Entity_4_ID
        {
            get
            {
                return this.entity_4_ID;
            }
            set
            {
                this.entity_4_ID = value;
            }
        }
        
        public long Entity_5_ID
        {
            get
            {
                return this.entity_5_ID;
            }
            set
            {
                this.entity_5_ID = value;
            }
        }
        
        /// <summary>
        /// Stores and returns the same reference. Mutating a reference-type object obtained here
        /// changes what the DTO holds.
        /// </summary>
        public object Object_1
        {
            get
            {
                return this.object_1;
            }
            set
            {
                this.object_1 = value;
            }
        }
        
        /// <summary>
        /// Same pass-through behaviour as Object_1, on its own field.
        /// </summary>
        public object Object_2
        {
            get
            {
                return this.object_2;
            }
            set
            {
                this.object_2 = value;
            }
        }
        
        /// <summary>
        /// The getter gives the live array, not a copy. A caller that needs an independent buffer
        /// must clone it before changing it.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }
        
        /// <summary>
        /// Stores the Transitions number. Reading it back by name can show an alias, for example 12
        /// may print as DoorUnlock or DoorUnlocked.
        /// </summary>
        public ReviewBaseDto.Transitions Transition
        {
            get
            {
                return this.transition;
            }
            set
            {
                this.transition = value;
            }
        }
        
        /// <summary>
        /// A double pass-through, so NaN and infinities are stored as given.
        /// </summary>
        public double AnalogValue
        {
            get
            {
                return this.analogValue;
            }
            set
            {
                this.analogValue = value;
            }
        }
        
        /// <summary>
        /// Int-backed and numbered 0 to 117 with no gaps, giving 118 members where each value has a
        /// single name.
        /// </summary>
        public enum Categories : int
        {
            
            /// <summary>
            /// As value 0, this is what an unassigned Categories variable reads as.
            /// </summary>
            Access = 0,
            
            Intruder = 1,
            
            Software = 2,
            
            Controller = 3,
            
            Integrations = 4,
            
            Advanced = 5,
            
            Xmit = 6,
            
            CCTV = 7,
            
            Intercom = 8,
            
            GenericIntegrations = 9,
            
            PersistedConnection = 10,
            
            IntegratedDeviceState = 11,
            
            AreaChange = 12,
            
            XmitAreaChange = 13,
            
            Arm = 14,
            
            Disarm = 15,
            
            Automation = 16,
            
            Errors = 17,
            
            AccessDenied = 18,
            
            AccessGranted = 19,
            
            AccessIn = 20,
            
            AccessOut = 21,
            
            AccessPassback = 22,
            
            Alarm = 23,
            
            AlarmRestore = 24,
            
            CardInfo = 25,
            
            ClientLogin = 26,
            
            GlobalState = 27,
            
            InputChange = 28,
            
            XmitInputChange = 29,
            
            Isolate = 30,
            
            ZoneSelfTestChanged = 31,
            
            UnlicensedInputChanged = 32,
            
            Connections = 33,
            
            DoorEvent = 34,
            
            DoorUnlocked = 35,
            
            DoorLocked = 36,
            
            DoorTimed = 37,
            
            DoorUnnecessary = 38,
            
            DoorRefreshed = 39,
            
            DoorOpened = 40,
            
            Unclassified = 41,
            
            Error = 42,
            
            UnknownEvent = 43,
            
            UserEvent = 44,
            
            CommsTask = 45,
            
            RTOS = 46,
            
            Lift = 47,
            
            LiftCall = 48,
            
            LiftEnable = 49,
            
            LiftButton = 50,
            
            FloorChange = 51,
            
            ModuleEvent = 52,
            
            ModuleExtras = 53,
            
            EN50131 = 54,
            
            ModemManager = 55,
            
            Timer = 56,
            
            AuxChange = 57,
            
            Siren = 58,
            
            /// <summary>
            /// Count is an ordinary category at 59, not the number of members. Using it as a loop
            /// bound would stop before RFRemote (60) and every member after it.
            /// </summary>
            Count = 59,
            
            RFRemote = 60,
            
            Firmware = 61,
            
            Macro = 62,
            
            SIMCard = 63,
            
            LogInput = 64,
            
            Salto = 65,
            
            PowerSupply = 66,
            
            PINChange = 67,
            
            WebServer = 68,
            
            SystemMessage = 69,
            
            LockerAccess = 70,
            
            ScheduledTaskAction = 71,
            
            CleanupDatabaseTaskAction = 72,
            
            OperatorAction = 73,
            
            CommunicationHandler = 74,
            
            Status = 75,
            
            LiftHLI = 76,
            
            LiftHLILogger = 77,
            
            LiftHLIUserSync = 78,
            
            API = 79,
            
            LicenseChange = 80,
            
            UserExpiry = 81,
            
            ControllerAdvanced = 82,
            
            VideoAnalytics = 83,
            
            AudioAnalytics = 84,
            
            Recording = 85,
            
            ServerEvent = 86,
            
            CameraEvent = 87,
            
            IntercomPoint = 88,
            
            MotionDetection = 89,
            
            VideoStatus = 90,
            
            IntegrationEvent = 91,
            
            IntegrationAlarm = 92,
            
            IntercomCall = 93,
            
            IntercomAnnouncement = 94,
            
            IntercomDoorEvent = 95,
            
            IntegrationsGeneric = 96,
            
            LicensePlateRecognition = 97,
            
            IntercomState = 98,
            
            IntercomEvent = 99,
            
            Credentials = 100,
            
            ExpiringCredential = 101,
            
            TemporaryCredential = 102,
            
            InactiveCredentialUse = 103,
            
            EntityChange = 104,
            
            RTLSEvent = 105,
            
            DoorSchedule = 106,
            
            KeylockerEvent = 107,
            
            KeylockerAlarm = 108,
            
            EntitySyncIntegration = 109,
            
            KeylockerIntegration = 110,
            
            BiometricIntegration = 111,
            
            IntegrationState = 112,
            
            BiometricVerification = 113,
            
            BiometricDoorEvent = 114,
            
            DeviceChange = 115,
            
            Antipassback = 116,
            
            /// <summary>
            /// The highest value, 117. A category appended after it would take 118.
            /// </summary>
            SkytunnelAliasBasedServiceEvent = 117,
        }
        
        /// <summary>
        /// Each member is a distinct power of two from 1 (2^0) to 8388608 (2^23), 24 in all, so
        /// members combine with | and test with &amp;. InputReview | Door is 1 | 2048 = 2049; (2049
        /// &amp; Door) != 0 holds while (2049 &amp; AreaReview) == 0. No [Flags] attribute is
        /// applied, so ToString on 2049 returns "2049" rather than a list of names, while HasFlag
        /// still tests the bits.
        /// </summary>
        public enum ClassificationFlags : int
        {
            
            /// <summary>
            /// There is no zero member, so a cleared Classification has no name and prints as "0".
            /// </summary>
            InputReview = 1,
            
            AreaReview = 2,
            
            UserReview = 4,
            
            CommsReview = 8,
            
            IsolateReview = 16,
            
            ModuleReview = 32,
            
            SirenReview = 64,
            
            General = 128,
            
            G_varReview = 256,
            
            G_timerReview = 512,
            
            Aux = 1024,
            
            Door = 2048,
            
            Rtos = 4096,
            
            Atimer = 8192,
            
            Cinfo = 16384,
            
            Msgack = 32768,
            
            Tperiod = 65536,
            
            Holiday = 131072,
            
            Schedule = 262144,
            
            Debug = 524288,
            
            Aircon = 1048576,
            
            Acount = 2097152,
            
            Icount = 4194304,
            
            /// <summary>
            /// The highest bit in use. The next free bit is 16777216 (2^24), and bits up to 2^30
            /// still fit the int backing before the sign bit.
            /// </summary>
            Rfinfo = 8388608,
        }
        
        /// <summary>
        /// Byte-backed, with seven base values from Everyone (0) to DorteVio (6), then 22 aliases
        /// that reuse them.
        /// </summary>
        public enum Levels : byte
        {
            
            Everyone = 0,
            
            SimpleUser = 1,
            
            User = 2,
            
            UserDetailed = 3,
            
            Installer = 4,
            
            InstallerDetailed = 5,
            
            DorteVio = 6,
            /// <summary>
            /// From here each member is an alias that adds a name, not a value. Levels.Info ==
            /// Levels.User is true, and a switch cannot have separate case labels for both.
            /// Enum.Parse("Verbose") gives 6, while ToString on 6 may return any of DorteVio,
            /// Debug, Trace, Verbose or Level6, and which one is not specified.
            /// </summary>
            INF = User,
            Info = User,
            Information = User,
            /// <summary>
            /// Warning and Error both collapse to SimpleUser (1), so once stored the two cannot be
            /// told apart.
            /// </summary>
            Warning = SimpleUser,
            Error = SimpleUser,
            /// <summary>
            /// Equal to Everyone (0), which is also the default of a Levels field.
            /// </summary>
            Critical = Everyone,
            Debug = DorteVio,
            Standard = User,
            Normal = User,
            Trace = DorteVio,
            Verbose = DorteVio,
            /// <summary>
            /// The LevelN aliases equal their number: Level3 = 3, Level5 = 5, Level6 = 6. There are
            /// no Level0, Level1, Level2 or Level4 names.
            /// </summary>
            Level3 = UserDetailed,
            Level5 = InstallerDetailed,
            Level6 = DorteVio,
            /// <summary>
            /// Upper-case twins of Critical and Error exist as separate names with the same values,
            /// so a case-sensitive Enum.Parse accepts both spellings.
            /// </summary>
            CRITICAL = Everyone,
            ERROR = SimpleUser,
            Warn = SimpleUser,
            /// <summary>
            /// High, Warn and ThresholdWarning join Warning and Error at SimpleUser (1), giving
            /// that value seven names in total.
            /// </summary>
            High = SimpleUser,
            CLIENT = User,
            ThresholdWarning = SimpleUser,
            Local = User,
            /// <summary>
            /// Equal to InstallerDetailed (5), the same value as Level5.
            /// </summary>
            Diagnostics = InstallerDetailed,
        }
        
        /// <summary>
        /// Byte-backed: None (0), then Priority1 to Priority8, whose values equal their digit. So
        /// (int)Priorities.Priority3 is 3 and (Priorities)3 is Priority3.
        /// </summary>
        public enum Priorities : byte
        {
            
            /// <summary>
            /// Value 0, so it is the default of every Priorities field.
            /// </summary>
            None = 0,
            
            Priority1 = 1,
            
            Priority2 = 2,
            
            Priority3 = 3,
            
            Priority4 = 4,
            
            Priority5 = 5,
            
            Priority6 = 6,
            
            Priority7 = 7,
            
            /// <summary>
            /// The highest named value. The byte backing lets 9 to 255 be stored unnamed.
            /// </summary>
            Priority8 = 8,
        }
        
        /// <summary>
        /// Int-backed in three ranges: 0 to 83 with no gaps, 1000 to 1026 with no gaps, and None
        /// alone at 9999999.
        /// </summary>
        public enum ReviewTypes : int
        {
            
            /// <summary>
            /// As value 0, this, rather than None, is the default of a ReviewTypes field.
            /// </summary>
            RTOSGeneral = 0,
            
            ProcessError = 1,
            
            SoftwareInfo = 2,
            
            SoftwareError = 3,
            
            PowerupMessage = 4,
            
            CommsEvent = 5,
            
            UserAccess = 6,
            
            CardInfo = 7,
            
            ActionProcessing = 8,
            
            ModemManager = 9,
            
            InputChange = 10,
            
            XmitInputChg = 11,
            
            XmitAreaChg = 12,
            
            Isolate = 13,
            
            SingleAuxChange = 14,
            
            ModuleAuxChange = 15,
            
            AreaChange = 16,
            
            MessageAcknowledgement = 17,
            
            TimerEvent = 18,
            
            GeneralTimerChange = 19,
            
            GeneralVariableChange = 20,
            
            AirconChange = 21,
            
            SirenEvent = 22,
            
            ModuleEvent = 23,
            
            DoorEvent = 24,
            
            AreaCount = 25,
            
            TimePeriodStateChange = 26,
            
            ScheduleChanged = 27,
            
            ParameterBasedText1 = 28,
            
            ParameterBasedText2 = 29,
            
            ParameterBasedText3 = 30,
            
            MiscTimer = 31,
            
            SysTimeChange = 32,
            
            TimeZoneChanged = 33,
            
            HolidayChanged = 34,
            
            RFZone = 35,
            
            RFRemote = 36,
            
            ParadoxRTX = 37,
            
            CountChanged = 38,
            
            LANEvent = 39,
            
            ZoneSelfTestChanged = 40,
            
            ModuleInfo = 41,
            
            UnibusModuleInfo = 42,
            
            ModuleFirmwareUpdate = 43,
            
            WalkTest = 44,
            
            BatteryTest = 45,
            
            RTOSImportantSoftwareInfo = 46,
            
            MacroChange = 47,
            
            SimCard = 48,
            
            ModuleEventsExtras = 49,
            
            LogInput = 50,
            
            LiftEnables = 51,
            
            LiftButtonFeedback = 52,
            
            FloorChanges = 53,
            
            UnlicensedInputChange = 54,
            
            HistoricAccess = 55,
            
            BackupCards = 56,
            
            Salto = 57,
            
            PowerSupplyMessages = 58,
            
            GrantAmnesty = 59,
            
            EN50131 = 60,
            
            PinChanged = 61,
            
            CGI = 62,
            
            DoorSetup = 63,
            
            /// <summary>
            /// The same name appears in Transitions at 20058, so casting 64 across the two enums
            /// lands on Integration_ or other unrelated members, not on this one.
            /// </summary>
            AreaInputProcessingCount = 64,
            
            SystemMessage = 65,
            
            XmitInputChg2 = 66,
            
            P2PAlarmAck = 67,
            
            OSDPInfo = 68,
            
            CallFloorOnLift = 69,
            
            AlogAuxChange = 70,
            
            ReviewFromAnotherSystem = 71,
            
            SkytunnelService = 72,
            
            LicenseUsage = 73,
            
            PeerReview = 74,
            
            LocationChange = 75,
            
            UserCreateDelete = 76,
            
            LockerAccess = 77,
            
            RfModuleSystemEvent = 78,
            
            LanDiagnosticMessage = 79,
            
            Elm2WireInfo = 80,
            
            AmnestyUser = 81,
            
            Licensed = 82,
            
            /// <summary>
            /// Last of the low range; the next free value there is 84.
            /// </summary>
            DOTLTone = 83,
            
            /// <summary>
            /// Members 1000 to 1021 share names with Transitions 58 to 79, except Middleware
            /// (1014), whose counterpart at 72 is named Integration. The numbers differ by 942, so
            /// a numeric cast does not carry the meaning: (Transitions)(int)ReviewTypes.ServerError
            /// is 1000, which is Unknown_ReviewType.
            /// </summary>
            ServerError = 1000,
            
            ReviewError = 1001,
            
            CRCError = 1002,
            
            UserExpiry = 1003,
            
            ScheduledTask = 1004,
            
            WellevioError = 1005,
            
            WellevioConnection = 1006,
            
            ExternalSystem = 1007,
            
            LicenseChange = 1008,
            
            CommandAck = 1009,
            
            FirmwareUpdate = 1010,
            
            DataSyncError = 1011,
            
            ClientCustom = 1012,
            
            DUIM = 1013,
            
            Middleware = 1014,
            
            API = 1015,
            
            ClientLogin = 1016,
            
            PinRevealed = 1017,
            
            LicenseViolation = 1018,
            
            SNMPTrap = 1019,
            
            OperatorAction = 1020,
            
            LicencePlateRecoginised = 1021,
            
            CommunicationHandler = 1022,
            
            Import = 1023,
            
            TimePeriodOverride = 1024,
            
            CredentialChange = 1025,
            
            /// <summary>
            /// Last of the 1000 range; the next free value is 1027.
            /// </summary>
            SoftwareEvent = 1026,
            
            /// <summary>
            /// Set far above both ranges, so new members below it do not collide. Because it is not
            /// 0, a default-valued field is not None.
            /// </summary>
            None = 9999999,
        }
        
        /// <summary>
        /// The numbers are grouped by block: 0–81 for core transitions, 1000–1029 for Unknown_
        /// values, 2000–2028 for general integration, 4000–4074 for camera and video, 6000–6040 for
        /// intercom, 8000–8085 for other integrations, and 20000 upward for the remaining
        /// transitions. Add new members to the block that matches them, at that block's next free
        /// number. Existing numbers must stay fixed, because a stored number maps back to its
        /// member only through these assignments.
        /// </summary>
        public enum Transitions : int
        {
            
            /// <summary>
            /// Zero, so a Transition field that was never set reads as None.
            /// </summary>
            None = 0,
            
            /// <summary>
            /// AreaArmed to AreaExitCancelled (1 to 10) have Xmit twins at 20207 to 20216 in the
            /// same order, each 20206 higher. For example, AreaDefered 5 matches XmitAreaDefered
            /// 20211.
            /// </summary>
            AreaArmed = 1,
            
            AreaDisArmed = 2,
            
            AreaArmed_24Hr = 3,
            
            AreaDisArmed_24Hr = 4,
            
            AreaDefered = 5,
            
            AreaAlreadyArmed = 6,
            
            AreaAlreadyDisArmed = 7,
            
            AreaAlreadyArmed_24Hr = 8,
            
            AreaAlreadyDisArmed_24Hr = 9,
            
            AreaExitCancelled = 10,
            
            /// <summary>
            /// Values 11 to 19 pair lock and unlock states with timed and refreshed forms.
            /// DoorTimedLockUnnecessary sits at 20032, not beside DoorTimedUnlockUnnecessary (19).
            /// </summary>
            DoorLock = 11,
            
            DoorUnlock = 12,
            
            DoorTimedLock = 13,
            
            DoorTimedUnlock = 14,
            
            DoorLockRefreshed = 15,
            
            DoorUnlockRefreshed = 16,
            
            DoorTimedLockRefreshed = 17,
            
            DoorTimedUnlockRefreshed = 18,
            
            DoorTimedUnlockUnnecessary = 19,
            
            DoorError = 20,
            
            /// <summary>
            /// Values 21 to 28 cover denied, granted and passback outcomes, alternating In then
            /// Out.
            /// </summary>
            UserDeniedIn = 21,
            
            UserDeniedOut = 22,
            
            UserGrantedIn = 23,
            
            UserGrantedOut = 24,
            
            UserDeniedPassbackIn = 25,
            
            UserDeniedPassbackOut = 26,
            
            UserGrantedPassbackIn = 27,
            
            UserGrantedPassbackOut = 28,
            
            /// <summary>
            /// The 16 GlobalState members (29 to 44) repeat in the same suffix order for Xmit (from
            /// 20217), Isolate (20233), ZST (20249) and UnlicensedInput (20265), each run 16 long.
            /// GlobalStateTamper 36 pairs with XmitStateTamper 20224, that is 36 + 20188. Their
            /// five None members sit apart at 20338 to 20342.
            /// </summary>
            GlobalStateAlarm = 29,
            
            GlobalStateMask = 30,
            
            GlobalStateOrient = 31,
            
            GlobalStateFault = 32,
            
            GlobalStateRange = 33,
            
            GlobalStateTamperl = 34,
            
            GlobalStateTamperh = 35,
            
            GlobalStateTamper = 36,
            
            GlobalStateZstFail = 37,
            
            GlobalStateLowBatt = 38,
            
            GlobalStateCryptFail = 39,
            
            GlobalStatePollFail = 40,
            
            GlobalStateSoaking = 41,
            
            GlobalStateSoakFail = 42,
            
            GlobalStateIsolate = 43,
            
            GlobalStateSealed = 44,
            
            /// <summary>
            /// Has a simulated counterpart, CardInfoSiteCodeSimulated, at 20379. CardInfoRaw (46)
            /// likewise pairs with CardInfoRawSimulated at 20055.
            /// </summary>
            CardInfoSiteCode = 45,
            
            CardInfoRaw = 46,
            
            ClientLoginAllowed = 47,
            
            ClientLogout = 48,
            
            ClientLoginDenied = 49,
            
            ControllerConnected = 50,
            
            ControllerDisconnected = 51,
            
            ModuleLost = 52,
            
            ModuleFound = 53,
            
            DoorResume = 54,
            
            DoorNotOpened = 55,
            
            DoorHandleOpen = 56,
            
            DoorNormalOpen = 57,
            
            /// <summary>
            /// Values 58 to 79 share names with ReviewTypes 1000 to 1021, with 72 called
            /// Integration here and Middleware there. Conversion between the two enums therefore
            /// has to go by name or an explicit map, not by number.
            /// </summary>
            ServerError = 58,
            
            ReviewError = 59,
            
            CRCError = 60,
            
            UserExpiry = 61,
            
            ScheduledTask = 62,
            
            WellevioError = 63,
            
            WellevioConnection = 64,
            
            ExternalSystem = 65,
            
            LicenseChange = 66,
            
            CommandAck = 67,
            
            FirmwareUpdate = 68,
            
            DataSyncError = 69,
            
            ClientCustom = 70,
            
            DUIM = 71,
            
            Integration = 72,
            
            API = 73,
            
            ClientLogin = 74,
            
            PinRevealed = 75,
            
            LicenseViolation = 76,
            
            SNMPTrap = 77,
            
            OperatorAction = 78,
            
            LicencePlateRecoginised = 79,
            
            /// <summary>
            /// UserActivityNonAccess and HistoricAccessNone close the core run at 81, so a new core
            /// member would take 82.
            /// </summary>
            UserActivityNonAccess = 80,
            
            HistoricAccessNone = 81,
            
            Unknown_ReviewType = 1000,
            
            Unknown_HistoricAccess = 1001,
            
            Unknown_AreaReview = 1002,
            
            Unknown_XmitAreaReview = 1003,
            
            Unknown_DoorReview = 1004,
            
            Unknown_CT = 1005,
            
            Unknown_ModuleReview = 1006,
            
            Unknown_ModuleExtras = 1007,
            
            Unknown_LiftEnable = 1008,
            
            Unknown_LiftButton = 1009,
            
            Unknown_EN50131 = 1010,
            
            Unknown_CardInfo = 1011,
            
            Unknown_Manager = 1012,
            
            Unknown_InputState = 1013,
            
            Unknown_XmitState = 1014,
            
            Unknown_XmitState2 = 1015,
            
            Unknown_IsolateState = 1016,
            
            Unknown_ZSTState = 1017,
            
            Unknown_UnlicensedInputState = 1018,
            
            Unknown_ATimer = 1019,
            
            Unknown_RFRemote = 1020,
            
            Unknown_LANEvent = 1021,
            
            Unknown_Firmware = 1022,
            
            Unknown_MacroControl = 1023,
            
            Unknow_SimCard = 1024,
            
            Unknown_Salto = 1025,
            
            Unknown_Power = 1026,
            
            Unknown_PinChange = 1027,
            
            Unknown_SystemMsg = 1028,
            
            /// <summary>
            /// Last of the Unknown_ run; the next free value in that block is 1030.
            /// </summary>
            Unknown_LockerAccess = 1029,
            
            /// <summary>
            /// The first value of the general integration block, which runs contiguously to 2027.
            /// Values 2028 to 3999 are unassigned.
            /// </summary>
            Integration_Unknown = 2000,
            
            Integration_PersistedConnectionStarted = 2001,
            
            Integration_PersistedConnectionFailed = 2002,
            
            Integration_PersistedConnectionStopped = 2003,
            
            Integration_PersistedConnectionLost = 2004,
            
            Integration_PersistedConnectionRestored = 2005,
            
            Integration_PersistedConnectionError = 2006,
            
            Integration_IntegrationInitialisation = 2007,
            
            Integration_IntegrationInitialisationFailed = 2008,
            
            Integration_Licensing = 2009,
            
            Integration_UnknownAlarm = 2010,
            
            Integration_UnknownEvent = 2011,
            
            Integration_UnknownInfo = 2012,
            
            Integration_Heartbeat = 2013,

            Integration_Normal = 2014,

            Integration_AlarmNoResponse = 2015,

            Integration_Fault = 2016,

            Integration_Activated = 2017,

            Integration_NormalFromTamper = 2018,

            Integration_Tamper = 2019,

            Integration_Active = 2020,

            Integration_Inactive = 2021,

            Integration_OutputActive = 2022,

            Integration_OutputInactive = 2023,

            /// <summary>
            /// A separate value from Integration_Heartbeat (2013), so the two are stored and
            /// compared as distinct transitions.
            /// </summary>
            Integration_HeartbeatV2 = 2024,

            Integration_DeviceOnline = 2025,

            Integration_DeviceOffline = 2026,

            Integration_DeviceDiscovered = 2027,
            
            /// <summary>
            /// Takes 2028, directly after Integration_DeviceDiscovered and without the Integration_
            /// prefix. The next new member of this block would go at 2029.
            /// </summary>
            SkycommandIntegration = 2028,
            
            /// <summary>
            /// The first value of the camera and video block, which runs contiguously to 4074.
            /// </summary>
            Integration_CameraOnline = 4000,
            
            Integration_CameraOffline = 4001,
            
            Integration_CCTVAlarm = 4002,
            
            Integration_CCTVEvent = 4003,
            
            Integration_LicensePlateDetected = 4004,
            
            Integration_MotionDetected = 4005,
            
            Integration_MotionStopped = 4006,
            
            Integration_MotionEvent = 4007,
            
            Integration_HardDisk = 4008,
            
            Integration_CCTVServerCPU = 4009,
            
            Integration_CCTVServerUPS = 4010,
            
            Integration_CCTVServerStatus = 4011,
            
            Integration_HardDiskFull = 4012,
            
            Integration_HardDiskUnformatted = 4013,
            
            Integration_HardDiskError = 4014,
            
            Integration_MacroRunning = 4015,
            
            Integration_MacroCompleted = 4016,
            
            /// <summary>
            /// Integration_RecordingStarted and Integration_RecordingStopped are separate from
            /// Integration_RecordingStatus at 4069, which stands on its own later in the block.
            /// </summary>
            Integration_RecordingStarted = 4017,
            
            Integration_RecordingStopped = 4018,
            
            Integration_RecordAbnormal = 4019,
            
            Integration_VideoLost = 4020,
            
            Integration_VideoRestored = 4021,
            
            Integration_SignalAbnormal = 4022,
            
            Integration_VideoDegradation = 4023,
            
            Integration_SensorAlarm = 4024,
            
            Integration_Tampering = 4025,
            
            Integration_SmokeDetected = 4026,
            
            Integration_FireDetected = 4027,
            
            Integration_DiagnosticEvent = 4028,
            
            Integration_CameraEvent = 4029,
            
            Integration_VideoEvent = 4030,
            
            Integration_CCTVAudioEvent = 4031,
            
            Integration_SceneChange = 4032,
            
            Integration_LicensePlateEvent = 4033,
            
            Integration_FacialRecognition = 4034,
            
            Integration_ObjectEnterZone = 4035,
            
            Integration_ObjectLeaveZone = 4036,
            
            Integration_ObjectStayInZone = 4037,
            
            Integration_Loiter = 4038,
            
            Integration_ObjectLost = 4039,
            
            Integration_LineCrossed = 4040,
            
            Integration_VehicleEvent = 4041,
            
            Integration_AttendedBag = 4042,
            
            Integration_UnattendedBag = 4043,
            
            Integration_VideoAnalytics = 4044,
            
            Integration_CameraArmed = 4045,
            
            Integration_CameraDisarmed = 4046,
            
            Integration_RelayOn = 4047,
            
            Integration_RelayOff = 4048,
            
            Integration_POSEvent = 4049,
            
            Integration_PTZEvent = 4050,
            
            Integration_StorageEvent = 4051,
            
            Integration_TemperatureEvent = 4052,
            
            Integration_LoginEvent = 4053,
            
            Integration_BatteryStatus = 4054,
            
            Integration_ConfigChange = 4055,
            
            Integration_FanEvent = 4056,
            
            Integration_FanError = 4057,
            
            Integration_GSensorEvent = 4058,
            
            Integration_FocusEvent = 4059,
            
            Integration_Appearing = 4060,
            
            Integration_Disappearing = 4061,
            
            Integration_AudioAnalytics = 4062,
            
            Integration_AudioAnalyticsExplosion = 4063,
            
            Integration_AudioAnalyticsGlassBreak = 4064,
            
            Integration_AudioAnalyticsGunshot = 4065,
            
            Integration_AudioAnalyticsScream = 4066,
            
            Integration_FaceNotRecognised = 4067,
            
            Integration_FogDetection = 4068,
            
            Integration_RecordingStatus = 4069,
            
            Integration_ATMEvent = 4070,
            
            Integration_BackupEvent = 4071,
            
            Integration_CrowdDetected = 4072,
            
            Integration_UserDefinedCctvEvent = 4073,

            /// <summary>
            /// Last of the camera and video block; the next free value is 4075.
            /// </summary>
            Integration_CctvDeviceRefresh = 4074,
            
            /// <summary>
            /// The first value of the intercom block, which runs contiguously to 6040.
            /// </summary>
            Integration_IntercomOnline = 6000,
            
            Integration_IntercomOffline = 6001,
            
            Integration_IntercomAlarm = 6002,
            
            Integration_IntercomEvent = 6003,
            
            Integration_CallRequest = 6004,
            
            Integration_Ringing = 6005,
            
            Integration_Dialling = 6006,
            
            Integration_CallConnected = 6007,
            
            Integration_CallEnded = 6008,
            
            Integration_Forwarded = 6009,
            
            Integration_OnHold = 6010,
            
            Integration_AnnouncementStarted = 6011,
            
            Integration_AnnouncementEnded = 6012,
            
            Integration_DoorUnlockRequest = 6013,
            
            Integration_DoorAlarm = 6014,
            
            Integration_Duress = 6015,
            
            Integration_ZoneAlarm = 6016,
            
            Integration_IntercomButtonEvent = 6017,
            
            Integration_IntercomCardEvent = 6018,
            
            Integration_IntercomExitRequest = 6019,
            
            Integration_IntercomAudioEvent = 6020,
            
            Integration_IntercomLoginEvent = 6021,
            
            Integration_IntercomTampering = 6022,
            
            Integration_IntercomBiometrics = 6023,
            
            Integration_IntercomSystemEvent = 6024,
            
            Integration_UserDefinedIntercomEvent = 6025,
            
            Integration_IntercomContactOpen = 6026,
            
            Integration_IntercomContactClose = 6027,
            
            Integration_ZoneRestore = 6028,
            
            Integration_DoorLockRequest = 6029,

            /// <summary>
            /// Values 6030 to 6037 form two parallel runs of four in the same suffix order
            /// (OutputInactive, OutputActive, CallInProgress, Talk), followed by two fault members
            /// and an enable-partition member at 6038 to 6040.
            /// </summary>
            Integration_ScanAPRedIntercomOutputInactive = 6030,

            Integration_ScanAPRedIntercomOutputActive = 6031,

            Integration_ScanAPRedIntercomCallInProgress = 6032,

            Integration_ScanAPRedIntercomTalk = 6033,

            Integration_ScanAPGreenIntercomOutputInactive = 6034,

            Integration_ScanAPGreenIntercomOutputActive = 6035,

            Integration_ScanAPGreenIntercomCallInProgress = 6036,

            Integration_ScanAPGreenIntercomTalk = 6037,

            Integration_ScanAPGreenIntercomFault = 6038,

            Integration_ScanAPIntercomFault = 6039,

            /// <summary>
            /// Last of the intercom block; the next free value is 6041.
            /// </summary>
            Integration_ScanAPIntercomEnablePartition = 6040,
            
            /// <summary>
            /// The first value of the 8000 block. It runs contiguously to 8085 and includes the
            /// Radar members at 8058 to 8060, which have no Integration_ prefix.
            /// </summary>
            Integration_IntegrationAlarm = 8000,
            
            Integration_IntegrationEvent = 8001,
            
            Integration_CardChange = 8002,
            
            Integration_EntityAdded = 8003,
            
            Integration_EntityChanged = 8004,
            
            Integration_EntityDeleted = 8005,
            
            Integration_EntityChangeFailed = 8006,
            
            Integration_ThirdPartyServerStatus = 8007,
            
            Integration_ThirdPartyServerEvent = 8008,
            
            Integration_ThirdPartyHardDisk = 8009,
            
            Integration_ThirdPartyBatteryStatus = 8010,
            
            /// <summary>
            /// The RTLS members 8011 to 8019 continue later at 8050 to 8057 rather than forming one
            /// run. Code that selects RTLS transitions by a numeric range has to cover both.
            /// </summary>
            Integration_RTLSAlarm = 8011,
            
            Integration_RTLSAlarmRestore = 8012,
            
            Integration_RTLSPositionUpdate = 8013,
            
            Integration_RTLSManDownAlarm = 8014,
            
            Integration_RTLSLanyardAlarm = 8015,
            
            Integration_RTLSSystemEvent = 8016,
            
            Integration_RTLSSystemWarning = 8017,
            
            Integration_RTLSSystemWarningRestore = 8018,
            
            Integration_RTLSCommunicationMessage = 8019,
            
            /// <summary>
            /// Values 8020 to 8028 give Event and Alarm forms for door-open, key-removed and
            /// key-returned, with a single DoorClose member between them.
            /// </summary>
            Integration_KeylockerSystemEvent = 8020,
            
            Integration_KeylockerSystemAlarm = 8021,
            
            Integration_KeylockerDoorOpenEvent = 8022,
            
            Integration_KeylockerDoorOpenAlarm = 8023,
            
            Integration_KeylockerDoorClose = 8024,
            
            Integration_KeylockerKeyRemovedEvent = 8025,
            
            Integration_KeylockerKeyRemovedAlarm = 8026,
            
            Integration_KeylockerKeyReturnedEvent = 8027,
            
            Integration_KeylockerKeyReturnedAlarm = 8028,
            
            /// <summary>
            /// The biometric members run from 8029 to 8048. Authentication, door states, power,
            /// tamper and APB outcomes each have their own value.
            /// </summary>
            Integration_BiometricAuthenticationSuccess = 8029,
            
            Integration_BiometricAuthenticationFailed = 8030,
            
            Integration_FakeFingerprintDetected = 8031,
            
            Integration_BiometricDoorUnlocked = 8032,
            
            Integration_BiometricDoorLocked = 8033,
            
            Integration_BiometricDoorOpened = 8034,
            
            Integration_BiometricDoorClosed = 8035,
            
            Integration_BiometricDoorForcedOpen = 8036,
            
            Integration_BiometricDoorAlarm = 8037,
            
            Integration_BiometricDoorForcedOpenAlarm = 8038,
            
            Integration_BiometricHeldOpenAlarm = 8039,
            
            Integration_BiometricSystemReset = 8040,
            
            Integration_BiometricDeviceReset = 8041,
            
            Integration_BiometricACPowerSucceeded = 8042,
            
            Integration_BiometricACPowerFailed = 8043,
            
            Integration_BiometricNetworkChange = 8044,
            
            Integration_BiometricTampering = 8045,
            
            Integration_BiometricApbRuleViolated = 8046,
            
            Integration_BiometricDoorApbAlarm = 8047,
            
            Integration_BiometricZoneApbAlarm = 8048,
            
            Integration_UserDefinedThirdPartyEvent = 8049,
            
            Integration_RTLSButtonInputChange = 8050,
            
            Integration_RTLSBatteryVoltageChange = 8051,
            
            Integration_RTLSLowBatteryAlarm = 8052,
            
            Integration_RTLSLowBatteryAlarmRestore = 8053,
            
            Integration_RTLSTagOnline = 8054,
            
            Integration_RTLSTagOffline = 8055,
            
            Integration_RTLSAssetStartMovement = 8056,
            
            Integration_RTLSAssetStopMovement = 8057,
            
            RadarTargetDetected = 8058,
            
            RadarTargetUpdated = 8059,
            
            RadarTargetLost = 8060,
            
            /// <summary>
            /// Values 8061 to 8069 give a condition and its Restore in turn for Alarm, Tamper and
            /// Fault, after the Online, Offline and Event members.
            /// </summary>
            Integration_IntegratedSensorOnline = 8061,
            
            Integration_IntegratedSensorOffline = 8062,
            
            Integration_IntegratedSensorAlarm = 8063,
            
            Integration_IntegratedSensorAlarmRestore = 8064,
            
            Integration_IntegratedSensorEvent = 8065,
            
            Integration_IntegratedSensorTamper = 8066,
            
            Integration_IntegratedSensorTamperRestore = 8067,
            
            Integration_IntegratedSensorFault = 8068,
            
            Integration_IntegratedSensorFaultRestore = 8069,
            
            Integration_MobileCredentialInvitationSent = 8070,
            
            Integration_MobileCredentialInvitationAccepted = 8071,
            
            Integration_MobileCredentialEvent = 8072,

            Integration_EntityCustomFieldChanged = 8073,

            Integration_CacheRebuilt = 8074,

            Integration_DeviceAdded = 8075,

            Integration_DeviceNormal = 8076,

            Integration_DeviceMovedToTargetLocation = 8077,

            Integration_TriggerInput = 8078,

            Integration_SetFenceZone = 8079,

            Integration_SetAlarmZone = 8080,

            Integration_DisableFenceZone = 8081,

            Integration_ResetFenceZone = 8082,

            Integration_DoorConnected = 8083,

            Integration_AlarmConnected = 8084,

            /// <summary>
            /// Last of the 8000 block; the next free value is 8086.
            /// </summary>
            Integration_AlarmDisconnected = 8085,
            
            /// <summary>
            /// First of the 20000 block. Values 20000 to 20415 are assigned without gaps before the
            /// aliases at the end.
            /// </summary>
            CTFault = 20000,
            
            CTArc = 20001,
            
            CTAutomation = 20002,
            
            CTBMS = 20003,
            
            CTDigi = 20004,
            
            CTEMS = 20005,
            
            CTEn32Pin = 20006,
            
            CTGSM = 20007,
            
            CTIcom = 20008,
            
            CTInsight = 20009,
            
            CTIntrepid = 20010,
            
            CTModbus = 20011,
            
            CTMonitor = 20012,
            
            CTNemTek = 20013,
            
            CTPeerReporting = 20014,
            
            CTSecTel = 20015,
            
            CTSkyTunnel = 20016,
            
            RTOSSoftInfo = 20017,
            
            RTOSSoftError = 20018,
            
            RTOSHighPrioritySoftInfo = 20019,
            
            RTOSProcError = 20020,
            
            RTOSEvent = 20021,
            
            RTOSPU = 20022,
            
            /// <summary>
            /// Values 20023 to 20031 group the lift call, enable and button members, ending with
            /// Floor.
            /// </summary>
            LiftCall = 20023,
            
            LiftEnableFreeAccessFloors = 20024,
            
            LiftEnableLastUserFloors = 20025,
            
            LiftEnableTimedActionFloors = 20026,
            
            LiftButtonFreeFloor = 20027,
            
            LiftButtonNoUser = 20028,
            
            LiftButtonUserAccess = 20029,
            
            LiftButtonUserDenied = 20030,
            
            Floor = 20031,
            
            DoorTimedLockUnnecessary = 20032,
            
            DoorRollerDoor = 20033,
            
            ModuleLANLocked = 20034,
            
            ModuleCantEncrypt = 20035,
            
            ModuleCopy = 20036,
            
            ModuleDisable = 20037,
            
            ModuleExist = 20038,
            
            ModuleNotSupported = 20039,
            
            ModuleNum = 20040,
            
            ModuleProg = 20041,
            
            ModuleRecovered = 20042,
            
            ModuleRoom = 20043,
            
            ModuleSecured = 20044,
            
            ModuleType = 20045,
            
            ModuleUnsecured = 20046,
            
            ModuleWrongType = 20047,
            
            ModuleExtrasLANLocked = 20048,
            
            ModuleExtrasLANUnlocked = 20049,
            
            ModuleExtrasLegacy = 20050,
            
            ModuleExtrasModDisable = 20051,
            
            ModuleExtrasModEnable = 20052,
            
            ModuleInfo = 20053,
            
            UnibusInfo = 20054,
            
            CardInfoRawSimulated = 20055,
            
            BackupCards = 20056,
            
            DoorSetup = 20057,
            
            AreaInputProcessingCount = 20058,
            
            EN50131ArmUnsealed = 20059,
            
            EN50131CodeReset = 20060,
            
            EN50131ConfirmArm = 20061,
            
            EN50131PinChange = 20062,
            
            /// <summary>
            /// The Manager members run from 20063 to 20081, MDM ones first, then the Serial and USB
            /// suspend and resume pairs.
            /// </summary>
            ManagerMDMAnswered = 20063,
            
            ManagerMDMBypassExpired = 20064,
            
            ManagerMDMBypassTriggered = 20065,
            
            ManagerMDMCallerId = 20066,
            
            ManagerMDMConnected = 20067,
            
            ManagerMDMHangup = 20068,
            
            ManagerMDMHoldoffMax = 20069,
            
            ManagerMDMLineVoltsLow = 20070,
            
            ManagerMDMLineVoltsLowWarn = 20071,
            
            ManagerMDMLineVoltsOk = 20072,
            
            ManagerMDMResumed = 20073,
            
            ManagerMDMRinging = 20074,
            
            ManagerMDMRingMax = 20075,
            
            ManagerMDMRingTout = 20076,
            
            ManagerMDMSuspended = 20077,
            
            ManagerSerialResumed = 20078,
            
            ManagerSerialSuspended = 20079,
            
            ManagerUSBResumed = 20080,
            
            ManagerUSBSuspended = 20081,
            
            /// <summary>
            /// The timer members run from 20082 to 20096. GeneralTimer and the two MiscTimer
            /// members close the run.
            /// </summary>
            TimerAutoArm = 20082,
            
            TimerDefer = 20083,
            
            TimerEntry = 20084,
            
            TimerExit = 20085,
            
            TimerHoldoff = 20086,
            
            TimerHupConf = 20087,
            
            TimerIntConf = 20088,
            
            TimerPulse = 20089,
            
            TimerSiren = 20090,
            
            TimerSoak = 20091,
            
            TimerWarn = 20092,
            
            TimerDeAssert = 20093,
            
            GeneralTimer = 20094,
            
            MiscTimerAssert = 20095,
            
            MiscTimerDeAssert = 20096,
            
            GeneralVariableChange = 20097,
            
            ActionProcessing = 20098,
            
            SingleAuxChange = 20099,
            
            ModuleAuxChange = 20100,
            
            AckMsgLatch = 20101,
            
            AckMsgEN = 20102,
            
            PeerAlarmAck = 20103,
            
            AirCon = 20104,
            
            Siren = 20105,
            
            SirenNoTone = 20106,
            
            ACountAssert = 20107,
            
            ACountDeAssert = 20108,
            
            TimePeriodChangeOn = 20109,
            
            TimePeriodChangeOff = 20110,
            
            ScheduleChangeOn = 20111,
            
            ScheduleChangeOff = 20112,
            
            HolidayChangeOn = 20113,
            
            HolidayChangeOff = 20114,
            
            SystemTime = 20115,
            
            TimeZone = 20116,
            
            RFZone = 20117,
            
            RFUnknownZone = 20118,
            
            RFRemoteAccepted = 20119,
            
            RFRemoteNotFound = 20120,
            
            RFRemoteProblem = 20121,
            
            RFRemoteRejected = 20122,
            
            RFRemoteRepeat = 20123,
            
            RFRemoteResynced = 20124,
            
            RFRemoteUserUnlicensed = 20125,
            
            RFZoneAccepted = 20126,
            
            ParadoxRTX = 20127,
            
            CountArea = 20128,
            
            CountInput = 20129,
            
            CountUser = 20130,
            
            LANEventLANState = 20131,
            
            LANEventFRDLoad = 20132,
            
            /// <summary>
            /// The firmware result members run from 20133 to 20153. Every failure kind has its own
            /// value, so a stored value names one outcome and cannot hold several.
            /// </summary>
            FirmwareComplete = 20133,
            
            FirmwareFailed = 20134,
            
            FirmwareNotComplete = 20135,
            
            FirmwareStarted = 20136,
            
            FirmwareRebootFailed = 20137,
            
            FirmwareRebootTimeout = 20138,
            
            FirmwareReqInfoFailed = 20139,
            
            FirmwareGetReadyFailed = 20140,
            
            FirmwareUnknownResult = 20141,
            
            FirmwareCheckFileFailed = 20142,
            
            FirmwareDownloadAbort = 20143,
            
            FirmwareIllegalState = 20144,
            
            FirmwareInitialStateError = 20145,
            
            FirmwareMarkForDownloadFailed = 20146,
            
            FirmwareNoReply = 20147,
            
            FirmwareRebootVersion = 20148,
            
            FirmwareReplyWithError = 20149,
            
            FirmwareTXError = 20150,
            
            FirmwareWaitForEraseTimeout = 20151,
            
            FirmwareWaitForInfoTimeout = 20152,
            
            FirmwareWrongStateError = 20153,
            
            WalkTest = 20154,
            
            BatteryTest = 20155,
            
            MacroOn = 20156,
            
            MacroOff = 20157,
            
            MacroError = 20158,
            
            SimCardLicenseTypeRead = 20159,
            
            SimCardLicenseTypeWritten = 20160,
            
            SimCardDiscovered = 20161,
            
            SimCardRemoved = 20162,
            
            SimCardError = 20163,
            
            LogInput = 20164,
            
            LogInputNotCalibrated = 20165,
            
            LogUnlicensedInput = 20166,
            
            SaltoDiagnostic = 20167,
            
            SaltoInfo = 20168,
            
            SaltoLockEvent = 20169,
            
            SaltoLockStatus = 20170,
            
            SaltoSystem = 20171,
            
            PowerUnpowered = 20172,
            
            PowerParallel = 20173,
            
            PowerPowered = 20174,
            
            PowerPoweredLowCap = 20175,
            
            AmnestyGranted = 20176,
            
            AmnestyRemoved = 20177,
            
            PinChangeSecurity = 20178,
            
            PinChangeQualify = 20179,
            
            PinChangeReset = 20180,
            
            PinChangeDiscovered = 20181,
            
            PinChangeLockoutAssert = 20182,
            
            PinChangeLockoutDeAssert = 20183,
            
            CGI = 20184,
            
            CGINone = 20185,
            
            SystemMsgNICStatus = 20186,
            
            SystemMsgAutoExec = 20187,
            
            SystemMsgIllegalProg = 20188,
            
            SystemMsgUnlicensed = 20189,
            
            SystemMsgUSB = 20190,
            
            SystemMsgUserCancelledByCard = 20191,
            
            SystemMsgUserCancelledByPin = 20192,
            
            RfModuleSystemEvent = 20193,
            
            OSDPInfoOnline = 20194,
            
            OSDPInfoOffline = 20195,
            
            AnalogAuxChange = 20196,
            
            AnalogAuxChangeFailed = 20197,
            
            ReviewFromAnotherSystem = 20198,
            
            SkyTunnel = 20199,
            
            LicenseUsage = 20200,
            
            PeerReview = 20201,
            
            LocationChange = 20202,
            
            UserCreateDelete = 20203,
            
            LockerAccessStatic = 20204,
            
            LockerAccessDynamicAssociate = 20205,
            
            LockerAccessDynamicRelinquish = 20206,
            
            XmitAreaArmed = 20207,
            
            XmitAreaDisArmed = 20208,
            
            XmitAreaArmed_24Hr = 20209,
            
            XmitAreaDisArmed_24Hr = 20210,
            
            XmitAreaDefered = 20211,
            
            XmitAreaAlreadyArmed = 20212,
            
            XmitAreaAlreadyDisArmed = 20213,
            
            XmitAreaAlreadyArmed_24Hr = 20214,
            
            XmitAreaAlreadyDisArmed_24Hr = 20215,
            
            XmitAreaExitCancelled = 20216,
            
            XmitStateAlarm = 20217,
            
            XmitStateMask = 20218,
            
            XmitStateOrient = 20219,
            
            XmitStateFault = 20220,
            
            XmitStateRange = 20221,
            
            XmitStateTamperl = 20222,
            
            XmitStateTamperh = 20223,
            
            XmitStateTamper = 20224,
            
            XmitStateZstFail = 20225,
            
            XmitStateLowBatt = 20226,
            
            XmitStateCryptFail = 20227,
            
            XmitStatePollFail = 20228,
            
            XmitStateSoaking = 20229,
            
            XmitStateSoakFail = 20230,
            
            XmitStateIsolate = 20231,
            
            XmitStateSealed = 20232,
            
            IsolateStateAlarm = 20233,
            
            IsolateStateMask = 20234,
            
            IsolateStateOrient = 20235,
            
            IsolateStateFault = 20236,
            
            IsolateStateRange = 20237,
            
            IsolateStateTamperl = 20238,
            
            IsolateStateTamperh = 20239,
            
            IsolateStateTamper = 20240,
            
            IsolateStateZstFail = 20241,
            
            IsolateStateLowBatt = 20242,
            
            IsolateStateCryptFail = 20243,
            
            IsolateStatePollFail = 20244,
            
            IsolateStateSoaking = 20245,
            
            IsolateStateSoakFail = 20246,
            
            IsolateStateIsolate = 20247,
            
            IsolateStateSealed = 20248,
            
            ZSTStateAlarm = 20249,
            
            ZSTStateMask = 20250,
            
            ZSTStateOrient = 20251,
            
            ZSTStateFault = 20252,
            
            ZSTStateRange = 20253,
            
            ZSTStateTamperl = 20254,
            
            ZSTStateTamperh = 20255,
            
            ZSTStateTamper = 20256,
            
            ZSTStateZstFail = 20257,
            
            ZSTStateLowBatt = 20258,
            
            ZSTStateCryptFail = 20259,
            
            ZSTStatePollFail = 20260,
            
            ZSTStateSoaking = 20261,
            
            ZSTStateSoakFail = 20262,
            
            ZSTStateIsolate = 20263,
            
            ZSTStateSealed = 20264,
            
            UnlicensedInputStateAlarm = 20265,
            
            UnlicensedInputStateMask = 20266,
            
            UnlicensedInputStateOrient = 20267,
            
            UnlicensedInputStateFault = 20268,
            
            UnlicensedInputStateRange = 20269,
            
            UnlicensedInputStateTamperl = 20270,
            
            UnlicensedInputStateTamperh = 20271,
            
            UnlicensedInputStateTamper = 20272,
            
            UnlicensedInputStateZstFail = 20273,
            
            UnlicensedInputStateLowBatt = 20274,
            
            UnlicensedInputStateCryptFail = 20275,
            
            UnlicensedInputStatePollFail = 20276,
            
            UnlicensedInputStateSoaking = 20277,
            
            UnlicensedInputStateSoakFail = 20278,
            
            UnlicensedInputStateIsolate = 20279,
            
            UnlicensedInputStateSealed = 20280,
            
            /// <summary>
            /// Values 20281 to 20287 are the task-action members. The C1 to C5 variants of
            /// LogReviewTaskAction come much later, at 20383 to 20387.
            /// </summary>
            LogReviewTaskAction = 20281,
            
            CleanupReviewAction = 20282,
            
            CleanupReviewDBsAction = 20283,
            
            CleanupAuditAction = 20284,
            
            CleanupAlertsAction = 20285,
            
            CleanupChallengeResponsesAction = 20286,
            
            CleanupCommunicationMessagesAction = 20287,
            
            InvokeOperatorAction = 20288,
            
            InvokeActionAPI = 20289,
            
            RegenerateCardData = 20290,
            
            RecoverCardNumbers = 20291,
            
            ItemControlAfterConfirmation = 20292,
            
            /// <summary>
            /// Value 20293 is reached by four names: this one plus the aliases Generic,
            /// ConnectionChanged and CommunicationServiceStateChanged.
            /// </summary>
            CommunicationHandlerInfo = 20293,
            
            SmartPhoneInterface = 20294,
            
            ReviewReceiver = 20295,
            
            ActiveDirectorySync = 20296,
            
            EmailSenderService = 20297,
            
            MessageMediaTextMessageSenderService = 20298,
            
            ClickatellTextMessageSenderService = 20299,
            
            ReviewSenderService = 20300,
            
            IPXmitService = 20301,
            
            /// <summary>
            /// Values 20302 to 20317 are the LiftHLI members. Later ones (AccessDenied 20357,
            /// ServerStatus 20371, and session and media members at 20405 to 20407) sit outside
            /// this run.
            /// </summary>
            LiftHLIService = 20302,
            
            LiftHLIError = 20303,
            
            LiftHLIUserSync = 20304,
            
            LiftHLIChangeUserSuccess = 20305,
            
            LiftHLIChangeUserFailure = 20306,
            
            LiftHLIDeleteUserSuccess = 20307,
            
            LiftHLIDeleteUserFailure = 20308,
            
            LiftHLIUnknown = 20309,
            
            LiftHLILogger = 20310,
            
            LiftHLIHeartbeat = 20311,
            
            LiftHLIAllocationSucceeded = 20312,
            
            LiftHLIAllocationFailed = 20313,
            
            LiftHLIAccessGranted = 20314,
            
            LiftHLIAvailability = 20315,
            
            LiftHLITimingList = 20316,
            
            LiftHLIActiveTimings = 20317,
            
            TimePeriodOverride = 20318,
            
            Import = 20319,
            
            ClientAutomaticLogout = 20320,
            
            ClientLoginFailedMaxAttempts = 20321,
            
            ClientLoginActiveDirectory = 20322,
            
            DoorLicenseChange = 20323,
            
            CCTVLicenseChange = 20324,
            
            UserQualificationLicenseChange = 20325,
            
            UserCardExpiry = 20326,
            
            OperatorPasswordExpiry = 20327,
            
            /// <summary>
            /// XmitArea1stStageArm to XmitAreaOnCancelled (20328 to 20332) and Area1stStageArm to
            /// AreaOnCancelled (20333 to 20337) are parallel runs of five, each member 5 apart from
            /// its twin.
            /// </summary>
            XmitArea1stStageArm = 20328,
            
            XmitArea2ndStageArm = 20329,
            
            XmitAreaAbortedUnsealed = 20330,
            
            XmitAreaCommReport = 20331,
            
            XmitAreaOnCancelled = 20332,
            
            Area1stStageArm = 20333,
            
            Area2ndStageArm = 20334,
            
            AreaAbortedUnsealed = 20335,
            
            AreaCommReport = 20336,
            
            AreaOnCancelled = 20337,
            
            /// <summary>
            /// Values 20338 to 20342 are the None members of the five state groups, in the order
            /// Global, Xmit, Isolate, ZST, UnlicensedInput.
            /// </summary>
            GlobalStateNone = 20338,
            
            XmitStateNone = 20339,
            
            IsolateStateNone = 20340,
            
            ZSTStateNone = 20341,
            
            UnlicensedInputStateNone = 20342,
            
            CommunicationHandlerRunning = 20343,
            
            CommunicationHandlerStopped = 20344,
            
            CommunicationHandlerStopping = 20345,
            
            CommunicationHandlerError = 20346,
            
            CommunicationHandlerWarning = 20347,
            
            CommunicationHandlerFeatureUnlicensed = 20348,
            
            ExpiringCredentialActivated = 20349,
            
            ExpiringCredentialExpired = 20350,
            
            TemporaryCredentialAllocated = 20351,
            
            TemporaryCredentialReturned = 20352,
            
            CommunicationHandlerCredentialCheck = 20353,
            
            LanDiagnosticMessage = 20354,
            
            CTFirePanel = 20355,
            
            CommunicationHandlerFatalError = 20356,
            
            LiftHLIAccessDenied = 20357,
            
            LANEventOSDP = 20358,
            
            CTAlarmReporting = 20359,
            
            Elm2WireInfo = 20360,
            
            PlugOnInfo = 20361,
            
            /// <summary>
            /// Values 20362 to 20370 are the credential-used members. Five of them also have
            /// Card-named aliases further down.
            /// </summary>
            LostCredentialUsed = 20362,
            
            SuspendedCredentialUsed = 20363,
            
            UnusedCredentialUsed = 20364,
            
            StolenCredentialUsed = 20365,
            
            DamagedCredentialUsed = 20366,
            
            DuplicatedCredentialUsed = 20367,
            
            ExpiredCredentialUsed = 20368,
            
            InactiveCredentialUsed = 20369,
            
            BlacklistedCredentialUsed = 20370,
            
            LiftHLIServerStatus = 20371,
            
            ServerStarted = 20372,
            
            IntegrationCommandInvoked = 20373,
            
            ClientDisconnected = 20374,
            
            DoorScheduleActive = 20375,
            
            DoorScheduleCompleted = 20376,
            
            ReportRun = 20377,
            
            AmnestyUser = 20378,
            
            CardInfoSiteCodeSimulated = 20379,
            
            /// <summary>
            /// AreaPartiallyArmed and XmitAreaPartiallyArmed are adjacent (20380, 20381), unlike
            /// the 20206 offset between the older area members and their Xmit twins.
            /// </summary>
            AreaPartiallyArmed = 20380,
            
            XmitAreaPartiallyArmed = 20381,
            
            RTLSLocationChange = 20382,
            
            LogReviewTaskActionC1 = 20383,
            
            LogReviewTaskActionC2 = 20384,
            
            LogReviewTaskActionC3 = 20385,
            
            LogReviewTaskActionC4 = 20386,
            
            LogReviewTaskActionC5 = 20387,
            
            Licensed = 20388,
            
            BiometricConditionsAccepted = 20389,
            
            BiometricConditionsRejected = 20390,
            
            SilencedDOTL = 20391,
            
            ModuleExtrasBuzzerEnabled = 20392,
            
            ModuleExtrasBuzzerDisabled = 20393,
            
            SystemMsgHardwareInfo = 20394,
            
            DatabaseBackupSuccess = 20395,
            
            DatabaseBackupFailure = 20396,
            
            SkytunnelServiceProviderStarted = 20397,
            
            SkytunnelServiceProviderStopped = 20398,
            
            SkycommandUserAssociationSuccess = 20399,
            
            SkycommandUserAssociationFail = 20400,
            
            SkycommandServerMessage = 20401,
            
            DoorBreakGlass = 20402,
            
            DoorBreakGlassCleared = 20403,
            
            DoorPrivacyLocked = 20404,
            
            LiftHLISessionOpen = 20405,
            
            LiftHLISessionClose = 20406,
            
            LiftHLIUnknownMedia = 20407,
            
            DoorPrivacyCleared = 20408,
            CommConnecting = 20409,
            CommIdle = 20410,
            CommStarting = 20411,
            EventMonitoringEkoTekAlarmUser = 20412,
            EventMonitoringEkoTekAlarmEvent = 20413,
            /// <summary>
            /// The highest distinct value, 20415; the next free number in this block is 20416.
            /// </summary>
            EventMonitoringEkoTekEvent = 20414,
            EventMonitoringEkoTekPaging = 20415,
            /// <summary>
            /// Every member from here on is an alias that reuses an earlier value and adds a name
            /// only. A switch cannot list an alias and its target as separate cases, Enum.GetNames
            /// includes these extra names, and ToString on a shared value may return any of its
            /// names.
            /// </summary>
            Generic = CommunicationHandlerInfo,
            /// <summary>
            /// The five Card-named aliases equal their Credential-named members.
            /// SuspendedCredentialUsed, UnusedCredentialUsed, DuplicatedCredentialUsed and
            /// BlacklistedCredentialUsed have no such alias.
            /// </summary>
            LostCardUsed = LostCredentialUsed,
            StolenCardUsed = StolenCredentialUsed,
            DamagedCardUsed = DamagedCredentialUsed,
            ExpiredCardUsed = ExpiredCredentialUsed,
            InactiveCardUsed = InactiveCredentialUsed,
            /// <summary>
            /// LiftTimingsList and LiftActiveTimings equal LiftHLITimingList (20316) and
            /// LiftHLIActiveTimings (20317).
            /// </summary>
            LiftTimingsList = LiftHLITimingList,
            LiftActiveTimings = LiftHLIActiveTimings,
            TimePeriodOverrideEnabled = TimePeriodOverride,
            ReviewSender = ReviewSenderService,
            /// <summary>
            /// Equal to DoorUnlock (12). It is the only alias that points into the 0 to 81 block;
            /// all others target the 20000 block.
            /// </summary>
            DoorUnlocked = DoorUnlock,
            MessagingInformation = EmailSenderService,
            /// <summary>
            /// Transmission_Sender_9 equals 20298 and Transmission_Receiver_9 equals IPXmitService
            /// (20301).
            /// </summary>
            Transmission_Sender_9 = MessageMediaTextMessageSenderService,
            Transmission_Receiver_9 = IPXmitService,
            MESSAGE_SENT_GATEWAY = ClickatellTextMessageSenderService,
            ConnectionChanged = CommunicationHandlerInfo,
            /// <summary>
            /// Allow equals ReviewReceiver (20295), and SmartPhoneRequest on the next line equals
            /// SmartPhoneInterface (20294).
            /// </summary>
            Allow = ReviewReceiver,
            SmartPhoneRequest = SmartPhoneInterface,
            /// <summary>
            /// Equal to Import (20319), so the two names cannot be told apart once stored.
            /// </summary>
            SoftwareUpdate = Import,
            CommunicationServiceStateChanged = CommunicationHandlerInfo,
            ExtensionOperationWarning = CommunicationHandlerWarning,
            /// <summary>
            /// Equal to LiftHLIAccessGranted (20314), not to UserGrantedIn (23) or any other member
            /// from 21 to 28.
            /// </summary>
            AccessGranted = LiftHLIAccessGranted,
            /// <summary>
            /// This alias and the next both equal LiftHLIServerStatus (20371). A stored 20371 does
            /// not show which of the three names was used when it was set.
            /// </summary>
            SchindlerServiceOffline = LiftHLIServerStatus,
            SchindlerPortDisconnected = LiftHLIServerStatus,
            /// <summary>
            /// Equal to LiftHLIService (20302).
            /// </summary>
            SchindlerLiftVariableSet = LiftHLIService,
            /// <summary>
            /// This alias and the last member both equal LiftHLIError (20303).
            /// </summary>
            SchindlerLift_FloorSyncFailed = LiftHLIError,
            SchindlerLift_ReviewSyncFailed = LiftHLIError,
        }
    }
}
