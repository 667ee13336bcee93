/*
 * Reversible step that adds one point to a multi-point shape or removes it again, leaving the
 * shape selected either way.
 */
using System.Drawing;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.Utilities.ActionHistory;

namespace DesignTools
{
    public class ShapePointAction : IElementOrder
    {
        private MultiPointShapeElement _shape;
        private int _pointIndex;
        private Point _point;

        public ShapePointAction(IXLAVO.Integriti.Design.Elements.Shapes.MultiPointShapeElement shape, int pointIndex, System.Drawing.Point point)
        {
            _shape = shape;
            _pointIndex = pointIndex;
            _point = point;
        }

        public void Restore(DesignCanvas canvas)
        {
            _shape.TryRemovePoint(_pointIndex);
            canvas.Selection.SelectElement((Element)_shape);
        }

        public void Ungroup(DesignCanvas canvas)
        {
            // The index returned by AddPointToShape replaces the stored one, so a later Restore
            // removes the point where it actually landed rather than at the index given to the
            // constructor.
            _pointIndex = _shape.AddPointToShape(_point);
            canvas.Selection.SelectElement((Element)_shape);
        }
    }
}
