/*
 * Maps a scanner device as an integrated device endpoint with a stored host name column. Its type
 * is Scanner and its default parent is ScannerSystem, which mirrors ScannerSystem's default child.
 */
using System;
using System.ComponentModel.DataAnnotations;

using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;

using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
	[EntityDisplayName("Scanner Device", "Scanner Devices")]
	[Union]
	[TypeId(IntegratedDeviceType.Scanner)]
	public class ScannerDevice : IntegratedDeviceEndpoint
	{
		#region Constructors

		public ScannerDevice()
		{

		}

		#endregion

		#region Public properties

		[Column]
		public string HostName { get; set; }

		protected override IntegratedDeviceType Type
		{
			get { return IntegratedDeviceType.Scanner; }
		}

		public override IntegratedDeviceType DefaultParentType
		{
			get { return IntegratedDeviceType.ScannerSystem; }
		}

		#endregion
	}
}
