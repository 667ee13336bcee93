using DesignTools;

namespace App.Schematics
{
    public partial class SchematicContextMenuTool
    {
        /// <summary>The map being edited: the mapper that <see cref="OnSchematicLoaded"/> puts first in the view's documents.</summary>
        public SchematicElementMapper SchematicMapControl => CurrentDocument as SchematicElementMapper;
    }
}
