/*
 * Declares a serializable DockPanelLayout subtype tagged with PanelType.SchematicsPanel. It adds
 * one boolean column.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("SchematicsPanelLayout", "SchematicsPanelLayouts")]
    [Union]
    [TypeId(PanelType.SchematicsPanel)]
    public class SchematicsPanelLayout : DockPanelLayout
    {
        public SchematicsPanelLayout() : base()
        {
        }

        /// <summary>
        /// Reads false on a newly constructed layout until it is assigned.
        /// </summary>
        [Column]
        public bool LayersControlVisible { get; set; }
    }
}
