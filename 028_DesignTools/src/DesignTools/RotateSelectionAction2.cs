/*
 * Turns the current selection into a list of elements to rotate, replacing each group with its
 * flattened members, and records a RotateElementsCommand2 with the stored angle in the view's
 * history.
 */
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using System.Collections.Generic;
using System.Linq;

namespace DesignTools
{
    /// <summary>
    /// Rotate selected elements
    /// </summary>
    public class RotateSelectionAction2 : IEditCommand
    {
        /// <summary>
        /// Kept as float here; the command truncates it to an int when applying it.
        /// </summary>
        float _Angle = 0;
        public RotateSelectionAction2(float angle)
        {
            _Angle = angle;
        }
        public void Execute(VectorDocumentViewBase schemeControl)
        {
            SchematicDocument doc = schemeControl.CurrentDocument;
            if (doc == null) return;
            if (!doc.Selection.HasElements) return;
            
            List<Element> result = new List<Element>();

            foreach (Element item in doc.Selection.Elements)
            {
                if (item is GroupElement)
                {
                    result.AddRange((item as GroupElement).GetFlattenedElements(false));
                }
                else
                    result.Add(item);

            }

            // If any flattened element is not a rectangle, icon, bitmap, label or ellipse, nothing
            // is rotated, not even the supported ones.
            if (!result.All(x => x is RectangleShapeElement || x is IconElement || x is BitmapElement || x is LabelElement || x is EllipseShapeElement))
                return;
            IGroupingCommand command = new RotateElementsCommand2(doc, result, _Angle);
            schemeControl.History.Do(command);
        }
    }
}
