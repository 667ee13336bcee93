/*
 * Declares a serializable DockPanelLayout subtype tagged with PanelType.GuardTourPanel. It adds no
 * members, and its constructor only calls the base constructor.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(PanelType.GuardTourPanel)]
    [Union]
    [EntityDisplayName("GuardTourPanelLayout", "GuardTourPanelLayouts")]
    public class GuardTourPanelLayout : DockPanelLayout
    {
        public GuardTourPanelLayout() : base()
        {

        }

    }
}
