/*
 * A format command whose change notification passes the document both the replacement element and
 * the element the command was built for; the constructor passes every other argument to the base
 * command.
 */
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;

namespace DesignTools
{
    public class ElementReplaceCommand : ElementFormatCommand
    {
        private Element m_replacementElement;

        public ElementReplaceCommand(SchematicDocument document, Element element, Element replacementElement, ElementFormat originalFormat, ElementFormat newFormat)
            : base(document, element, originalFormat, newFormat)
        {
            m_replacementElement = replacementElement;
        }

        protected override void NotifyElementChanged(SchematicDocument document, Element element)
        {
            document.SelectFovElement(m_replacementElement, element);
        }
    }
}
