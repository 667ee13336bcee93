/*
 * Declares a serializable DockPanelLayout subtype tagged with PanelType.VisitorManagementPanel. It
 * adds no members, and its constructor only calls the base constructor.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("VisitorManagementPanelLayout", "VisitorManagementPanelLayouts")]
    [TypeId(PanelType.VisitorManagementPanel)]
    [Union]
    public class VisitorManagementPanelLayout : DockPanelLayout
    {
        public VisitorManagementPanelLayout() : base()
        {
        }
    }
}
