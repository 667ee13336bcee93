/*
 * Remembers each given element's rotation angle when the command is built. Ungroup sets every
 * angle to zero, and Restore puts the remembered angles back. Each pushes the angle through
 * UpdateElementProperties and then selects the same elements.
 */
namespace DesignTools
{
    using System.Collections.Generic;
    using System.Linq;
    using IXLAVO.Integriti.VectorGraphics;

    public class RotationRestoreCommand : IGroupingCommand
    {
        private SchematicDocument document;

        /// <summary>
        /// Keyed by element, so a list that holds the same element twice makes the constructor
        /// throw on Add.
        /// </summary>
        private Dictionary<IXLAVO.Integriti.Design.Elements.Element, double> originalAngles;

        public RotationRestoreCommand(SchematicDocument document, List<IXLAVO.Integriti.Design.Elements.Element> elements)
        {
            this.document = document;
            this.originalAngles = new Dictionary<IXLAVO.Integriti.Design.Elements.Element, double>();
            foreach (var element in elements)
            {
                this.originalAngles.Add(element, element.RotateAngle);
            }
        }

        public void Ungroup(VectorDocumentViewBase view)
        {
            foreach (var kvp in this.originalAngles)
            {
                // Both the element's own RotateAngle and the document's properties are set so that
                // the two agree. For example, an element at 45 is set to 0 and sent RotateAngle 0.
                kvp.Key.RotateAngle = 0;
                this.document.UpdateElementProperties(kvp.Key, new ElementFormat()
                {
                    RotateAngle = 0,
                });
            }

            this.document.SelectElements(this.originalAngles.Keys.ToList());
        }

        public void Restore(VectorDocumentViewBase view)
        {
            foreach (var kvp in this.originalAngles)
            {
                kvp.Key.RotateAngle = kvp.Value;
                this.document.UpdateElementProperties(kvp.Key, new ElementFormat()
                {
                    RotateAngle = kvp.Key.RotateAngle,
                });
            }

            this.document.SelectElements(this.originalAngles.Keys.ToList());
        }

        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }
}
