/*
 * Holds the CSV (primary and backup) and GPRS connection settings of the alarm-reporting comms
 * task config, each tagged with a binding attribute that groups it as CSV or GPRS data. Most
 * string setters cut input to 99 characters and keep null as null. GetInvisiblePropertyList reads
 * the default comms device fields and the backup CSV values to name the properties that should be
 * hidden.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;
using System;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Config for the Alarm Reporting CommsTask
	/// </summary>
	[Serializable]
	[TableAttribute]
	[TypeId(CommsTask.CommsTaskType.AlarmReporting)]
	public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
	{

		#region CSV Details

		DNSName _csvDnsName;
		[CSVPropertyBindingAttribute()]
		public DNSName CSVDnsName
		{
			get { return _csvDnsName; }
			set { _csvDnsName = value; }
		}

		[CSVPropertyBindingAttribute()]
		public string CSVIPAddress { get; set; }

		[TTPropertyBindingAttribute((ushort)0)]
		[CSVPropertyBindingAttribute()]
		public ushort CSVPort { get; set; }

		string _csvUsername;
		[CSVPropertyBindingAttribute()]
		public string CSVUsername
		{
			get { return _csvUsername; }
			// Null is passed through so Substring never runs on null; a 120-character value keeps
			// its first 99 characters, and shorter values are stored unchanged.
			set { _csvUsername = value == null ? null : value.Substring(0, Math.Min(value.Length, 99)); }
		}

		string _csvPassword;
		[CSVPropertyBindingAttribute()]
		public string CSVPassword
		{
			get { return _csvPassword; }
			set { _csvPassword = value == null ? null : value.Substring(0, Math.Min(value.Length, 99)); }
		}

		[CSVPropertyBindingAttribute()]
		public object CSVHeartbeatTime { get; set; }

		[TTPropertyBindingAttribute(false)]
		[CSVPropertyBindingAttribute()]
		public bool CSVDisableHeartbeat { get; set; }

		/// <summary>
		/// Defaults to ten minutes stored as ticks: 600 seconds × 10,000,000 ticks per second =
		/// 6,000,000,000.
		/// </summary>
		private long _csvPollTimeTicks = new TimeSpan(0, 10, 0).Ticks;
		[CSVPropertyBindingAttribute()]
		public long CSVPollTimeTicks
		{
			get { return _csvPollTimeTicks; }
			set { _csvPollTimeTicks = value; }
		}

		DNSName _backupCsvDnsName;
		[CSVPropertyBindingAttribute()]
		public DNSName BackupCSVDnsName
		{
			get { return _backupCsvDnsName; }
			set { _backupCsvDnsName = value; }
		}

		[CSVPropertyBindingAttribute()]
		public string BackupCSVIPAddress { get; set; }

		/// <summary>
		/// A port of 0 is one of the five conditions GetInvisiblePropertyList needs before it
		/// treats the backup as unset.
		/// </summary>
		[TTPropertyBindingAttribute((ushort)0)]
		[CSVPropertyBindingAttribute()]
		public ushort BackupCSVPort { get; set; }

		string _backupCsvUsername;
		[CSVPropertyBindingAttribute()]
		public string BackupCSVUsername
		{
			get { return _backupCsvUsername; }
			set { _backupCsvUsername = value == null ? null : value.Substring(0, Math.Min(value.Length, 99)); }
		}

		string _backupCsvPassword;
		[CSVPropertyBindingAttribute()]
		public string BackupCSVPassword
		{
			get { return _backupCsvPassword; }
			set { _backupCsvPassword = value == null ? null : value.Substring(0, Math.Min(value.Length, 99)); }
		}

		#endregion
		#region GPRS Details

		string _gprsApn;
		[GPRSPropertyBindingAttribute()]
		public string GPRSAPN
		{
			get { return _gprsApn; }
			set { _gprsApn = value == null ? null : value.Substring(0, Math.Min(value.Length, 99)); }
		}

		string _gprsUsername;
		[GPRSPropertyBindingAttribute()]
		public string GPRSUsername
		{
			get { return _gprsUsername; }
			set { _gprsUsername = value == null ? null : value.Substring(0, Math.Min(value.Length, 99)); }
		}

		string _gprsPassword;
		[GPRSPropertyBindingAttribute()]
		public string GPRSPassword
		{
			get { return _gprsPassword; }
			set { _gprsPassword = value == null ? null : value.Substring(0, Math.Min(value.Length, 99)); }
		}

		#endregion

		#region IDynamicPropertyVisibility
		public IEnumerable<string> GetInvisiblePropertyList()
		{
			// GPRS fields stay visible only when the device id is byte.MaxValue and the unit type
			// isn't NETBOX; any other id, or a NETBOX unit, hides all three. Backup fields are
			// hidden only while every backup value is unset, and an empty string counts as set.
			List<string> invVals = new List<string>();

			// GPRS Only
			if (DefaultCommsDeviceId == byte.MaxValue &&
				DefaultCommsDeviceType != (byte)Group.UnitType.UNIT_TYPE_NETBOX)
			{
				// GPRS Only
			}
			else
			{
				// IP/ISDN
				invVals.Add(nameof(GPRSAPN));
				invVals.Add(nameof(GPRSPassword));
				invVals.Add(nameof(GPRSUsername));
			}

			// Backup Not enabled
			if (BackupCSVPort == 0 &&
				BackupCSVUsername == null &&
				BackupCSVPassword == null &&
				BackupCSVIPAddress == null &&
				BackupCSVDnsName == null)
			{
				// Hide backup
				invVals.Add(nameof(BackupCSVDnsName));
				invVals.Add(nameof(BackupCSVIPAddress));
				invVals.Add(nameof(BackupCSVPort));
				invVals.Add(nameof(BackupCSVUsername));
				invVals.Add(nameof(BackupCSVPassword));
			}

			// Example: id 255 on a non-NETBOX unit with no backup values returns the five backup
			// names; id 3 with backup port 5000 returns only the three GPRS names.
			return invVals;
		}
		#endregion
	}
}
