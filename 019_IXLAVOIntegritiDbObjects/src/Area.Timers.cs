/*
 * Declares part of the Area entity: general arming flags, reporting and siren links, and four
 * timers. Each timer is stored as a long tick count in its own mapped column. It is shown to
 * editors through a TimeSpan wrapper property whose PersistedProperty attribute names that column,
 * so both properties read and write one shared value. Attributes supply display names, categories,
 * descriptions and editor limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Area : ControllerEntity, IControlNeedsConfirmation, ILocationBoundsProvider
    {
        [IRDisplayName("Isolate On Access Arm")]
        [Column]
        [IRCategory("General")]
        [IRDescription("When arming from an access attempt, 3 badge arm, button arm or Area Toggle badge, don't fail the arm")]
        public bool IsolateOnAccess { get; set; }

        [Column]
        [IRDisplayName("Detailed Area Events")]
        [IRCategory("General")]
        [IRDescription("If set, adds more detailed contact ID alarms that are reported eg. when an Area fails to arm due to unsealed inputs")]
        public bool DetailedAreaEvents { get; set; }

        [Column]
        [IRCategory("General")]
        [IRDisplayName("Use 2 Stage Arming From Terminals")]
        [IRDescription("Refer EN50131")]
        public bool Use2ndStageArmingFromTerminals { get; set; }

        /// <summary>
        /// Keeps the value bound to the ClientCode column under a different property name; as a
        /// ushort it holds 0 to 65535.
        /// </summary>
        [Column(ColumnName = "ClientCode")]
        public ushort ObsoleteClientCode { get; set; }

        /// <summary>
        /// Declared as the base Entity type so it can hold either a single number or a list.
        /// TypeFilter limits the choice to TelephoneNumber and TelephoneNumberList, and the link is
        /// stored in the sms_telephone_number column.
        /// </summary>
        [Visibility(VisLevel.AlwaysVisible)]
        [IRDescription("If set, this will override both the telephone number programmed in the reporting comms task, & the number programmed in the process group.")]
        [IRDisplayName("SMS Number")]
        [ManyToOne(ColumnName = "sms_telephone_number")]
        [IRCategory("Reporting")]
        [TypeFilter(new[] { typeof(TelephoneNumber), typeof(TelephoneNumberList) })]
        public Entity SmsPhoneNumber { get; set; }


        #region entry time

        /// <summary>
        /// Raw storage for EntryTime in 100-nanosecond ticks, so a 30 second delay is stored as
        /// 300,000,000.
        /// </summary>
        [Column]
        public long EntryTimeTicks { get; set; }

        /// <summary>
        /// The editor bounds are 0 to 6553500 ms, which is 6553.5 s or 1 h 49 min 13.5 s. The
        /// setter itself does not clamp, so values set in code are not held to this range.
        /// </summary>
        [IRCategory("Entry / Exit")]
        [IRDescription("Sets the Entry delay period upon triggering an entry zone.")]
        [IRDisplayName("Entry Delay")]
        [PersistedProperty("EntryTimeTicks")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500L, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public TimeSpan EntryTime
        {
            // Converting ticks to TimeSpan and back loses nothing, since a TimeSpan is itself a
            // tick count.
            get { return TimeSpan.FromTicks(EntryTimeTicks); }
            set { EntryTimeTicks = value.Ticks; }
        }

        #endregion

        #region exit time

        [Column]
        public long ExitTimeTicks { get; set; }

        /// <summary>
        /// Uses the same storage pattern and editor range as EntryTime, bound to ExitTimeTicks.
        /// </summary>
        [PersistedProperty("ExitTimeTicks")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Entry / Exit")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500L, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [IRDisplayName("Exit Delay")]
        [IRDescription("Sets the Exit delay period on Area arming if required.")]
        public TimeSpan ExitTime
        {
            get { return TimeSpan.FromTicks(ExitTimeTicks); }
            set { ExitTimeTicks = value.Ticks; }
        }
        #endregion

        /// <summary>
        /// Links are held in the RefAreaSirenModule join table, keyed by Area_ID on this side. Only
        /// control modules, expander modules and graphic terminals can be chosen.
        /// </summary>
        [IRDisplayName("Siren Modules")]
        [IRCategory("Sirens")]
        [ManyToMany("RefAreaSirenModule", LocalColumnName = "Area_ID")]
        [TypeFilter(new[] { typeof(ControlModule), typeof(ExpanderModule), typeof(GraphicTerminal) })]
        [IRDescription("Determines what sirens will sound when an input programmed to activate sirens is triggered.")]
        public List<LANModuleBase> SirenModules { get; set; }

        #region siren time

        /// <summary>
        /// Tick storage behind SirenTime.
        /// </summary>
        [Column]
        public long SirenTimeTicks { get; set; }
        /// <summary>
        /// The stated maximum is the editor limit of 6553500 ms cut down to whole seconds.
        /// </summary>
        [IRDescription("Determines the siren activation time for sirens assigned to this Area.  Check local regulations for any limits on the length of time that Sirens are allowed to run.\r\nMaximum value is 1 hr, 49 min, 13 sec.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500L, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [PersistedProperty("SirenTimeTicks")]
        [IRCategory("Sirens")]
        [IRDisplayName("Siren Time")]
        public TimeSpan SirenTime
        {
            get { return TimeSpan.FromTicks(SirenTimeTicks); }
            set { SirenTimeTicks = value.Ticks; }
        }
        #endregion

        #region holdoff time

        /// <summary>
        /// Tick storage behind HoldoffTime, the delay before siren activation.
        /// </summary>
        [Column]
        public long HoldoffTimeTicks { get; set; }

        [PersistedProperty("HoldoffTimeTicks")]
        [IRDisplayName("Holdoff Time")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500L, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [IRDescription("Determines the Siren Holdoff time for sirens assigned to this Area.  The Siren Holdoff time is the amount of time that Siren activation will be delayed.\r\nMaximum value is 1 hr, 49 min, 13 sec.")]
        [IRCategory("Sirens")]
        public TimeSpan HoldoffTime
        {
            // Reads and writes HoldoffTimeTicks directly, so a change to either property shows in
            // the other at once.
            get { return TimeSpan.FromTicks(HoldoffTimeTicks); }
            set { HoldoffTimeTicks = value.Ticks; }
        }
        #endregion


    }
}
