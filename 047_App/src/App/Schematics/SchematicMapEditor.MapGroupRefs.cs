using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;

namespace App.Schematics
{
    public partial class SchematicMapEditor
    {
        /// <summary>
        /// The group's map references shown in this editor, in the order they were shown; raises
        /// CollectionChanged (on the loader thread while a group loads) as maps are shown or removed.
        /// </summary>
        public ObservableCollection<RefSchematicMapGroup> MapGroupRefs { get; } = new ObservableCollection<RefSchematicMapGroup>();

        /// <summary>A new group starts with no maps shown.</summary>
        public override void SetSchematic(Schematic schematic)
        {
            MapGroupRefs.Clear();
            base.SetSchematic(schematic);
        }

        /// <summary>The map documents of the group, one per shown map.</summary>
        public IEnumerable<SchematicElementMapper> AllPushPins => SchematicMapSubControls.OfType<SchematicElementMapper>();
    }

    public partial class SchematicElementMapper
    {
        /// <summary>The map this document shows.</summary>
        public SchematicMap MarkedSchematicPage => CurrentSchematic;

        /// <summary>Shows the map's stored state again (after it was saved).</summary>
        public void ResetToDefault() => ReloadView();
    }
}
