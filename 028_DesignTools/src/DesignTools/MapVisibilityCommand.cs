/*
 * Holds the map's old and new MapFormat and switches the document between them; no single element
 * is targeted. Group applies the new format, and Apply sends it on through SendMapPropertiesToJs.
 * Restore and Ungroup each apply and send the old or the new format in one call.
 */
namespace DesignTools
{
    using IXLAVO.Integriti.VectorGraphics;

    public class MapVisibilityCommand : IGroupingCommand
    {
        private SchematicDocument document;

        private MapFormat newFormat;

        private MapFormat oldFormat;

        public MapVisibilityCommand(SchematicDocument document, MapFormat oldFormat, MapFormat newFormat)
        {
            this.document = document;
            this.newFormat = newFormat;
            this.oldFormat = oldFormat;
        }

        public void Group(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            // Group changes nothing unless both formats were given. Apply, Restore and Ungroup
            // check only the document.
            if (this.newFormat == null || this.oldFormat == null)
            {
                return;
            }

            this.document.ApplyMapFormat(this.newFormat);
        }

        public void Apply(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            this.document.SendMapPropertiesToJs(this.newFormat);
        }

        public void Restore(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            // The map format is applied before it is sent, matching the order of Group followed by
            // Apply.
            this.document.ApplyMapFormat(this.oldFormat);
            this.document.SendMapPropertiesToJs(this.oldFormat);
        }

        public void Ungroup(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            this.document.ApplyMapFormat(this.newFormat);
            this.document.SendMapPropertiesToJs(this.newFormat);
        }
    }
}
