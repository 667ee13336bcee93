/*
 * Defines the Input entity for the ORM, where each attributed property maps to a column or to a
 * foreign key to another entity. The category, name and description attributes drive how each
 * setting is shown and edited. InputProcessing is not stored: it is filled by a raw SQL subquery,
 * with one version for SQL Server and one for PostgreSQL. LogInterval is a TimeSpan view over the
 * stored LogIntervalTicks column. New instances get Summary and ZoneSelfTestEnabled turned on in
 * Preconstructor.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System;
using System.ComponentModel;
using IXLAVO.Util.Translation;
using System.Diagnostics;
using IXLAVO.ORM.Entity.Changes;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
#pragma warning disable CS0612

    /// <summary>
    /// An Input is a logical point which can represent a physical detection device, or serve other purposes (like a logic point or alarm condition).
    /// Inputs can act independently or be associated with ProcessGroups when programming Controllers.
    /// </summary>
    [System.Serializable()]
    [IXLAVO.Util.Translation.EntityDisplayName("Input", "Inputs")]
    [TypeId(EntityType.Input)]
    [Table]
    public class Input : ModuleEntity
    {
        /// <summary>
        /// The SQL Server subquery builds one "Area (ProcessGroup)" item for each RefInputArea row
        /// of the outer entity.id, using '[BLANK]' for missing names and putting ", " before each
        /// item. FOR XML PATH('') joins the items into one string, and STUFF removes the first two
        /// characters. For example, ", North (Alarm), South ([BLANK])" becomes "North (Alarm),
        /// South ([BLANK])". If the input has no rows, the result is NULL.
        /// </summary>
        private const string InputProcessingSql = "Stuff (( Select ', ' + IsNull(ea.Name, '[BLANK]') + ' (' + IsNull(epg.Name, '[BLANK]') + ')' From RefInputArea ria left join entity ea on ea.id = ria.Area_ID left join entity epg on epg.id = ria.ProcessGroup_ID Where ria.Input_ID = entity.id For XML Path('') ,TYPE).value('(./text())[1]','NVARCHAR(MAX)' ), 1, 2, '')";
        /// <summary>
        /// The PostgreSQL version gives the same text through string_agg, which places ", " only
        /// between items, so nothing needs trimming. If the input has no RefInputArea rows, the
        /// scalar subquery returns NULL.
        /// </summary>
        private const string InputProcessingSqlPostgresql = "(Select string_agg(( coalesce(ea.Name, '[BLANK]') || ' (' || coalesce(epg.Name, '[BLANK]') || ')' ), ', ') From dbo.RefInputArea ria left join dbo.entity ea on ea.id = ria.Area_ID left join dbo.entity epg on epg.id = ria.ProcessGroup_ID Where ria.Input_ID = entity.id group by ria.Input_ID)";

        public Input()
        { }

        /// <summary>
        /// Both point constructors pass their values to ModuleEntity. The byte type limits
        /// pointNumber to 0–255.
        /// </summary>
        public Input(LANModuleBase module, byte pointNumber)
            : base(module, pointNumber)
        { }

        public Input(Controller controller, ModuleType moduleType, byte moduleNumber, byte pointNumber)
            : base(controller, moduleType, moduleNumber, pointNumber)
        { }

        /// <summary>
        /// Matches the TypeId attribute on the class, so both report EntityType.Input.
        /// </summary>
        protected override EntityType EntityType { get { return EntityType.Input; } }
        /// <summary>
        /// A point is a system zone when its number is above the zone count that
        /// Controller.NumZones gives for this module type. For example, if that count is 16, point
        /// 17 is a system zone and point 16 is not.
        /// </summary>
        public bool IsSystemZone => PointNumber > IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType);

        [Column]
        [IRCategory("Input Type")]
        [IRDisplayName("Type")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("The type of data this input will generate (eg. multi-state, analog, counting)")]
        public InputType InputType { get; set; }

        /// <summary>
        /// Stored as the Action_ID foreign key to an Action entity.
        /// </summary>
        [Composition]
        [IRCategory("Optional Actions")]
        [IRDisplayName("Alarm Action")]
        [IRDescription("Action will be asserted on input alarm and Deasserted on input alarm seal. \r\nOnce the required Entity is selected, the options relevant to the control of that Entity type will be displayed.")]
        [ManyToOne(ColumnName = "Action_ID")]
        public Action ActionToTake { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Summary Zone")]
        [IRDescription("This zone will be included in the overall system input summary.")]
        public bool Summary { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Ignore Physical Input")]
        [IRDescription("Ignore the physical state of the input so as the state of this input can be manipulated by automation functions such as Actions.")]
        public bool IgnorePhysical { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Swap Alarm and Seal")]
        [IRDescription("The Seal and Alarm conditions of this input will be reversed. This allows the convenient use of normally open devices.\r\nNOTE: When enabled, alarms may trigger if this controller is Defaulted, and it's programming re-written.")]
        public bool SwapSealAlarm { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("No Test on Exit")]
        [IRDescription("The system will not check that this zone is sealed when arming an area to which it is assigned.  Select if there is a possibility that the input will be in an unsealed state at the time of arming")]
        public bool NoTestOnExit { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Auto-Isolate on exit")]
        [IRDescription("Auto Isolate on arming.  Auto-isolate will be allowed on the input if the input is unsealed when an Area to which it is assigned is being turned On.")]
        public bool AutoIsolateOnExit { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Zone Test Enabled")]
        [IRDescription("If checked this input will be included in Zone Self Tests and Walk Tests.")]
        public bool ZoneSelfTestEnabled { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("No Review")]
        [IRDescription("Activity on this input will not be saved to review.")]
        public bool NoReview { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Isolate All Only")]
        [IRDescription("Only a user with the \"Isolate All\" permission can isolate this input.")]
        public bool IsolateAllOnly { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("No Xmit Restore")]
        [IRDescription("No xmit restore this input.")]
        public bool NoXmitRestore { get; set; }

        [Column]
        [IRCategory("Options")]
        [IRDisplayName("Review Each Period")]
        [IRDescription("Save analogue or count review for this input at the Log frequency")]
        public bool ReviewEachPeriod { get; set; }

        [Column]
        [IRCategory("Reporting")]
        [IRDisplayName("SIA Type")]
        [IRDescription("Sets the SIA reporting type that will be used for reports from this input.")]
        public SIAReportType SiaType { get; set; }

        [Column]
        [IRCategory("Reporting")]
        [IRDisplayName("Contact ID Message")]
        [IRDescription("Program the Contact ID Event Type to be used when reporting Alarms on this Zone.  The Event Type is a number between 000 and 999. \r\nIf left at 000, an appropriate default Contact ID message will be used depending on the Process Group assigned to the Input.")]
        public ushort ContactIDMsg { get; set; }

        /// <summary>
        /// AnalogCalibration and CountCalibration point to Calibration through separate columns, so
        /// each can be assigned or left empty on its own.
        /// </summary>
        [ManyToOne(ColumnName = "Calibration_ID")]
        [IRCategory("Analog & Counting")]
        [IRDisplayName("Analog Calibration")]
        [IRDescription("Digital-Analog Calibration parameters.  \r\nPredefined Calibrations are programmed separately, and once programmed, can then be assigned to relevant Inputs.")]
        public Calibration AnalogCalibration { get; set; }

        [ManyToOne(ColumnName = "CountCalibration_ID")]
        [IRCategory("Analog & Counting")]
        [IRDisplayName("Count Calibration")]
        [IRDescription("Count Calibration parameters.  \r\nPredefined Calibrations are programmed separately, and once programmed, can then be assigned to relevant Inputs.")]
        public Calibration CountCalibration { get; set; }

        /// <summary>
        /// This is the stored form of LogInterval, counted in 100-nanosecond TimeSpan ticks.
        /// Changing it changes LogInterval too.
        /// </summary>
        [Column]
        public long LogIntervalTicks { get; set; }

        [IRCategory("Analog & Counting")]
        [IRDisplayName("Analog / Count Log Frequency")]
        [IRDescription("Program a frequency in Hours, Minutes and Seconds, to determine how often the Analogue or Counter value on this Input is saved to Review.")]
        [TimeEditor(MinimumValueMS = 0L, MaximumValueMS = 65535000L, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [PersistedProperty("LogIntervalTicks")]
        public TimeSpan LogInterval
        {
            // Rebuilds the interval from the stored ticks, so a column value of 600000000 reads
            // back as one minute.
            get { return TimeSpan.FromTicks(LogIntervalTicks); }
            // Only the tick count is kept, and PersistedProperty ties this property to that
            // column.
            set { LogIntervalTicks = value.Ticks; }
        }

        [Column]
        [IRCategory("Analog & Counting")]
        [IRDisplayName("Analog Hysteresis")]
        [IRDescription("Sets the sensitivity to changes in analogue values to trigger an Input change of state.")]
        public byte AnalogHysteresis { get; set; }

        /// <summary>
        /// This property has no Column attribute. Its value comes from the InputProcessing alias of
        /// whichever raw SQL matches the database in use, and it is marked read-only for editing.
        /// </summary>
        [IRDisplayName("Input Processing")]
        [Visibility(Level = VisLevel.InGrid)]
        [ReadOnly(true)]
        [ProjectedColumn(Alias = "InputProcessing", RawSQL = InputProcessingSql, RawSQLPostgresql = InputProcessingSqlPostgresql)]
        public string InputProcessing { get; set; }

        /// <summary>
        /// This is a stored column but is hidden and read-only in the editor. Nothing in this class
        /// sets it.
        /// </summary>
        [Column]
        [IRCategory("Details")]
        [IRDisplayName("Autogenerated Name")]
        [Visibility(Level = VisLevel.Hidden)]
        [ReadOnly(true)]
        public string AutoGeneratedName { get; set; }

        protected override void Preconstructor()
        {
            // The base setup runs first, and only then are the two defaults below applied on top
            // of it. Every other bool option keeps its default of false.
            base.Preconstructor();

            Summary = true;
            ZoneSelfTestEnabled = true;
        }
    }
}
#pragma warning restore CS0612
