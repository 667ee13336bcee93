/*
 * Gathers the selected elements, expanding each group into its members. It records a
 * RotationRestoreCommand for them in the view's history only when every gathered element is a
 * supported shape kind.
 */
namespace DesignTools
{
    using System.Collections.Generic;
    using System.Linq;
    using IXLAVO.Integriti.Design.Elements;
    using IXLAVO.Integriti.Design.Elements.Shapes;

    public class RotateSelectionAction : IEditCommand
    {
        public RotateSelectionAction()
        {
        }

        public void Execute(VectorDocumentViewBase view)
        {
            var document = view.CurrentDocument;
            if (document == null)
            {
                return;
            }

            if (!document.Selection.HasElements)
            {
                return;
            }

            var elements = new List<Element>();

            foreach (var element in document.Selection.Elements)
            {
                if (element is GroupElement)
                {
                    var group = element as GroupElement;
                    // A group is replaced by its flattened members, so recorded angles belong to
                    // the individual elements inside it rather than to the group.
                    elements.AddRange(group.GetFlattenedElements(false));
                }
                else
                {
                    elements.Add(element);
                }
            }

            // If any gathered element is not one of these five kinds, nothing is recorded. For
            // example, a group containing a rectangle and an element of any other type blocks the
            // whole selection.
            if (!elements.All(e => e is RectangleShapeElement
                                   || e is IconElement
                                   || e is BitmapElement
                                   || e is LabelElement
                                   || e is EllipseShapeElement))
            {
                return;
            }

            view.History.Do(new RotationRestoreCommand(document, elements));
        }
    }
}
