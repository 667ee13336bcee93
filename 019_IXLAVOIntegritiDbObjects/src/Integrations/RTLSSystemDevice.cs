/*
 * Maps the RTLS system as an integrated system that reports RTLSSystem both as its own type and as
 * its default child type. It also hides two input-related properties from display.
 */
using System;
using System.ComponentModel.DataAnnotations;

using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
	[Union]
	[TypeId(IntegratedDeviceType.RTLSSystem)]
	[EntityDisplayName("RTLS System", "RTLS Systems")]
	public class RTLSSystemDevice : IntegratedSystem
	{
		#region Constructors

		public RTLSSystemDevice()
		{
		}

		#endregion

		#region Public Properties

		protected override IntegratedDeviceType Type
		{
			get { return IntegratedDeviceType.RTLSSystem; }
		}

		public override IntegratedDeviceType DefaultChildType
		{
			get { return IntegratedDeviceType.RTLSSystem; }
		}

		#endregion

		#region Public Methods

		public override bool IsPropertyVisible(string propertyName)
		{
			// Only these two exact, case-sensitive names return false. Every other name falls
			// through to the base rule.
			if(propertyName == "AutoInputTriggers" || propertyName == "InputRestoreMode")
			{
				return false;
			}

			return base.IsPropertyVisible(propertyName);
		}

		#endregion
	}
}
