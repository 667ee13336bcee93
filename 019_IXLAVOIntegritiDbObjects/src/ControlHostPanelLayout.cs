/*
 * Gives control host panels a layout type: a DockPanelLayout subclass tagged with
 * PanelType.ControlHost that adds one string column, EntityType, naming what the panel can
 * control.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
	[TypeId(PanelType.ControlHost)]
    [Union]
    [EntityDisplayName("ControlHostPanel", "ControlHostPanels")]
	public class ControlHostPanelLayout : DockPanelLayout
    {

        public ControlHostPanelLayout()
        {

        }

        /// <summary>
        /// What control host panels can control
        /// </summary>
        [Column]
        public string EntityType { get; set; }

    }
}
