/*
 * Records an element's format before and after a change and moves a SchematicDocument between the
 * two. Group applies the new format and Apply pushes it into the element's properties. Restore and
 * Ungroup each do both steps in one call, for the old or the new format, and then run
 * NotifyElementChanged.
 */
namespace DesignTools
{
    using IXLAVO.Integriti.Design.Elements;
    using IXLAVO.Integriti.VectorGraphics;

    public class ElementFormatCommand : IGroupingCommand
    {
        private SchematicDocument document;

        private ElementFormat newFormat;

        private ElementFormat oldFormat;

        private Element element;

        public ElementFormatCommand(SchematicDocument document, Element element, ElementFormat oldFormat, ElementFormat newFormat)
        {
            this.document = document;
            this.element = element;
            this.newFormat = newFormat;
            this.oldFormat = oldFormat;
        }

        public void Group(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            // Group changes nothing unless both formats were supplied. The other methods check
            // only the document.
            if (this.newFormat == null || this.oldFormat == null)
            {
                return;
            }

            this.document.ApplyElementFormat(this.element, this.newFormat);
        }

        public void Apply(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            this.document.UpdateElementProperties(this.element, this.newFormat);
        }

        public void Restore(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            // The format is applied before the properties are updated, the same order as Group
            // followed by Apply.
            this.document.ApplyElementFormat(this.element, this.oldFormat);
            this.document.UpdateElementProperties(this.element, this.oldFormat);
            this.NotifyElementChanged(this.document, this.element);
        }

        public void Ungroup(VectorDocumentViewBase view)
        {
            if (this.document == null)
            {
                return;
            }

            this.document.ApplyElementFormat(this.element, this.newFormat);
            this.document.UpdateElementProperties(this.element, this.newFormat);
            this.NotifyElementChanged(this.document, this.element);
        }

        /// <summary>
        /// Runs after Restore and Ungroup. By default it selects the changed element, and
        /// subclasses can override it to react differently.
        /// </summary>
        protected virtual void NotifyElementChanged(SchematicDocument document, Element element)
        {
            document.SelectElement(element);
        }
    }
}
