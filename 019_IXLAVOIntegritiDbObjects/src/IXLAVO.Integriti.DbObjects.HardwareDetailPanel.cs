/*
 * A dock panel layout tagged as the hardware detail panel type, adding no stored fields of its
 * own.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[Union]
	[IXLAVO.Util.Translation.EntityDisplayName("HardwareDetailPanel", "HardwareDetailPanels")]
	[TypeId(PanelType.HardwareDetail)]
	public class HardwareDetailPanelLayout : DockPanelLayout
	{
		public HardwareDetailPanelLayout()
		{
		}
	}
}
