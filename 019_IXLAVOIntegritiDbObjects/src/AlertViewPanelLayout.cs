/*
 * Gives alert view panels a layout type: a DockPanelLayout subclass tagged with
 * PanelType.AlertViewPanel that adds no members.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("AlertViewPanelLayout", "AlertViewPanelLayouts")]
    [TypeId(PanelType.AlertViewPanel)]
    [Union]
    public class AlertViewPanelLayout : DockPanelLayout
    {
        public AlertViewPanelLayout()
        {

        }
    }
}
