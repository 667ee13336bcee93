/*
 * Declares a serializable DockPanelLayout subtype tagged with
 * PanelType.VisitorManagementEditVisitPanel. It declares no members of its own beyond a
 * constructor that only calls the base constructor.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(PanelType.VisitorManagementEditVisitPanel)]
    [Union]
    [EntityDisplayName("VisitorManagementEditVisitPanelLayout", "VisitorManagementEditVisitsPanelLayouts")]
    public class VisitorManagementEditVisitPanelLayout : DockPanelLayout
    {
        public VisitorManagementEditVisitPanelLayout() : base()
        {
        }
    }
}
