/*
 * Holds a layer's old and new LayerFormat and moves the document between them. Group updates the
 * layer in the document, and Apply passes the new format to SendLayerPropertiesToJs. Restore and
 * Ungroup each perform both steps for the old or the new format.
 */
namespace DesignTools
{
    using IXLAVO.Integriti.Design;
    using IXLAVO.Integriti.VectorGraphics;
    using IXLAVO.Integriti.Design.Utilities;

    public class LayerVisibilityCommand : IGroupingCommand
    {
        private SchematicDocument document;

        private LayerFormat newFormat;

        private LayerFormat oldFormat;

        private LayerInfo layer;

        public LayerVisibilityCommand(SchematicDocument document, LayerInfo layer, LayerFormat oldFormat, LayerFormat newFormat)
        {
            this.document = document;
            this.layer = layer;
            this.newFormat = newFormat;
            this.oldFormat = oldFormat;
        }

        public void Group(VectorDocumentViewBase view)
        {
            this.document.UpdateLayer(this.layer, this.newFormat);
        }

        public void Apply(VectorDocumentViewBase view)
        {
            this.document.SendLayerPropertiesToJs(this.layer, this.newFormat);
        }

        public void Restore(VectorDocumentViewBase view)
        {
            // The document's layer is updated before the properties are sent out, the same order
            // as Group followed by Apply.
            this.document.UpdateLayer(this.layer, this.oldFormat);
            this.document.SendLayerPropertiesToJs(this.layer, this.oldFormat);
        }

        public void Ungroup(VectorDocumentViewBase view)
        {
            this.document.UpdateLayer(this.layer, this.newFormat);
            this.document.SendLayerPropertiesToJs(this.layer, this.newFormat);
        }
    }
}
