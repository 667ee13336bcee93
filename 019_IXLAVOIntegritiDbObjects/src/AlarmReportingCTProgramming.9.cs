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
	public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
	{
		#region CSV Details

		[CSVPropertyBindingAttribute()]
		public object CSVHeartbeatTime { get; set; }

		#endregion
		#region GPRS Details

		#endregion

		#region IDynamicPropertyVisibility
		/// <summary>
		/// Lists property names to hide for the current settings. GPRS fields are shown only when
		/// DefaultCommsDeviceId is byte.MaxValue and the device type is not a NetBox; the backup
		/// fields are hidden only when every one of them is unset.
		/// </summary>
		public IEnumerable<string> GetInvisiblePropertyList()
		{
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
				// An empty string counts as configured here, because only null is checked, so a
				// blank backup address keeps the fields visible.
				invVals.Add(nameof(BackupCSVIPAddress));
				invVals.Add(nameof(BackupCSVPort));
				invVals.Add(nameof(BackupCSVUsername));
				invVals.Add(nameof(BackupCSVPassword));
			}

			// Names come from nameof, so renaming a property keeps this list in step with it.
			return invVals;
		}
		#endregion
	}
}
