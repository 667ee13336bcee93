/*
 * Declares the communications settings that a ProcessGroup stores, as one part of the partial
 * class. Each property carries ORM attributes: plain values are mapped with Column, and references
 * to other entities are mapped with ManyToOne on a named column. The IR attributes group every
 * property under the "Communications" category and give it a display name and description text.
 * The two swinger properties work as a pair: SwingerStates chooses which reported states count,
 * and MaxSwinger caps that count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
    #region ProcessGroup


    public partial class ProcessGroup : GlobalEntity
    {
        #region Communications

        /// <summary>
        /// Composition reference stored in the CommsTaskGroups column. According to its
        /// description, an empty selection lets any comms task report input events.
        /// </summary>
        [IRCategory("Communications")]
		[IRDisplayName("Comms Task Groups")]
		[IRDescription("Option to allow Input event reporting to be filtered based on the type of Input.\nIf one or more Groups are enabled in these options, the Input events will only be reported by Comms Tasks that have:\n - At least one matching Comms Task Group enabled, \nOr\n - No Comms Task Groups enabled. \nIf no groups are enabled in these options, the Input events can be reported by any Comms Task, regardless of how the Comms Task Group options have been set in the Comms Task Programming.")]
		[Composition]
		[ManyToOne(ColumnName = "CommsTaskGroups")]
		public CommsTaskGroup CommsTaskGroups { get; set; }
		

		[IRDisplayName("Report Entry")]
		[IRDescription("Report alarm events during Entry delay.")]
		[Column]
        [IRCategory("Communications")]
		public Boolean ReportEntry { get; set; }
		

		/// <summary>
		/// The display name is "Report Exit", but code must use the property name CommsOnExit.
		/// </summary>
		[IRDisplayName("Report Exit")]
		[IRDescription("Report alarm events during Exit delay.")]
		[Column]
        [IRCategory("Communications")]
		public Boolean CommsOnExit { get; set; }
		

		[IRDisplayName("No Xmit Restore")]
		[IRDescription("Don't report Input state restores.")]
		[Column]
        [IRCategory("Communications")]
		public Boolean NoRestore { get; set; }
		

		[IRDisplayName("Delay Report")]
		[IRDescription("Delay Reporting of events by the Comms Task Delay Report Time.")]
		[Column]
        [IRCategory("Communications")]
		public Boolean DelayReport { get; set; }
		

		/// <summary>
		/// Because the type is Byte, the limit ranges from 0 to 255. The reports it counts are
		/// those in the states picked by SwingerStates.
		/// </summary>
		[IRDisplayName("Swinger Shutdown Max")]
		[IRDescription("Maximum number of reports that can be sent before the input is isolated.")]
		[Column]
        [IRCategory("Communications")]
		public Byte MaxSwinger { get; set; }
		

		/// <summary>
		/// Because the type is UInt16, the value ranges from 0 to 65535. It is joined with the
		/// input's CID point number in Contact ID reports.
		/// </summary>
		[IRDisplayName("Contact ID Message Type")]
		[IRDescription("This is combined with the inputs CID point number when reporting via Contact ID")]
		[Column]
        [IRCategory("Communications")]
		public UInt16 CIDMessage { get; set; }
		

		[IRDisplayName("SIA Type")]
		[IRDescription("Sets the SIA reporting type that will be used for reports.")]
		[Column]
        [IRCategory("Communications")]
		public SIAReportType SiaType { get; set; }
		

		[IRDisplayName("Report Type")]
		[IRDescription("Sets the Reporting type that will be used for reports.")]
		[Column]
        [IRCategory("Communications")]
		public GenericReportType ReportType { get; set; }
		

		/// <summary>
		/// The property is typed as the base Entity, and TypeFilter limits it to a TelephoneNumber
		/// or a TelephoneNumberList. It is stored in the sms_telephone_number column.
		/// </summary>
		[IRDisplayName("SMS Number")]
		[IRDescription("If set, this will override the telephone number programmed in the reporting comms task.")]
		[Visibility(VisLevel.AlwaysVisible)]
        [IRCategory("Communications")]
		[TypeFilter(new [] { typeof(TelephoneNumber), typeof(TelephoneNumberList) })]
		[ManyToOne(ColumnName = "sms_telephone_number")]
		public Entity SmsPhoneNumber { get; set; }
		

		[IRDisplayName("Swinger Shutdown States")]
		[IRDescription("Define the Input States that, if reported, will be used in the Swinger Shutdown count.")]
		[Composition]
        [IRCategory("Communications")]
		[ManyToOne(ColumnName = "SwingerStates")]
		public ZoneStates SwingerStates { get; set; }
		

        #endregion
    }
    #endregion
}
