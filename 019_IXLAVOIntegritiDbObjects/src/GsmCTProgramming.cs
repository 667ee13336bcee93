/*
 * Holds the GSM-type programming for a comms task as a mapped entity. Its columns store a client
 * code and several SMS and reporting flags. It also owns an RS-232 serial interface, two qualified
 * SMS number pairs and two review filters, all created in Preconstructor. SMSNumber1 and
 * SMSNumber2 are pass-throughs to the What member of those pairs, so they depend on Preconstructor
 * having run.
 */
using System;
using System.Linq;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
    #region --CTProgramming Types--

    [IRDisplayName("Comms Task Programming")]
    [Table]
    [TypeId(CommsTask.CommsTaskType.GSM)]
    [Serializable]
    public partial class GsmCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Returns the constant GSM, the same value named in the TypeId attribute on the class.
        /// </summary>
        public override CommsTask.CommsTaskType Type { get { return CommsTask.CommsTaskType.GSM; } }

        /// <summary>
        /// Does no setup itself; the owned objects are created in Preconstructor instead.
        /// </summary>
        public GsmCTProgramming()
        {

        }

        protected override void Preconstructor()
        {
            // The base setup runs first, and this type's own members are created after it.
            base.Preconstructor();
            // SMSNumber1 and SMSNumber2 dereference these pairs, so without them those accessors
            // would throw NullReferenceException.
            QualifiedSMSNumber1 = new TelephoneQPair();
            QualifiedSMSNumber2 = new TelephoneQPair();
            this.Rs232 = new Rs232();
            // Two separate filter instances let the general review filter and the SMS review
            // filter be set independently.
            ReviewFilter = new CTReviewFilter();
            SMSReviewFilter = new CTReviewFilter();
        }

        #region --TransientMapped properties--

        /// <summary>
        /// The value is mapped through the SerialInterface column and marked as a composition; a
        /// fresh instance is assigned in Preconstructor.
        /// </summary>
        [IRDisplayName("RS-232 Serial Interface")]
        [ManyToOne(ColumnName = "SerialInterface")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the Port that the Modem is connected to.")]
        [Composition]
        [IRCategory("Connectivity")]
        public Rs232 Rs232 { get; set; }

        /// <summary>
        /// This string and ObsoleteClientCode are separate properties in separate columns, and
        /// nothing here converts one into the other.
        /// </summary>
        [ColumnAttribute, IRDisplayName("Client Code"), IRDescription("Determines the account code sent when reporting events to the Central Station. \r\nThis is the default Client Code for this Comms Task which will be used if there is no Client Code programmed in the Area in which the event to report has occurred."), IRCategory("Reporting")]
        public string Client_Code { get; set; }

        /// <summary>
        /// The uint value is stored in the column named ClientCode, while the string Client_Code
        /// uses its own default column.
        /// </summary>
        [Column(ColumnName = "ClientCode")]
        public uint ObsoleteClientCode { get; set; }

        /// <summary>
        /// TypeFilter limits the choice to TelephoneNumber or TelephoneNumberList entities.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("SMS number 1")]
        [IRCategory("Reporting")]
        [TypeFilter(new Type[] {typeof( TelephoneNumber), typeof( TelephoneNumberList) })]
        [IRDescription("Use this Telephone Number setting for the primary SMS number if the Telephone number does not need to be qualified in any way.")]
        public Entity SMSNumber1 { get { return QualifiedSMSNumber1.What; }
            // Setting replaces only What inside the existing pair; the pair object itself is kept.
            set { QualifiedSMSNumber1.What = value; } }

        [IRDisplayName("SMS number 2")]
        [IRCategory("Reporting")]
        [TypeFilter(new Type[] {typeof( TelephoneNumber), typeof( TelephoneNumberList) })]
        [IRDescription("Use this Telephone Number setting for the secondary SMS number if the Telephone number does not need to be qualified in any way.")]
        public Entity SMSNumber2
        {
            // Like SMSNumber1, this reads and writes What on QualifiedSMSNumber2; assigning null
            // stores null in What rather than removing the pair.
            get { return QualifiedSMSNumber2.What; }
            set { QualifiedSMSNumber2.What = value; }
        }

        #endregion =================================================

        #region --Programming options.--

        /// <summary>
        /// This flag and the ones after it are plain bool columns, so a new instance starts with
        /// each set to false.
        /// </summary>
        [Column, IRDisplayName("SMS General Open/Close"), IRDescription("Whenever all Areas that are programmed to report Open/Close are turned On, a general Area close is reported. As soon as the first Area is turned Off, a general Area open is reported.  In Area Programming, some Areas can be nominated to be ignored in the general Area calculation allowing them to still be reported individually using a Comms Task that does not have the 'General Open/Close' set."), IRCategory("Options")]
        public bool Sms_general_OC { get; set; }

        [Column, IRDisplayName("SMS Xmit Historic"), IRDescription("Send buffered events for an input that has since been isolated or is in an area which has been disarmed.  When this option is clear and there are events buffered for an input, if the input is then isolated, or the area is disarmed only the final event is sent.  When this option is set this functionality is not executed."), IRCategory("Options")]
        public bool Sms_xmit_historic { get; set; }

        [Column, IRDisplayName("Update Time"), IRDescription("The Control Module’s Real-time clock will be updated from the FE3000 status packet every hour on the half-hour."), IRCategory("Options")]
        public bool Update_time { get; set; }

        [Column, IRDisplayName("Save RSSI"), IRDescription("Save RSSI information to Review allows the Received Signal Strength Information to be logged to Review."), IRCategory("Options")]
        public bool Save_rssi { get; set; }

        [Column, IRDisplayName("Alarm look ahead"), IRDescription("New alarms will be reported ahead of multi-break messages for Inputs that have already reported."), IRCategory("Options")]
        public bool Alarm_look_ahead { get; set; }

        [Column, IRDisplayName("SMS look ahead"), IRDescription("New SMS alarm messages will be reported ahead of multi-break messages for Inputs that have already reported."), IRCategory("Options")]
        public bool Sms_look_ahead { get; set; } 

        #endregion
    }

    #endregion
}
