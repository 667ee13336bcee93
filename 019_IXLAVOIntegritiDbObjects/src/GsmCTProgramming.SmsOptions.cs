/*
 * Holds the SMS and reporting options of a GSM comms task as mapped properties. Each property has
 * a Column or ManyToOne mapping plus IR display name, category and, on most, description
 * attributes that label it for editing. The flags and the Contact ID map are plain columns, while
 * the two SMS numbers are composed telephone pairs reached through foreign key columns. Every
 * property except the CID telephone number carries the Changes attribute.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.ComponentModel.DataAnnotations;
    using PostSharp.Aspects;

    public partial class GsmCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Boolean column in the Options category, along with Need_pin, Sms_error_reply and
        /// XmitHistoric.
        /// </summary>
        [Changes]
        [IRDisplayName("General Open/Close")]
        [IRCategory("Options")]
        [IRDescription("Whenever all Areas that are programmed to report Open/Close are turned On, a general Area close is reported. As soon as the first Area is turned Off, a general Area open is reported.  In Area Programming, some Areas can be nominated to be ignored in the general Area calculation allowing them to still be reported individually using a Comms Task that does not have the 'General Open/Close' set.")]
        [Column]
        public bool General_OC { get; set; }

        /// <summary>
        /// Only the flag is stored here; no PIN value is held in this class.
        /// </summary>
        [Changes]
        [IRCategory("Options")]
        [IRDisplayName("Need PIN")]
        [IRDescription("A PIN Code is required to be sent with SMS commands.")]
        [Column]
        public bool Need_pin { get; set; }

        /// <summary>
        /// This is the one flag here with no IRDescription, so its display name is its only label.
        /// </summary>
        [Changes]
        [IRCategory("Options")]
        [IRDisplayName("SMS error reply")]
        [Column]
        public bool Sms_error_reply { get; set; }

        /// <summary>
        /// Lives in the Reporting category beside EnableAlarms; each is its own column and nothing
        /// here stops both being set at once.
        /// </summary>
        [Changes]
        [IRCategory("Reporting")]
        [IRDisplayName("Enable SMS Alarms")]
        [IRDescription("When this option is set, the Comms Task waits for an event to transfer to the FE3000 to be sent as an SMS. If the FE3000 could not successfully communicate the event via SMS there is no backup Comms Task attempted. NOTE: T4000 devices do not accept SMS Alarms and they will not be sent as an SMS.")]
        [Column]
        public bool EnableSMS { get; set; }

        /// <summary>
        /// Separate from EnableSMS, so turning this on does not change the SMS alarm setting.
        /// </summary>
        [Changes]
        [IRCategory("Reporting")]
        [IRDisplayName("Enable Alarms")]
        [IRDescription("When this option is set, the Comms Task waits for an event to transfer to the FE3000.  When an event is detected it is sent to the FE3000 to be reported to the Central Monitoring Station.  The FE3000 will attempt to report the event via one of its many communication paths.  The FE3000 reports back whether or not it was successful with its attempt to communicate the event(s).  If the FE3000 could not successfully communicate the event(s) to the Monitoring Station then the GSM Comms Task can pass the event(s) to its programmed Backup Comms Task.")]
        [Column]
        public bool EnableAlarms { get; set; }

        /// <summary>
        /// Unlike the other flags, the described behaviour happens when this is clear.
        /// </summary>
        [Changes]
        [IRCategory("Options")]
        [IRDisplayName("Xmit Historic")]
        [IRDescription("Send buffered events for an input that has since been isolated or is in an area which has been disarmed.  When this option is clear and there are events buffered for an input, if the input is then isolated, or the area is disarmed only the final event is sent.  When this option is set this functionality is not executed.")]
        [Column]
        public bool XmitHistoric { get; set; }

        /// <summary>
        /// The enum type is nested in CommsTask, not in this class, and the value is stored as a
        /// column.
        /// </summary>
        [Changes]
        [IRCategory("Contact ID")]
        [IRDisplayName("Map")]
        [IRDescription("Select Contact ID Mapping for this Comms Task. \r\nDetermines which zones are uniquely reported.")]
        [Column]
        public CommsTask.CIDMapType CidMap { get; set; }

        /// <summary>
        /// A composed TelephoneQPair held through the SMS1_ID column; the description makes this
        /// the primary number.
        /// </summary>
        [Changes]
        [Composition]
        [IRCategory("Advanced")]
        [IRDisplayName("SMS number 1")]
        [IRDescription("Select a Telephone Number or Telephone Number List to use as the primary Telephone Number in this Comms Task.")]
        [ManyToOne(ColumnName = "SMS1_ID")]
        public TelephoneQPair QualifiedSMSNumber1 { get; set; }

        /// <summary>
        /// Same mapping as the first SMS number but through SMS2_ID; the description makes this the
        /// secondary number.
        /// </summary>
        [Changes]
        [Composition]
        [IRCategory("Advanced")]
        [IRDisplayName("SMS number 2")]
        [IRDescription("Select a Telephone Number or Telephone Number List to use as the secondary Telephone Number in this Comms Task.")]
        [ManyToOne(ColumnName = "SMS2_ID")]
        public TelephoneQPair QualifiedSMSNumber2 { get; set; }

        /// <summary>
        /// Points through CidTelnum_ID to a single TelephoneNumber rather than a TelephoneQPair,
        /// and has neither Changes nor Composition.
        /// </summary>
        [ManyToOne(ColumnName = "CidTelnum_ID")]
        [IRCategory("Advanced")]
        [IRDisplayName("CID Telephone Number")]
        [IRDescription("Select a Telephone Number to use for reporting to a Central Station Digital Receiver.")]
        public TelephoneNumber cid_number { get; set; }
    }
}
