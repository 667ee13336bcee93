using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A Comms Task programming type that is used for configuration of reporting via a dialler.
    /// </summary>
    public partial class DiallerCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Gets or sets a value that determines whether to obey address on event reports or not.
        /// </summary>
        [Column]
        [IRCategory("SIA")]
        [IRDisplayName("Obey Address")]
        [RequiredFirmwareVersion("23.0")]
        [IRDescription("Don't output the address of events that can be considered a 'general fault' E.g. AC fail, System power up etc")]
        public bool SiaObeyAddress { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether to send brief text with an SIA report.
        /// </summary>
        [RequiredFirmwareVersion("23.0")]
        [IRDescription("Send an abbreviated Text version of the review (ASCII encoded)")]
        [Column]
        [IRDisplayName("Send Brief Text")]
        [IRCategory("SIA")]
        public bool SiaBriefText {get;set;}

        /// <summary>
        /// Gets or sets the review filter (optional) for restricting what kind of events to allow.
        /// </summary>
        [ManyToOne(ColumnName = "ReviewFilter_ID")]
        [Composition]
        [IRCategory("Review Options")]
        [IRDescription("Optional review filtering")]
        [IRDisplayName("Review Filter")]
        public CTReviewFilter ReviewFilter { get; set; }

        /// <summary>
        /// Gets or sets a long that represents the time to delay reports in ticks (Greater than 0 will delay reports)
        /// </summary>
        [Column]
        public long DelayReportTicks { get; set; }

        /// <summary>
        /// Gets or sets a value determining the amount of time to delay reporting alarms.
        /// </summary>
        [IRDescription("Enter a Delayed Report Time in Hours, Minutes and Seconds, if required. \r\nDetermines the duration of delay when reporting alarms to the Central Station.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [PersistedProperty("DelayReportTicks")]
        [IRCategory("Options")]
        [IRDisplayName("Delay Report Time")]
        public TimeSpan DelayReport
        {
            // The stored value is DelayReportTicks, and this property reads and writes through it,
            // as PersistedProperty names. One tick is 100 nanoseconds, so a stored 900,000,000
            // reads back as 90 seconds. Zero gives TimeSpan.Zero, which is no delay, since only a
            // value greater than 0 delays reports.
            get { return TimeSpan.FromTicks(DelayReportTicks); }
            // The full tick count is stored with no rounding or clamping here. Sub-millisecond
            // parts survive a round trip, and a negative span or one beyond the editor's bounds is
            // written as given. The TimeEditor bounds of 0 to 65,535,000 ms (65,535 seconds, about
            // 18.2 hours) correspond to 0 to 655,350,000,000 ticks, well inside the range of a
            // long.
            set { DelayReportTicks = value.Ticks; }
        }

        /// <summary>
        /// Gets or sets a value determining whether new events can be reported ahead of multiple break reports on inputs that have already been reported.
        /// </summary>
        [IRCategory("Options")]
        [IRDisplayName("Look Ahead")]
        [Column]
        [IRDescription("New Alarm events will be reported ahead of multi-break reports on Inputs that have already been reported.")]
        public bool LookAhead { get; set; }

        /// <summary>
        /// Gets or sets a value determining whether a general area close is reported once all areas are armed, and a general area open once the first area is disarmed.
        /// </summary>
        [Column]
        [IRDisplayName("General Open/Close")]
        [IRDescription("Whenever all Areas that are programmed to report Open/Close are turned On, a general Area close is reported. As soon as the first Area is turned Off, a general Area open is reported.  In Area Programming, some Areas can be nominated to be ignored in the general Area calculation allowing them to still be reported individually using a Comms Task that does not have the 'General Open/Close' set.")]
        [IRCategory("Options")]
        public bool GeneralOC { get; set; }
        
        /// <summary>
        /// Gets or sets a value that determines whether to send buffered events on an input / area when it becomes deactivated or disarmed before communication when in the buffer.
        /// </summary>
        [IRDescription("Send buffered events for an input that has since been isolated or is in an area which has been disarmed.  When this option is clear and there are events buffered for an input, if the input is then isolated, or the area is disarmed only the final event is sent.  When this option is set this functionality is not executed.")]
        [Column]
        [IRDisplayName("Xmit Historic")]
        [IRCategory("Options")]  
        public bool XmitHistoric { get; set; }

        /// <summary>
        /// Gets or sets a value that represents the maximum online time in milliseconds.
        /// </summary>
        [IRCategory("Options")]
        [IRDisplayName("Maximum Online Time (ms)")]
        [Column]
        [IRDescription("Program the maximum online time in milliSeconds.")]
        public ushort MaxOnlineTimeMS { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of events to send per report call.
        /// </summary>
        [IRDescription("Program the maximum number of events allowed to be reported per call.")]
        [Column]
        [IRDisplayName("Maximum events to send per call")]
        [IRCategory("Options")]
        public ushort MaxEventsPerCall { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of dial attempts that this comms task will use to contact the Central Station.
        /// </summary>
        [IRDisplayName("Maximum Dial Attempts")]
        [IRDescription("Determines the maximum dial attempts this Comms Task will use to contact the Central Station.")]
        [Column]
        [IRCategory("Options")]
        public byte MaxDialAttempts { get; set; }

        /// <summary>
        /// Gets or sets the input used to indicate the status of the dialler (on-hook or off-hook).
        /// </summary>
        [IRDescription("Select an Input to be used to indicate indicate the status of the dialler (on-hook or off-hook). \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.")]
        [ManyToOne(ColumnName = "OnlineInput_ID")]
        [IRDisplayName("Online Input")]
        public Input OnlineInput { get; set; }
    }
}
