/*
 * Maps a scanner system as an integrated system with its own stored host name column. It reports
 * ScannerSystem as its type and Scanner as its default child, the counterpart of ScannerDevice's
 * default parent.
 */
using System;
using System.ComponentModel.DataAnnotations;

using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;

using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
	[TypeId(IntegratedDeviceType.ScannerSystem)]
	[EntityDisplayName("Scanner System", "Scanner Systems")]
	[Union]
	public class ScannerSystem : IntegratedSystem
	{
		#region Constructors

		public ScannerSystem()
		{

		}

		#endregion

		#region Public properties

		[Column]
		public string HostName { get; set; }

		protected override IntegratedDeviceType Type
		{
			get { return IntegratedDeviceType.ScannerSystem; }
		}

		public override IntegratedDeviceType DefaultChildType
		{
			get { return IntegratedDeviceType.Scanner; }
		}

		#endregion
	}
}
