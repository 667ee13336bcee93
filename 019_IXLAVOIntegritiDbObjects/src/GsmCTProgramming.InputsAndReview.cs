/*
 * Holds the GSM comms task settings that are saved with the record: two telephone number
 * references, five GSM status inputs, two review filters and two IRFast flags. Each is an
 * auto-property whose attributes map it to a column or foreign key and give it a display name,
 * description and category.
 */
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Serialization;
using IXLAVO.Util.Translation;
using PostSharp.Aspects;
using System;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class GsmCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {


		/// <summary>
		/// The description calls this number mandatory for SMS, but the property accepts null and
		/// nothing here checks it.
		/// </summary>
		[ManyToOne(ColumnName = "ServiceTelnum_ID")]
		[IRDisplayName("Service Telephone Number")]
		[IRDescription("Select a Telephone Number for the SMS service centre.  This number can be obtained from the Network you subscribe to and is mandatory for any SMS operations.")]
		[IRCategory("Advanced")]
		public TelephoneNumber service_number
		{
			get;
			set;
		}


		/// <summary>
		/// Its description says it only matters when the Need PIN option is off.
		/// </summary>
		[ManyToOne(ColumnName = "SmsControlTelnum_ID")]
		[IRDisplayName("SMS Control Number")]
		[IRDescription("Select a Telephone Number to define a number that is allowed to perform SMS Control operations if the “Need PIN” option is not enabled.")]
		[IRCategory("Advanced")]
		public TelephoneNumber sms_control_number
		{
			get;
			set;
		}


		/// <summary>
		/// This and the four Input properties below each have their own foreign key column, so a
		/// different zone can be assigned to each GSM condition.
		/// </summary>
		[ManyToOne(ColumnName = "GsmRegInput_ID")]
		[IRDisplayName("GSM reg input")]
		[IRDescription("This Zone will indicate changes in the state of the GSM modem registration.  The input is alarmed when the modem de-registers and sealed when the modem re-registers")]
		[IRCategory("Advanced")]
		public Input GsmRegInput
		{
			get;
			set;
		}


		[ManyToOne(ColumnName = "GsmSignalInput_ID")]
		[IRDisplayName("GSM signal input")]
		[IRDescription("This Zone will indicate changes in the state of the GSM signal.")]
		[IRCategory("Advanced")]
		public Input GsmSignalInput
		{
			get;
			set;
		}


		[ManyToOne(ColumnName = "GsmFailInput_ID")]
		[IRDisplayName("GSM fail input")]
		[IRDescription("This Zone will indicate when the GSM fails.")]
		[IRCategory("Advanced")]
		public Input GsmFailInput
		{
			get;
			set;
		}


		[ManyToOne(ColumnName = "GsmBackupInput_ID")]
		[IRDisplayName("GSM backup input")]
		[IRDescription("This Zone will indicate when the Backup Comms Task is Triggered.")]
		[IRCategory("Advanced")]
		public Input GsmBackupInput
		{
			get;
			set;
		}


		[ManyToOne(ColumnName = "GsmOnlineInput_ID")]
		[IRDisplayName("GSM online input")]
		[IRDescription("This Zone will indicate when the GSM is online.")]
		[IRCategory("Advanced")]
		public Input GsmOnlineInput
		{
			get;
			set;
		}


		/// <summary>
		/// Unlike the references above, both review filters carry Composition; general review and
		/// SMS review each point to their own filter row.
		/// </summary>
		[ManyToOne(ColumnName = "ReviewFilter_ID")]
		[IRDisplayName("Review Filter")]
		[IRDescription("Optional review filtering")]
		[IRCategory("Review Options")]
		[Composition]
		public CTReviewFilter ReviewFilter
		{
			get;
			set;
		}


		[ManyToOne(ColumnName = "SMSReviewFilter_ID")]
		[IRDisplayName("SMS Review Filter")]
		[IRDescription("Optional review filtering")]
		[IRCategory("Review Options")]
		[Composition]
		public CTReviewFilter SMSReviewFilter
		{
			get;
			set;
		}


		/// <summary>
		/// A plain bool column defaults to false, so IRFast text stays off until it is set.
		/// </summary>
		[Column]
		[IRDisplayName("Send Text")]
		[IRDescription("Send Review text for each event reported.")]
		[IRCategory("IRFast")]
		public Boolean IRFastText
		{
			get;
			set;
		}


		/// <summary>
		/// This can be on together with IRFastText, since nothing here makes the two flags
		/// exclusive.
		/// </summary>
		[Column]
		[IRDisplayName("Send Contact ID")]
		[IRDescription("Send an equivalent Contact ID string for each event reported, using the mapping option selected. This is useful when the automation system cannot understand native IRfast information.")]
		[IRCategory("IRFast")]
		public Boolean IRFastCID
		{
			get;
			set;
		}
    }
}
