/*
 * Holds persisted state for the Veldadex1K service: the review logger's last log timestamp,
 * row-version checkpoints for user and permission sync, certificate details as serialised strings,
 * and four maps of long ids linking validity times, time periods, holidays, access rights and
 * permission groups. The constructor creates all four maps empty, and UpdateCertificateDetails
 * copies a certificate details object into the certificate properties in one call.
 */
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Common.Communication
{
	[Serializable]
	public partial class Veldadex1KServiceData
	{

		/// <summary>
		/// Starts at DateTimeOffset.MinValue, which is earlier than any real timestamp, until a log
		/// entry time is recorded.
		/// </summary>
		[IRCategory("Service Data"),
		IRDescription("The UTC timestamp of the last known VeldadexAccessLogEntry by the Review Logger"),
		IRDisplayName("Logger Last Known LogEntry Time (UTC)")]
		public DateTimeOffset LastKnownLogEntryTimeStamp { get; set; } = DateTimeOffset.MinValue;

		/// <summary>
		/// These are longs with no initializer, so both row versions start at 0.
		/// </summary>
		[IRDisplayName("User Sync RowVersion"),
		IRDescription("The RowVersion of where the user sync program is up to"),
		IRCategory("Service Data")]
		public long UserSyncRowVersion { get; set; }

		[IRDisplayName("Permission Sync RowVersion"),
		IRDescription("The RowVersion of where the permission sync program is up to"),
		IRCategory("Service Data")]
		public long PermissionSyncRowVersion { get; set; }

		/// <summary>
		/// Has no initializer, so it starts at default(DateTime), which is DateTime.MinValue, until
		/// certificate details are copied in.
		/// </summary>
		[IRDisplayName("Certificate Expiry Date"),
		IRDescription("The expiry date for the certificate used to secure the connection for the VELDADEX 1000 Integration.\nNOTE: This certificate will attempt to be renewed 1 month prior to this date."),
		IRCategory("Service Data")]
		public DateTime CertificateExpiryDate { get; set; }

		[IRDescription("The thumbprint of the current certificate used to connect to the VELDADEX Access 1000 system."), IRDisplayName("Certificate Thumbprint"),
		IRCategory("Service Data")]
		public string CertificateThumbprint { get; set; }


		[IRDescription("VELDADEX 1000 Elevator Integration will populate your custom field contents for certain custom fields. User Sync must be enabled for this to work.\n\r" +
			"The affected custom fields will be: 'VELDADEX 1000 Access Right 'Actions'"),
		IRDisplayName("Populate Custom Field Presets"),
		IRCategory("Service Data")]
		public bool AutoPopulateCustomFields { get; set; } = true;


		/// <summary>
		/// Set together with the other certificate properties by UpdateCertificateDetails; null on
		/// a new instance.
		/// </summary>
		public string SerialisedCertificate { get; set; }
		public string SerialisedPrivateKey { get; set; }

		public string SerialisedCACertificate { get; set; }

		public string CertificateCompanyName { get; set; }
		public string CertificateClientID { get; set; }

		/// <summary>
		/// Keys and values are long ids, and each HashSet value holds any linked id at most once.
		/// </summary>
		public XmlDictionary<long, HashSet<long>> ValidityTimeUseOfHolidayMap { get; set; }

		public XmlDictionary<long, HashSet<long>> TimePeriodToHolidayMap { get; set; }

		public XmlDictionary<long, HashSet<long>> AccessRightUseOfTimePeriodMap { get; set; }

		public XmlDictionary<long, long> PermissionGroupToTimePeriodMap { get; set; }

		/// <summary>
		/// Creating all four maps here makes them non-null on a new instance, unless a setter later
		/// assigns null.
		/// </summary>
		public Veldadex1KServiceData()
		{
			ValidityTimeUseOfHolidayMap = new XmlDictionary<long, HashSet<long>>();
			TimePeriodToHolidayMap = new XmlDictionary<long, HashSet<long>>();
			AccessRightUseOfTimePeriodMap = new XmlDictionary<long, HashSet<long>>();
			PermissionGroupToTimePeriodMap = new XmlDictionary<long, long>();
		}


		/// <summary>
		/// False on a new instance.
		/// </summary>
		public bool DidCleanShutdown { get; set; }

		/// <summary>
		/// Overwrites all seven certificate properties from the argument, null values included. A
		/// null argument throws NullReferenceException at the first read.
		/// </summary>
		public void UpdateCertificateDetails(Veldadex1KCertificateDetails certificateDetails)
		{
			SerialisedCACertificate = certificateDetails.SerialisedCACertificate;
			CertificateExpiryDate = certificateDetails.CertificateExpiryDate;
			SerialisedCertificate = certificateDetails.SerialisedCertificate;
			CertificateThumbprint = certificateDetails.CertificateThumbprint;
			SerialisedPrivateKey = certificateDetails.SerialisedPrivateKey;
			CertificateCompanyName = certificateDetails.CompanyName;
			CertificateClientID = certificateDetails.ClientID;
		}
	}
}
