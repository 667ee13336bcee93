/*
 * Declares a serializable DockPanelLayout subtype tagged with PanelType.SchematicsEditorPanel. It
 * adds no members, and its constructor only calls the base constructor.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("SchematicsEditorPanelLayout", "SchematicsEditorPanelLayouts")]
    [TypeId(PanelType.SchematicsEditorPanel)]  
    [Union]
    public class SchematicsEditorPanelLayout : DockPanelLayout
    {
        public SchematicsEditorPanelLayout() : base()
        {

        }

    }
}
