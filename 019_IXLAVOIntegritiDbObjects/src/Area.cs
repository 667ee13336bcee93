/*
 * Defines the Area record, a controller entity whose reporting and arming options are persisted as
 * columns and shown in the editor through the IR display attributes. It reports its entity kind as
 * Area, matching its TypeId attribute. It holds two SQL fragments that build, for the current
 * entity row, a list of each linked input with its process group. It also declares many private
 * state fields, none of which the members shown here read or write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [EntityDisplayName("Area", "Areas")]
    [TypeId(IXLAVO.Integriti.DbObjects.EntityType.Area)]
    public partial class Area : IXLAVO.Integriti.DbObjects.ControllerEntity, IXLAVO.Integriti.DbObjects.IControlNeedsConfirmation, ILocationBoundsProvider
    {
        // Constructors                                                     
        public Area() { }                                                   
        /// <param name="number">The integer unique key for this Controller Object.</param>
        public Area(Controller controller, int number) : base(controller, number) { }


        /// <summary>
        /// Fixed to EntityType.Area so the base ControllerEntity sees the same kind that the TypeId
        /// attribute declares; the two must change together.
        /// </summary>
        protected override IXLAVO.Integriti.DbObjects.EntityType EntityType
        {
            get { return IXLAVO.Integriti.DbObjects.EntityType.Area; }
        }

        #region Normal Members

        /// <summary>
        /// Both fragments are correlated subqueries that expect the outer query to expose an
        /// "entity" alias, and they match RefInputArea rows on Area_ID = entity.id. Each row
        /// becomes "input (group)", a missing name becomes [BLANK], and rows are joined with ", ".
        /// The first uses the SQL Server FOR XML PATH idiom. Two rows "Door" with "PG1" and no
        /// input with "PG2" concatenate to ", Door (PG1), [BLANK] (PG2)". STUFF(...,1,2,'') then
        /// drops the leading two characters, giving "Door (PG1), [BLANK] (PG2)". The TYPE/.value
        /// step returns the text with XML escaping undone, so a name containing &amp; comes back as
        /// &amp;.
        /// </summary>
        private const string
            InputGroupsXmlSql = "Stuff (( Select ', ' + IsNull(ei.name, '[BLANK]') + ' (' + IsNull(epg.name, '[BLANK]') + ')' From RefInputArea ria left join entity ei on ei.id = ria.Input_ID left join entity epg on epg.id = ria.ProcessGroup_ID Where ria.Area_ID = entity.id For XML Path('') ,TYPE).value('(./text())[1]','NVARCHAR(MAX)' ), 1, 2, '')",
            InputGroupsStringAggSql = "(Select string_agg((coalesce(ei.name, '[BLANK]') || ' (' || coalesce(epg.name, '[BLANK]') || ')' ), ', ') From dbo.RefInputArea ria left join dbo.entity ei on ei.id = ria.Input_ID left join dbo.entity epg on epg.id = ria.ProcessGroup_ID Where ria.Area_ID = entity.id group by ria.Area_ID)";

        private bool isArmed;
        private bool isBypassed;
        private bool isInitialized;
        private bool isMuted;
        private bool isPaused;
        private bool isLocked;
        private string displayLabel;
        private bool isArmed2;
        private bool isArchived;
        private bool isAlarmActive;
        private bool isReserved;
        /// <summary>
        /// As a ushort this delay can only hold 0 to 65535 and can never be negative.
        /// </summary>
        private ushort entryDelay;
        private Entity owner;
        private long openedTicks;
        private long closedTicks;
        private List<LANModuleBase> lanModules;
        private long armedTicks;
        private long disarmedTicks;
        private Area.SirenMode daySirenMode;
        private Area.SirenMode nightSirenMode;
        /// <summary>
        /// A byte, so the volume is limited to 0 to 255.
        /// </summary>
        private byte sirenVolume;
        private Action onArmed;
        private Action closedHandler;
        private uint alarmCount;
        private uint faultCount;
        private Action alarmHandler;
        private Action onAlarmCleared;
        private Action armHandler;
        private Action disarmHandler;
        private Action exitStartHandler;
        private Action exitEndHandler;
        private Action entryStartHandler;
        private Action entryEndHandler;
        private Action faultHandler;
        private Action onChimeCleared;
        private Action bypassHandler;
        private Action onDoorClosed;
        private Action forceArmHandler;
        private Action forceDisarmHandler;
        private Action onStateReset;
        private bool isSirenEnabled;
        private bool isChimeEnabled;
        private Area linkedArea;
        private bool isLinkedToParent;
        private long lastChangeTicks;
        private byte eventCode;
        private long lastArmTicks;
        private long lastDisarmTicks;
        private byte armPriority;
        private long exitTimeoutTicks;
        private Entity monitoringEntity;
        private bool isExitDelayActive;
        private bool isEntryDelayActive;
        private bool isReadyToArm;
        private ProcessGroup.SirenTones alarmSirenTone;
        private ProcessGroup.SirenTones sirenTones;
        private ProcessGroup.SirenTones alarmSirenTone2;
        private ProcessGroup.SirenTones entrySirenTone;
        private ProcessGroup.SirenTones armedSirenTone;
        private ProcessGroup.SirenTones chimeSirenTone;
        private long chimeDurationTicks;
        private long closingCount;
        private bool isEntryLocked;
        private byte sirenLevel;
        private long entryTimeTicks;
        private long exitTimeTicks;
        private long armTimeTicks;
        private bool isOpenAfterAlarmPending;
        private bool isOpenCloseEnabled;
        private bool closeAtExitStart;
        private bool isArmWithoutExit;
        private Entity keypadEntity;
        private List<RefInputArea> inputs;
        private bool excludeFromGeneral;
        private string clientCode;


        #region Properties


        /// <summary>
        /// When set, this area will report openings to the monitoring stations.
        /// </summary>
        [IRDescription("Report Openings for this area.")]
        [IRDisplayName("Report Openings")]
        [IRCategory("Reporting")]
        [Column()]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Boolean ReportOpenings { get; set; }


        /// <summary>
        /// When set, this area will report closings to the monitoring stations.
        /// </summary>
        [IRDescription("Report Closings for this area.")]
        [IRDisplayName("Report Closings")]
		[Column()]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRCategory("Reporting")]
        public Boolean ReportClosings
		{
			// Auto-implemented and persisted through [Column]. Like ReportOpenings, it carries the
			// Default_WithAutoExpand visibility level.
			get; set;
		}

        /// <summary>
        /// Auto-implemented with its own hidden backing store. The private closeAtExitStart field
        /// declared above is a separate value that this property neither reads nor writes.
        /// </summary>
        [IRDisplayName("Close At Exit Start")]
        [IRDescription("Report the closing event to the monitoring station at the beginning of the exit delay (instead of the end)")]
        [IRCategory("Reporting")]
		[Column()]
		public Boolean CloseAtExitStart
		{
			get; set;
		}

		/// <summary>
		/// Supress Openings being reported unless an alarm is reported first.
		/// </summary>
		[IRDescription("Only Report Openings for this area if an alarm report has occurred since closing.")]
        [IRDisplayName("Report Openings After Alarm")]
        [IRCategory("Reporting")]
        [Column()]
		public Boolean ReportOpenAfterAlarm
		{
			// Persisted, but unlike ReportOpenings and ReportClosings it has no Visibility
			// attribute, so it uses whatever default visibility applies.
			get; set;
		}

		/// <summary>
		/// Independently Report Open / Close if 24hr part of area in armed or disarmed state.
		/// </summary>
		[IRDescription("Report Openings or Closings if the 24hr part of area in armed or disarmed.")]
        [IRDisplayName("Report 24 Hour Open / Close")]
        [IRCategory("Reporting")]
        [Column()]
		public Boolean Report24HourOpenClose
		{
			// A plain persisted flag, independent of ReportOpenings and ReportClosings; nothing
			// here couples the three values.
			get; set;
		}

		/// <summary>
		/// When set, this area will not be included in the general Open and Close reporting.
		/// </summary>
		[IRDescription("Do not include this area as part of a general area open / close.")]
        [IRDisplayName("Exclude from General Open / Close")]
        [IRCategory("Reporting")]
        [Column()]
		public Boolean ExcludeFromGeneral
		{
			// Auto-implemented. The private excludeFromGeneral field is a different storage
			// location, so setting this property leaves that field unchanged.
			get; set;
		}

        /// <summary>
        /// Client code sent with events from this area.
        /// </summary>
		[Column()]
        [IRDescription("Determines the Client Code to be sent when reporting events from this Area.  "
                        + "\r\nA Client Code may be entered for any Areas where the Client Code needs "
                        + "to be different from the one programmed in the relevant Comms Task.")]
        [IRDisplayName("Client Code")]
        [IRCategory("Reporting")]
        public string Client_Code { get; set; }

		/// <summary>
		/// When set, the "exit delay" will not occur if the area is armed without using a keypad.
		/// </summary>
        [IRCategory("General")]
		[Column()]
		[IRDescription("When enabled, the 'exit delay' will only happen if arming from a keypad\n"
						+ "(ie arming via automation / software / 3-badge arming / etc will happen immediately)")]
		[IRDisplayName("Remote Arming Suppresses Exit Delay")]
        public Boolean ArmWithoutExit
		{
			// Auto-implemented and persisted. It does not read or write the private
			// isArmWithoutExit field, which stays at its own value.
			get; set;
		}


		#endregion

        #endregion
	}
}
