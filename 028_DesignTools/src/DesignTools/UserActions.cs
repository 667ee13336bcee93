/*
 * Undo and redo records for edits on a design canvas. Each IElementOrder class snapshots what it
 * needs in its constructor, and then Ungroup and Restore apply a change and its inverse against
 * the canvas passed in. Most of the methods finish by reselecting the affected elements. The
 * IUndoableAction commands check the current selection before building an action. They then hand
 * the action to proxy.History.Do, and because the action captures the selection at that moment, it
 * must be built before the selection changes.
 */
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.Utilities;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DesignTools
{
    public class ZOrderAction : IElementOrder
    {
        /// <summary>
        /// Each selected element mapped to its index in the document's element list when the action
        /// was built; Restore relies on these indices.
        /// </summary>
        private Dictionary<Element, int> _elementz;

        public ZOrderAction(DesignCanvas proxy)
        {
            _elementz = new Dictionary<Element, int>();
            // Dictionary.Add throws if the same element appears twice in the selection.
            foreach (var e in proxy.Selection.Elements)
            {
                _elementz.Add(e, proxy.Document.Elements.IndexOf(e));
            }
        }

        public ZOrderAction(Dictionary<Element, int> elements)
        {
            // The caller's dictionary is held by reference, so later changes to it alter what
            // Restore and Ungroup do.
            _elementz = elements;
        }

        public void Restore(DesignCanvas proxy)
        {
            // Every element is removed before any is reinserted, so the saved indices refer to the
            // list as it was without the moved elements in between.
            proxy.Document.Elements.BeginUpdate();
            try
            {
                foreach (var e in _elementz)
                {
                    proxy.Document.RemoveElement(e.Key);
                }
            }
            finally
            {
                proxy.Document.Elements.EndUpdate();
            }
            proxy.Document.Elements.BeginUpdate();
            try
            {
                // Inserting in ascending index order keeps each saved index exact. For elements
                // saved at 2 and 5, inserting at 2 first means the insert at 5 lands after it.
                // Inserting 5 first would let the later insert at 2 push it to 6.
                foreach (var e in _elementz.OrderBy(a=>a.Value))
                {
                    proxy.Document.InsertElement(e.Key, e.Value);
                }
            }
            finally
            {
                proxy.Document.Elements.EndUpdate();
            }

            proxy.Selection.SelectElements(_elementz.Keys.ToList());
        }

        public void Ungroup(DesignCanvas proxy)
        {
            proxy.Document.Elements.BeginUpdate();
            try
            {
                foreach (var e in _elementz.Keys)
                {
                    proxy.Document.RemoveElement(e);
                }
            }
            finally
            {
                proxy.Document.Elements.EndUpdate();
            }

            proxy.Document.Elements.BeginUpdate();
            try
            {
                // Inserting each key at 0 in reverse enumeration order leaves the keys at the
                // front in forward order. For keys A, B, C, inserting C, then B, then A gives A,
                // B, C at indices 0 to 2.
                foreach (var e in _elementz.Keys.Reverse())
                {
                    proxy.Document.InsertElement(e, 0);
                }
            }
            finally
            {
                proxy.Document.Elements.EndUpdate();
            }

            proxy.Selection.SelectElements(_elementz.Keys.ToList());
        }
    }

    public class ZOrderCommand2 : IUndoableAction
    {
        public void Execute(DesignCanvas proxy)
        {
            // With nothing selected, no action is created and nothing is recorded in history.
            if (!proxy.Selection.HasElements)
            {
                return;
            }
            proxy.History.Do(new ZOrderAction(proxy));
        }
    }

    public class LayerElementsAction : IElementOrder
    {
        private List<Element> _elements;
        private LayerInfo _layer;

        public LayerElementsAction(DesignCanvas proxy, LayerInfo layerInfo)
        {
            // ToList snapshots the selection, so later selection changes do not change which
            // elements move between layers.
            _elements = proxy.Selection.Elements.ToList();
            _layer = layerInfo;
        }

        /// <summary>
        /// Adds the snapshotted elements to the layer; Ungroup below removes the same elements.
        /// </summary>
        public void Restore(DesignCanvas proxy)
        {
            foreach (var e in _elements)
            {
                _layer.AddElement(e);
            }
        }

        public void Ungroup(DesignCanvas proxy)
        {
            foreach (var e in _elements)
            {
                _layer.RemoveElement(e);
            }
        }
    }

    public class LayerElementsCommand : IUndoableAction
    {
        private LayerInfo _layer;

        public LayerElementsCommand(LayerInfo layerInfo)
        {
            _layer = layerInfo;
        }

        public void Execute(DesignCanvas proxy)
        {
            if (!proxy.Selection.HasElements)
            {
                return;
            }
            proxy.History.Do(new LayerElementsAction(proxy, _layer));
        }
    }

    public class MultiPointAction : IElementOrder
    {
        private MultiPointShapeElement _shape;
        private Point _point;
        /// <summary>
        /// Position in Points where _point is inserted by Restore and removed by Ungroup.
        /// </summary>
        private int _index;

        public MultiPointAction(MultiPointShapeElement shape, int index, Point point)
        {
            _shape = shape;
            _index = index;
            _point = point;
        }

        public void Restore(DesignCanvas proxy)
        {
            // After inserting, the path is rebuilt from Points and the shape invalidated, so the
            // new point is drawn.
            _shape.Points.Insert(_index, _point);
            _shape.RegeneratePath();
            _shape.Invalidate();
            proxy.Selection.SelectElement(_shape);
        }

        public void Ungroup(DesignCanvas proxy)
        {
            _shape.TryRemovePoint(_index);
            proxy.Selection.SelectElement(_shape);
        }
    }

    public class PointMoveAction : IElementOrder
    {
        private ShapeElement _shape;
        private int _index;
        /// <summary>
        /// Used as an offset rather than a location. Ungroup passes it as given and Restore passes
        /// its negation, so (3, -4) becomes (-3, 4).
        /// </summary>
        private Point _origin;

        public PointMoveAction(ShapeElement shape, int index, Point point)
        {
            _shape = shape;
            _index = index;
            _origin = point;
        }

        public void Restore(DesignCanvas proxy)
        {
            _shape.UpdatePointLocation(_index, new Point(-_origin.X, -_origin.Y));
            proxy.Selection.SelectElement(_shape);
        }

        public void Ungroup(DesignCanvas proxy)
        {
            _shape.UpdatePointLocation(_index, _origin);
            proxy.Selection.SelectElement(_shape);
        }
    }

    public class LayerCommand : IUndoableAction
    {
        LayerInfo _layerInfo;
        public LayerCommand(LayerInfo layerInfo)
        {
            _layerInfo = layerInfo; 
        }

        /// <summary>
        /// Unlike the other commands, this one records an action without checking the selection.
        /// </summary>
        public void Execute(DesignCanvas proxy)
        {
            proxy.History.Do(new LayerAction(_layerInfo));
        }
    }

    public class LayerAction : IElementOrder
    {
        private LayerInfo _layerInfo;

        public LayerAction(LayerInfo layerInfo)
        {
            _layerInfo = layerInfo;
        }

        public void Restore(DesignCanvas proxy)
        {
            // Restore adds the stored layer back to the document, and Ungroup removes that same
            // LayerInfo instance.
            proxy.Document.AddLayer(_layerInfo);
        }

        public void Ungroup(DesignCanvas proxy)
        {
            proxy.Document.RemoveLayer(_layerInfo);
        }
    }

    public class TranslateElementsAction : IElementOrder
    {
        private List<Element> _elements;
        private PointF _moveAmount;

        public TranslateElementsAction(List<Element> elements, PointF moveAmount)
        {
            _elements = elements;
            _moveAmount = moveAmount;
        }

        /// <summary>
        /// Moves by the negated amount; Ungroup moves by the amount itself. For a move of (10, 5),
        /// Restore shifts each element by (-10, -5).
        /// </summary>
        public void Restore(DesignCanvas proxy)
        {
            foreach (var e in _elements)
            {
                e.Translate(new PointF(-_moveAmount.X, -_moveAmount.Y));
            }
            proxy.Selection.SelectElements(_elements);
        }

        public void Ungroup(DesignCanvas proxy)
        {
            foreach (var e in _elements)
            {
                e.Translate(_moveAmount);
            }
            proxy.Selection.SelectElements(_elements);
        }
    }

    public class MoveElementsAction2 : IElementOrder
    {
        private PointF _origin;
        private PointF _anchor;
        private List<Element> _elements;

        public MoveElementsAction2(List<Element> elements, PointF point, PointF anchor)
        {
            _elements = elements;
            _origin = point;
            _anchor = anchor;
        }

        public void Restore(DesignCanvas proxy)
        {
            // The bounds are computed from the elements' positions at call time, not when the
            // action was built. Restore passes the negated point and Ungroup passes it unchanged.
            ElementLayout.TryFitElements(_elements, new PointF(-_origin.X, -_origin.Y), _anchor, ElementLayout.GetBounds(_elements));
            proxy.Selection.SelectElements(_elements);
        }

        public void Ungroup(DesignCanvas proxy)
        {
            ElementLayout.TryFitElements(_elements, _origin, _anchor, ElementLayout.GetBounds(_elements));
            proxy.Selection.SelectElements(_elements);
        }
    }

    public class RotateElementsAction : IElementOrder
    {
        private List<Element> _elements;
        /// <summary>
        /// Angle in degrees that is added to or subtracted from each icon's RotateAngle.
        /// </summary>
        private int _totalDegrees;

        public RotateElementsAction(DesignCanvas proxy, int totalDegrees)
        {
            _totalDegrees = totalDegrees;
            _elements = proxy.Selection.Elements.ToList();
        }

        public void Restore(DesignCanvas proxy)
        {
            foreach (var element in _elements)
            {
                // Only IconElement instances are rotated; any other element in the list is
                // skipped.
                if (element is IconElement icon)
                {
                    icon.BeginEdit();
                    // The change is made between BeginEdit and EndEdit, and the details update is
                    // requested afterwards. No wrapping is done here, so 350 plus 30 gives 380.
                    icon.RotateAngle -= _totalDegrees;
                    icon.EndEdit();
                    icon.ElementDetails.RequestUpdate();
                }
            }
        }

        public void Ungroup(DesignCanvas proxy)
        {
            foreach (var element in _elements)
            {
                if (element is IconElement icon)
                {
                    icon.BeginEdit();
                    icon.RotateAngle += _totalDegrees;
                    icon.EndEdit();
                    icon.ElementDetails.RequestUpdate();
                }
            }
        }
    }

    public class RotateElementsCommand : IUndoableAction
    {
        private int _totalDegrees;
        public RotateElementsCommand(int totalDegrees)
        {
            _totalDegrees = totalDegrees;
        }

        public void Execute(DesignCanvas proxy)
        {
            // Any non-icon element in the selection cancels the rotation. An empty selection
            // passes this check, because All returns true when there are no elements.
            if (!proxy.Selection.Elements.All(a => a is IconElement))
            {
                return;
            }
            proxy.History.Do(new RotateElementsAction(proxy, _totalDegrees));
        }
    }
}
