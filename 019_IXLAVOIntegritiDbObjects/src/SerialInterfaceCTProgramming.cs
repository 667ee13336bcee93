using System;



using System.Xml.Serialization;
using System.Linq;


using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The programming definition for a serial interface communications task
    /// </summary>
    [Table]
    [TypeId(CommsTask.CommsTaskType.SerialInterface)]
    public class SerialInterfaceCTProgramming : CommsTaskProgramming
    {
        #region properties
        /// <summary>
        /// Returns the comms task type
        /// </summary>
        public override CommsTask.CommsTaskType Type
        {
            // This override returns the same type that the TypeId attribute gives the class, so
            // code that asks an instance and code that maps rows by type id get the same answer.
            get { return CommsTask.CommsTaskType.SerialInterface; }
        }
        /// <summary>
        /// Actions performed when this instance is constructed
        /// </summary>
        protected override void Preconstructor()
        {
            // The base preconstructor runs first so the inherited state is set up before the parts
            // owned by this task are created.
            base.Preconstructor();
            // Rs232 is a composition of this task, so each instance starts with its own serial
            // settings object; without it the editor and persistence would meet a null serial
            // interface on a new task.
            Rs232 = new Rs232();
            // The review filter is also owned by this task and is created here for the same
            // reason, so a new task always has a filter to edit rather than null.
            this.ReviewFilter = new CTReviewFilter();

        }

        /// <summary>
        /// Defines the serial line parameters for this RCT
        /// </summary>
        [IRCategory("Connectivity")]
        [IRDisplayName("RS-232 Serial Interface")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [Composition]
        [ManyToOne(ColumnName = "SerialInterface_ID")]
        public Rs232 Rs232 { get; set; }

        /// <summary>
        /// An optional input to watch for loss of connection
        /// </summary>
        [IRCategory("Settings")]
        [IRDisplayName("Online Input")]
        [IRDescription("Input to alarm when not online")]
        [ManyToOne(ColumnName = "OnlineInput_ID")]
        public Input OnlineInput { get; set; }
        /// <summary>
        /// An optional input to indicate when reporting has failed
        /// </summary>
        [IRDisplayName("Fail Input")]
        [ManyToOne(ColumnName = "FailInput_ID")]
        [IRDescription("Input to alarm when the ARC Reporting has failed")]
        [IRCategory("Settings")]
        public Input FailInput { get; set; }
        /// <summary>
        /// An optional input to indicate when a back-up CT is running
        /// </summary>
        [ManyToOne(ColumnName = "BackupInput_ID")]
        [IRDescription("Input to alarm when the backup CT is running")]
        [IRCategory("Settings")]
        [IRDisplayName("Backup Input")]
        public Input BackupInput { get; set; }

        /// <summary>
        /// Which format to use
        /// </summary>
        [IRDisplayName("Format")]
        [IRCategory("Reporting")]
        [Column]
        [IRDescription("Select Reporting Format for this Comms Task.")]
        public CommsTask.DiallerFormat Format { get; set; }

        /// <summary>
        /// Review filter mask
        /// </summary>
        [IRDescription("Optional review filtering")]
        [IRDisplayName("Review Filter")]
        [ManyToOne(ColumnName = "ReviewFilter_ID")]
        [IRCategory("Reporting")]
        [Composition]
        public CTReviewFilter ReviewFilter { get; set; }

        /// <summary>
        /// Force calculation of OpenClose for Id/IrfastFormat
        /// For IoType=iotSMS select that one Text to be Sent for open or close
        /// </summary>
        [IRDescription("Select general OC for CID/IrFast or SMS area open close xmits")]
        [IRDisplayName("General OC")]
        [IRCategory("Settings")]
        [Column]
        public bool GeneralOC { get; set; }

        /// <summary>
        /// Getter/Setter for property.
        /// </summary>
        [Column]
        [IRCategory("Settings")]
        [IRDisplayName("Send buffered isolated events")]
        public bool XmitHistoric { get; set; }

        /// <summary>
        /// Getter/Setter for property.
        /// </summary>
        [IRCategory("Settings")]
        [Column]
        [IRDisplayName("Allow arm/disarm control of areas")]
        public bool AllowControl { get; set; }

        /// <summary>
        /// When only polling and no response is acceptable - generate a poll every period
        /// </summary>
        [IRDescription("When selected, the controller will generate polls instead of waiting to receive them")]
        [Column]
        [IRCategory("Settings")]
        [IRDisplayName("Generate Polls")]
        public bool GeneratePoll { get; set; }

        /// <summary>
        /// Getter/Setter for property.
        /// </summary>
        [IRCategory("IRFast")]
        [IRDisplayName("Send Text")]
        [IRDescription("Send Review text for each event reported.")]
        [Column]
        public bool IRFastText { get; set; }

        /// <summary>
        /// Getter/Setter for property.
        /// </summary>
        [IRCategory("IRFast")]
        [Column]
        [IRDisplayName("Send Contact ID")]
        [IRDescription("Send an equivalent Contact ID string for each event reported, using the mapping option selected. This is useful when the automation system cannot understand native IRfast information.")]
        public bool IRFastCID { get; set; }

        /// <summary>
        /// Getter/Setter for property.
        /// </summary>
        [IRCategory("IRFast")]
        [Column]
        [IRDisplayName("Send Time")]
        [IRDescription("Send a text string of the Time/Date the event was recorded into review.")]
        public bool IRFastTime { get; set; }

        /// <summary>
        /// Getter/Setter for property.
        /// </summary>
        [Column]
        [IRCategory("IRFast")]
        [IRDisplayName("C3K Compatible")]
        [IRDescription("The C3K Compatible Map is implemented for reporting Input events to Receivers and/or Automation Software that have not yet been updated for Integriti IRFast mapping.")]
        public bool IRFastC3Kmap { get; set; }


        /// <summary>
        /// 300 baud for IRFast
        /// </summary>

        [IRDisplayName("300 BAUD")]
        [IRDescription("Forces all communications to 300 Baud instead of the default 1200 Baud. This need only be set if there are communication" +
                          " difficulties at 1200 Baud")]
        [Column]
        [IRCategory("IRFast")]
        public bool IRFast300baud { get; set; }

        /// <summary>
        /// Getter/Setter for property.
        /// </summary>
        [Column]
        [IRDisplayName("XMIT Info")]
        [IRDescription("Send miscellaneous panel information before hanging up, including panel serial number, software version and security option settings.")]
        [IRCategory("IRFast")]
        public bool IRFastxmit_info { get; set; }

        /// <summary>
        /// Getter/Setter for property.
        /// </summary>
        [IRDisplayName("Save Time")]
        [IRDescription("Causes the Receiver to Update the panel time and date from its system clock prior to hanging up.")]
        [Column]
        [IRCategory("IRFast")]
        public bool IRFastsave_time { get; set; }

        /// <summary>
        /// Poll Time in ticks
        /// </summary>
        [Column]
        public long PollTimeTicks { get; set; }

        /// <summary>
        /// Poll time as timespan
        /// </summary>
        [IRCategory("Settings")]
        [IRDisplayName("Poll Time")]
        [IRDescription("Interval at which polls with the connected receiver are expected")]
        [PersistedProperty("PollTimeTicks")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 255000, EditMask = @"m 'mins' ss 'secs'")]
        public TimeSpan PollTime
        {
            // PollTimeTicks is the stored column and this property only converts it, so the two
            // can never disagree. A TimeSpan tick is 100 ns, so a 90 second poll is stored as
            // 900,000,000 ticks. The editor limits input to 0 to 255,000 ms, which is at most
            // 2,550,000,000 ticks; values written by code are not range checked here.
            get { return TimeSpan.FromTicks(PollTimeTicks); }
            // Setting the TimeSpan writes the ticks straight through, so negative or
            // sub-millisecond spans are kept as given and the editor's minute/second mask only
            // controls how they are shown.
            set { PollTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// Which Contact ID mapping to use
        /// </summary>
        [IRDisplayName("Contact ID Map")]
        [IRCategory("Reporting")]
        [Column]
        [IRDescription("Select Contact ID Mapping for this Comms Task. \r\nDetermines which zones are uniquely reported.")]
        public CommsTask.CIDMapType CidMap { get; set; }

        /// <summary>
        /// Client code
        /// </summary>
        [IRDisplayName("Client Code")]
        [IRCategory("Reporting")]
        [Column]
        [IRDescription("Determines the account code sent when reporting events to the Central Station. \r\nThis is the default Client Code for this Comms Task which will be used if there is no Client Code programmed in the Area in which the event to report has occurred.")]
        public string ClientCode { get; set; }

        #endregion

    }
}
