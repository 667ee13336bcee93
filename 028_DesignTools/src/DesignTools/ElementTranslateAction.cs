/*
 * Reversible alignment of the selected elements to an edge. Restore moves each element back to its
 * saved top-left corner. Ungroup reselects the same elements and reruns AlignSelection, so the
 * alignment is recomputed from current positions rather than replayed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class ElementTranslateAction : IElementOrder
    {
        private ElementLayout.AlignmentEdge _edge;
        private Dictionary<Element, Point> _originalLocations;

        public ElementTranslateAction(DesignCanvas canvas, ElementLayout.AlignmentEdge edge)
        {
            _originalLocations = new System.Collections.Generic.Dictionary<IXLAVO.Integriti.Design.Elements.Element, System.Drawing.Point>();
            foreach (Element item in canvas.Selection.Elements)
            {
                _originalLocations.Add(item, item.Bounds.Location);
            }
            _edge = edge;
        }

        public void Restore(DesignCanvas canvas)
        {
            foreach (KeyValuePair<Element, Point> item in _originalLocations)
            {
                var element = item.Key;
                var point = item.Value;
                // The offset is the saved position minus the current one: an element saved at (10,
                // 20) and now at (40, 25) gets (-30, -5).
                PointF offset = new PointF(point.X - element.Bounds.X,
                    point.Y - element.Bounds.Y);
                element.Translate(offset);
            }
            canvas.Selection.SelectElements(_originalLocations.Keys.ToList());
        }

        public void Ungroup(DesignCanvas canvas)
        {
            // Reselecting first makes AlignSelection act on the recorded elements, not on whatever
            // is selected now.
            canvas.Selection.SelectElements(_originalLocations.Keys.ToList());
            canvas.AlignSelection(_edge);
        }
    }
}
