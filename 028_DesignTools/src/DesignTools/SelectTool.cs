/*
 * Runs the selection tool on a design canvas. A mouse press picks one of several actions: resize
 * through a handle, drag a single vertex, move the selected elements, add or remove points on a
 * multi-point shape, or drag a selection rectangle. Each drag creates one ElementTransform
 * subclass and keeps it in activeTransform. Every mouse move derives the change since the previous
 * move from InitialPoint and Offset, applies it, then advances Offset. Mouse up calls
 * CommitTransform so the summed change is recorded once in the history. The selection rectangle
 * uses mouseIsDown, mouseDownPosition and an overlay shape that lives from OnActivate to
 * OnDeactivate, and arrow keys and Delete act on the selection outside of drags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Design;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.PDNStructures;

namespace DesignTools
{
    public class SelectTool : SelectTool4
    {
        /// <summary>
        /// Holds the state every drag transform shares. InitialPoint is the mouse position at the
        /// press, and Offset is the total raw mouse displacement already passed to ApplyTransform.
        /// The next incremental delta is therefore the current mouse position minus InitialPoint
        /// minus Offset. Elements is the list captured when the drag starts.
        /// </summary>
        protected abstract class ElementTransform
        {
            private Point initialPoint;
            public Point InitialPoint
            {
                get { return initialPoint; }
                set { initialPoint = value; }
            }
            private Point offset;
            public Point Offset
            {
                get { return offset; }
                set { offset = value; }
            }
            private List<Element> documentElements;
            public List<Element> Elements
            {
                get { return documentElements; }
                set { documentElements = value; }
            }

            public ElementTransform()
            {
                // Offset starts at zero, so the first delta a transform receives is the full
                // displacement from the press point.
                Offset = new Point(0, 0);
            }

            /// <summary>
            /// ApplyTransform receives the incremental mouse delta and may replace it with a
            /// grid-snapped or aspect-constrained delta before changing elements. CommitTransform
            /// is called once after the drag and writes the accumulated change to the design's
            /// history.
            /// </summary>
            public abstract void ApplyTransform(Point delta, Document doc, bool useGrid, bool maintainAspect);
            public abstract void CommitTransform(DesignCanvas design);
        }

        /// <summary>
        /// Moves every element in the list by the same amount. startLocation is the selection's
        /// top-left at the press and anchors grid snapping.
        /// </summary>
        protected class MoveTransform : ElementTransform
        {
            private Point startLocation;  // top left of the selection when the move started
            private Point netTranslation; // used to actually commit to the history.

            public MoveTransform(Point startLocation)
            {
                this.startLocation = startLocation;
                netTranslation = new Point(0);
            }

            /// <summary>
            /// Translate the elements by <paramref name="delta"/>.
            /// </summary>
            public override void ApplyTransform(Point delta, Document doc, bool useGrid, bool maintainAspect)
            {
                // A mouse event with no movement leaves both the elements and netTranslation
                // untouched.
                if (delta == Point.Empty) // if there is no delta, then don't touch anything.
                    return;

                if (useGrid)
                {
                    // The target is where the selection's top-left would be if it had followed the
                    // mouse exactly since the press (startLocation + Offset + delta), snapped to
                    // the grid. Delta is then recomputed as the distance from the current bounds
                    // to that target, so rounding never accumulates. Example: startLocation
                    // (10,10), Offset (3,0) and delta (4,0) give a target of (17,10). If that
                    // snaps to (20,10) while the bounds are still at (10,10), delta becomes
                    // (10,0).
                    Point snappedNewTopLeft = GeometryHelper.SnapToGrid(
                        new Point(startLocation.X + Offset.X + delta.X, startLocation.Y + Offset.Y + delta.Y),
                        doc.BlockWidth, doc.BlockHeight);
                    delta.X = snappedNewTopLeft.X - ElementLayout.GetBounds(Elements).X;
                    delta.Y = snappedNewTopLeft.Y - ElementLayout.GetBounds(Elements).Y;
                }

                foreach (Element element in Elements)
                    element.Translate(delta);

                // netTranslation sums the deltas actually applied, so the history command carries
                // the total displacement from the start of the drag.
                netTranslation.X += delta.X;
                netTranslation.Y += delta.Y;
            }

            public override void CommitTransform(DesignCanvas designSurface)
            {
                // When there is no net movement, nothing is recorded, so a click on a selected
                // element without dragging adds no undo entry.
                if (netTranslation.X != 0 || netTranslation.Y != 0)
                    designSurface.History.RecordCommand(new TranslateElementsAction(Elements, netTranslation));
            }
        }

        /// <summary>
        /// Resizes the selection by one of eight handles. GetEdgeDirection gives each axis a sign
        /// that says which edge moves. A single element is scaled with Scale, and several elements
        /// go through ElementLayout.TryFitElements.
        /// </summary>
        protected class NubResizeTransform : ElementTransform
        {
            private Point netTranslation; // used to actually commit to the history.

            public NubLocation NubEdge
            {
                get { return nubEdge; }
                set { nubEdge = value; }
            }
            private NubLocation nubEdge;
            public float InitialAspectRatio
            {
                get { return initialAspectRatio; }
                set { initialAspectRatio = value; }
            }
            private float initialAspectRatio;

            public NubResizeTransform(NubLocation nubEdge, float initialAspectRatio)
            {
                NubEdge = nubEdge;
                InitialAspectRatio = initialAspectRatio;
                netTranslation = new Point(0);
            }

            /// <summary>
            /// Maps a handle to a sign per axis: -1 moves the left or top edge, +1 the right or
            /// bottom edge, and 0 leaves that axis alone. For example, TopRight gives (1,-1). Any
            /// other location, such as Vertex, gives (0,0), so no edge is resized.
            /// </summary>
            public PointF GetEdgeDirection(NubLocation resizeNubEdge)
            {
                switch (resizeNubEdge)
                {
                    case NubLocation.TopLeft:
                        return new PointF(-1, -1);
                    case NubLocation.TopCenter:
                        return new PointF(0, -1);
                    case NubLocation.TopRight:
                        return new PointF(1, -1);
                    case NubLocation.MiddleLeft:
                        return new PointF(-1, 0);
                    case NubLocation.MiddleRight:
                        return new PointF(1, 0);
                    case NubLocation.BottomLeft:
                        return new PointF(-1, 1);
                    case NubLocation.BottomCenter:
                        return new PointF(0, 1);
                    case NubLocation.BottomRight:
                        return new PointF(1, 1);
                    default:
                        return new PointF(0, 0);
                }
            }

            public override void ApplyTransform(Point delta, Document doc, bool useGrid, bool maintainAspect)
            {
                // A mouse event with no movement changes nothing and adds nothing to
                // netTranslation.
                if (delta == Point.Empty) // if there is no delta, then don't touch anything
                    return;

                // The aspect lock only applies when maintainAspect is set and a corner handle is
                // dragged. Edge-centre handles always resize freely and fall through to the plain
                // grid or raw branch.
                PointF xyResizeMultiplier = GetEdgeDirection(NubEdge);
                if (maintainAspect &&
                    (NubEdge == NubLocation.TopLeft ||
                     NubEdge == NubLocation.BottomRight ||
                     NubEdge == NubLocation.BottomLeft ||
                     NubEdge == NubLocation.TopRight))
                {
                    if (useGrid)
                    {
                        // Multiplying by the edge sign turns movement away from the dragged corner
                        // into a positive value on both axes. For example, a TopLeft handle
                        // dragged by (-8,-6) with no earlier Offset gives 8 and 6.
                        double scaledDeltaX = xyResizeMultiplier.X * (Offset.X + delta.X);
                        // The corner's new X is rounded to the nearest multiple of BlockWidth, and
                        // InitialPoint.X is subtracted again. Example: InitialPoint.X 100, scaled
                        // delta 13 and BlockWidth 10 give Round(11.3)=11, so 110 - 100 = 10.
                        scaledDeltaX = (Math.Round((InitialPoint.X + scaledDeltaX) / doc.BlockWidth) * doc.BlockWidth) - InitialPoint.X;

                        double scaledDeltaY = xyResizeMultiplier.Y * (Offset.Y + delta.Y);
                        scaledDeltaY = (Math.Round((InitialPoint.Y + scaledDeltaY) / doc.BlockHeight) * doc.BlockHeight) - InitialPoint.Y;

                        // X is compared with Y times the ratio, so both sides are measured in
                        // width units, and the larger one drives the resize. Example: ratio 2, X
                        // 10, Y 8 compares 10 with 16, so Y (8) is chosen.
                        double scaledDeltaXY = scaledDeltaX > scaledDeltaY * InitialAspectRatio ? scaledDeltaX : scaledDeltaY;
                        // useXDelta is true when X won. It is also true when both values are
                        // equal, because the chosen value then equals scaledDeltaX.
                        bool useXDelta = scaledDeltaXY == scaledDeltaX;

                        // The chosen axis keeps its value and the other axis is derived through
                        // the ratio. Continuing the example, Y 8 becomes X 16 (8 × 2) and Y 8. The
                        // edge sign turns these back into screen directions from the press point.
                        Point scaledNewPoint = InitialPoint;
                        scaledNewPoint.X += (int)xyResizeMultiplier.X * ((useXDelta)
                            ? (int)scaledDeltaXY : (int)(scaledDeltaXY * InitialAspectRatio));
                        scaledNewPoint.Y += (int)xyResizeMultiplier.Y * ((useXDelta)
                            ? (int)(scaledDeltaXY / InitialAspectRatio) : (int)scaledDeltaXY);

                        // GetEdgeDelta turns the computed corner position into distances from the
                        // current bounds edges, which is the form Scale and TryFitElements take.
                        delta = GetEdgeDelta(scaledNewPoint);
                    }
                    else
                    {
                        // In resizing by corners, we work out which direction has moved furthest, and apply that
                        // to both directions, scaled by the aspect ratio of the whole selection.
                        float scaledDeltaX = xyResizeMultiplier.X * (Offset.X + delta.X);
                        float scaledDeltaY = xyResizeMultiplier.Y * (Offset.Y + delta.Y);

                        // Without the grid, the larger outward movement sets the size. When the
                        // ratio is below 1 (taller than wide), that value drives Y and X is
                        // multiplied by the ratio. Otherwise it drives X and Y is divided by the
                        // ratio. Example: ratio 0.5 and maximum 10 give X 5 and Y 10.
                        float scaledDeltaXY = Math.Max(scaledDeltaX, scaledDeltaY);
                        Point scaledNewPoint = InitialPoint;

                        scaledNewPoint.X += (int)xyResizeMultiplier.X * ((InitialAspectRatio < 1)
                            ? (int)(scaledDeltaXY * InitialAspectRatio) : (int)scaledDeltaXY);
                        scaledNewPoint.Y += (int)xyResizeMultiplier.Y * ((InitialAspectRatio < 1)
                            ? (int)scaledDeltaXY : (int)(scaledDeltaXY / InitialAspectRatio));

                        delta = GetEdgeDelta(scaledNewPoint);
                    }
                }
                else if (useGrid) // force us to go to an appropriate grid space, delta will still work.
                {
                    // The press point plus the total mouse displacement is snapped and converted
                    // to edge distances. For centre handles, GetEdgeDelta leaves the untouched
                    // axis at 0.
                    Point scaledNewPoint = InitialPoint;
                    scaledNewPoint.X += Offset.X + delta.X;
                    scaledNewPoint.Y += Offset.Y + delta.Y;

                    Point snappedScaledNewPoint = GeometryHelper.SnapToGrid(scaledNewPoint, doc.BlockWidth, doc.BlockHeight);

                    delta = GetEdgeDelta(snappedScaledNewPoint);
                }

                // Zero elements match neither branch, so nothing changes. netTranslation only
                // grows when scaling or fitting reports success, so a rejected resize is not
                // counted in the committed action.
                if (Elements.Count == 1 && Elements.First().Scale(delta, xyResizeMultiplier) ||
                    Elements.Count > 1 && ElementLayout.TryFitElements(Elements, delta, xyResizeMultiplier, ElementLayout.GetBounds(Elements)))
                {
                    netTranslation.X += delta.X;
                    netTranslation.Y += delta.Y;
                }
            }

            /// <summary>
            /// Works out the distance from the dragged edge(s) of the selection bounds to a point.
            /// </summary>
            /// <param name="targetPoint">The point the dragged edge(s) should move to.</param>
            /// <returns>A Point holding the X and Y distances.</returns>
            private Point GetEdgeDelta(Point targetPoint)
            {
                Point delta = new Point();
                // Bounds are read at each call, after the earlier steps of the same drag, so the
                // returned delta is relative to the edges as they are now.
                Rectangle boundingBox = ElementLayout.GetBounds(Elements);

                // Top-row handles measure from the top edge and bottom-row handles from the bottom
                // edge. Middle-row handles leave delta.Y at 0.
                if (NubEdge == NubLocation.TopLeft || NubEdge == NubLocation.TopCenter ||
                    NubEdge == NubLocation.TopRight)
                {
                    delta.Y = targetPoint.Y - boundingBox.Top;
                }
                else if (NubEdge == NubLocation.BottomLeft || NubEdge == NubLocation.BottomCenter ||
                         NubEdge == NubLocation.BottomRight)
                {
                    delta.Y = targetPoint.Y - boundingBox.Bottom;
                }

                // Left-column handles measure from the left edge and right-column handles from the
                // right edge. Centre handles leave delta.X at 0. Example: BottomRight with target
                // (150,90) and bounds right 140, bottom 80 gives (10,10).
                if (NubEdge == NubLocation.TopLeft || NubEdge == NubLocation.MiddleLeft ||
                    NubEdge == NubLocation.BottomLeft)
                {
                    delta.X = targetPoint.X - boundingBox.Left;
                }
                else if (NubEdge == NubLocation.TopRight || NubEdge == NubLocation.MiddleRight ||
                         NubEdge == NubLocation.BottomRight)
                {
                    delta.X = targetPoint.X - boundingBox.Right;
                }

                return delta;
            }

            public override void CommitTransform(DesignCanvas design)
            {
                if (netTranslation.X != 0 || netTranslation.Y != 0)
                {
                    // The edge signs are stored with the net change, so the action knows which
                    // edges moved.
                    design.History.RecordCommand(new MoveElementsAction2(Elements, netTranslation, 
                        GetEdgeDirection(NubEdge)));
                }
            }
        }

        /// <summary>
        /// Drags one vertex, PointIndex, of the first element in the list, provided it is a
        /// ShapeElement. Any other elements in the list are not touched.
        /// </summary>
        protected class PointTransform : ElementTransform
        {
            private Point netTranslation; // used to actually commit to the history.
            public int PointIndex
            {
                get { return pointIndex; }
                set { pointIndex = value; }
            }
            private int pointIndex;

            public PointTransform(int pointIndex)
            {
                PointIndex = pointIndex;
                netTranslation = new Point(0);
            }

            public override void ApplyTransform(Point delta, Document doc, bool useGrid, bool maintainAspect)
            {
                if (delta == Point.Empty)
                    return;

                // When the first element is not a ShapeElement, or the list is empty, nothing
                // moves and nothing is accumulated.
                ShapeElement element = Elements.FirstOrDefault() as ShapeElement;
                if (element == null)
                    return;

                if (useGrid)
                {
                    // The press point plus the total mouse displacement is snapped. Delta then
                    // becomes the distance from the vertex's current coordinates (truncated to
                    // int) to the snapped spot, so the vertex lands on the grid however the drag
                    // started.
                    Point snappedNewPosition = GeometryHelper.SnapToGrid(
                        new Point((InitialPoint.X + Offset.X + delta.X), (InitialPoint.Y + Offset.Y + delta.Y)),
                        doc.BlockWidth, doc.BlockHeight);
                    Point originalPosition = new Point((int)element.Points[PointIndex].X, (int)element.Points[PointIndex].Y);
                    delta.X = snappedNewPosition.X - originalPosition.X;
                    delta.Y = snappedNewPosition.Y - originalPosition.Y;
                }

                // The accumulated change is kept so that CommitTransform can record one
                // PointMoveAction for the whole drag.
                netTranslation.X += delta.X;
                netTranslation.Y += delta.Y;

                element.UpdatePointLocation(PointIndex, delta);
            }

            public override void CommitTransform(DesignCanvas designSurface)
            {
                // The same ShapeElement check applies here, so a non-shape first element also
                // records nothing.
                ShapeElement element = Elements.FirstOrDefault() as ShapeElement;
                if (element == null)
                    return;

                if (netTranslation.X != 0 || netTranslation.Y != 0)
                {
                    designSurface.History.RecordCommand(new PointMoveAction(element, PointIndex, netTranslation));
                }
            }
        }

        internal enum DragKind
        {
            None = 0,
            Move = 1,
            Resize = 2,
        }

        // Variables for multiple selection rectangle
        private bool mouseIsDown = false; // whether a selection rectangle is being dragged
        /// <summary>
        /// Anchor corner of the selection rectangle. It is only meaningful while mouseIsDown is
        /// true.
        /// </summary>
        private Point mouseDownPosition;  // the position where the mouse was clicked down

        // Variables for resizing/manipulating the selected documentElement(s)
        protected ElementTransform activeTransform;

        // Cursors
        protected Cursor nubCursor;

        // Shape for drawing the multiple selection rectangle
        protected OverlayShape selectionOverlay;

        /// <summary>
        /// No setup happens here. Cursors and the overlay are created in OnActivate, so they exist
        /// only while the tool is active.
        /// </summary>
        public SelectTool(DesignCanvas designSurface) : base(designSurface)
        {
        }

        /// <summary>
        /// Sets the preview cursor and graphics path points.
        /// </summary>
        protected override void OnActivate()
        {
            // The base activation runs first, before this tool's own resources are created.
            base.OnActivate();

            // Load Cursors
            using (MemoryStream cursorStream = new MemoryStream(ImageResources.Target))
            {
                // The stream is only needed while the Cursor constructor reads the embedded
                // resource, so it is disposed right afterwards.
                nubCursor = new Cursor(cursorStream);
            }

            // Create document element for drawing multiple selection
            selectionOverlay = new OverlayShape(Workspace.PreviewDocument);
            // The overlay starts with no path, so nothing is drawn until a rectangle drag sets
            // one. It draws only a black outline two units thick.
            selectionOverlay.Path = null;
            selectionOverlay.DrawInterior = false;
            selectionOverlay.DrawOutline = true;
            selectionOverlay.OutlineColor = Color.Black;
            selectionOverlay.OutlineThickness = 2;
            // It is added to the preview document, not the real one. OnDeactivate removes it
            // again.
            Workspace.PreviewDocument.AddForPreview(selectionOverlay, true);
        }

        protected override void OnDeactivate()
        {
            // The base deactivation runs before this tool's cursor and overlay are released.
            base.OnDeactivate();
            
            // Dispose cursors
            if (nubCursor != null)
            {
                // The fields are nulled after disposal so that a repeated deactivation skips them.
                nubCursor.Dispose();
                nubCursor = null;
            }

            if (selectionOverlay != null)
            {
                // The overlay is taken off the preview document before it is disposed, so the
                // preview stops drawing it first.
                Workspace.PreviewDocument.RemoveFromPreview(selectionOverlay);
                selectionOverlay.Dispose();
                selectionOverlay = null;
            }
        }

        /// <summary>
        /// Start a selection or resize tool event handling.
        /// </summary>
        /// <param name="e">
        /// Arguments associated with the OnMouseDown event.
        /// </param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The base handler runs first. After it, only left or right presses are handled, and
            // only when no drag or edit is already in progress (needsRefresh).
            base.OnMouseDown(e);

            // Only handle left- or right-clicks, and only when no operation is in progress.
            if (needsRefresh || (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right))
                return;

            // Marks the mouse as held for the base class. It is reset in OnMouseUp.
            isMouseDown = true;

            // The handle search stops at the first selected item that has a handle under the
            // cursor, so handles take priority over the elements beneath them.
            NubHandle resizeShape = null;
            foreach (SelectedElement editorElement in selectionItems)
            {
                resizeShape = editorElement.FindNubAt(e.Location);
                if (resizeShape != null)
                    break;
            }

            if (resizeShape != null)
            {
                // then we are resizing

                if (e.Button == MouseButtons.Left)
                {
                    List<Element> selectedElementsList = Workspace.Selection.Elements.ToList();
                    // The aspect ratio of the whole selection's bounds is captured once at the
                    // press. For example, bounds of 200 by 100 give 2.
                    float initialAspectRatio = (float)ElementLayout.GetBounds(selectedElementsList).Width /
                                                (float)ElementLayout.GetBounds(selectedElementsList).Height;

                    // Vertex handles start a single-point drag, and every other handle location
                    // starts a resize.
                    if (resizeShape.NubLocationEdge == NubLocation.Vertex)
                    {
                        activeTransform = new PointTransform(resizeShape.PointIndex);
                    }
                    else
                    {
                        activeTransform = new NubResizeTransform(resizeShape.NubLocationEdge, initialAspectRatio);
                    }

                    // The transform receives the selection and the press point. needsRefresh marks
                    // a drag in progress, so OnMouseMove applies the transform and new presses are
                    // ignored.
                    activeTransform.Elements = selectedElementsList;
                    activeTransform.InitialPoint = e.Location;
                    needsRefresh = true;
                }
                else if (e.Button == MouseButtons.Right && (ModifierKeys & Keys.Control) != 0 &&
                         resizeShape.NubLocationEdge == NubLocation.Vertex)
                {
                    // Remove a point from point shape
                    if (Workspace.Selection.Elements.FirstOrDefault() is MultiPointShapeElement)
                    {
                        // Ctrl + right-click on a vertex removes it. The action is built before
                        // removal so it captures the point's index and coordinates while they
                        // still exist. It is recorded only if TryRemovePoint succeeds.
                        MultiPointShapeElement element = Workspace.Selection.Elements.FirstOrDefault() as MultiPointShapeElement;

                        MultiPointAction removePointFromShape = new MultiPointAction(element, resizeShape.PointIndex,
                            new Point((int)(element.Points[resizeShape.PointIndex].X), (int)(element.Points[resizeShape.PointIndex].Y)));

                        if (element.TryRemovePoint(resizeShape.PointIndex))
                        {
                            Workspace.History.RecordCommand(removePointFromShape);
                        }

                        // Update now so change is reflected immediately.
                        ClearItems();
                        // The handles are rebuilt at once so the removed vertex's handle
                        // disappears.
                        RebuildItems();
                    }

                    // needsRefresh stays set until release, and OnMouseUp shows the context menu
                    // only when it is false, so this press opens no menu.
                    needsRefresh = true;
                }

                // A press on a handle never changes the selection.
                return;
            }

            // If we are here, then we aren't currently resizing.

            // Document Element Multiple Selection things.
            ReadOnlyCollection<Element> selectedElements = Workspace.Selection.Elements;

            // The topmost element under the cursor, or null over empty canvas.
            Element element2 = Workspace.Document.ElementAtPoint(e.Location);
            if (e.Button == MouseButtons.Right)
            {
                // Despite its name, this flag is true for either Shift or Ctrl.
                bool shift = (ModifierKeys & (Keys.Shift | Keys.Control)) != 0;

                // Ctrl + right-click on the edge of a single selected multi-point shape inserts a
                // vertex there.
                if ((ModifierKeys & Keys.Control) != 0 && selectedElements.Count == 1 &&
                    selectedElements.First() is MultiPointShapeElement)
                {
                    MultiPointShapeElement element = selectedElements.First() as MultiPointShapeElement;
                    if (element.IsPointAtEdge(e.Location))
                    {
                        // The returned index is negative when no point was added.
                        int indexInserted = element.AddPointToShape(e.Location);

                        Workspace.History.RecordCommand(new ShapePointAction(element, indexInserted, e.Location));

                        // With a valid index, the handles are rebuilt and a PointTransform starts
                        // on the new vertex, so it can be dragged before the right button is
                        // released.
                        if (indexInserted >= 0)
                        {
                            ClearItems();
                            RebuildItems();

                            activeTransform = new PointTransform(indexInserted);
                            activeTransform.Elements = selectedElements.ToList();
                            activeTransform.InitialPoint = e.Location;
                            needsRefresh = true;
                            return;
                        }
                    }
                }
                else
                {
                    // Right-click selection works as follows: empty canvas without a modifier
                    // clears the selection; a modifier on an element toggles it; a plain click on
                    // an unselected element selects it. A plain click on an already selected
                    // element keeps a multi-selection intact, and a modifier on empty canvas
                    // changes nothing.
                    if (!shift && element2 == null)
                        Workspace.Selection.Clear();
                    else if (shift && element2 != null)
                        Workspace.Selection.Toggle(element2);
                    else if (element2 != null)
                    {
                        if (!Workspace.Selection.Elements.Contains(element2))
                            Workspace.Selection.SelectElement(element2);
                    }
                }

                // Right presses return here. Apart from the vertex insertion above, they never
                // start a move or a selection rectangle.
                return;
            }

            // Check if there's something where we clicked
            if (element2 == null)
            {  // there isn't so start multiple selection
                // Check for shift or ctrl modifier keys.
                if ((ModifierKeys & (Keys.Shift | Keys.Control)) == 0)
                    Workspace.Selection.Clear();

                // Start a multiple selection
                needsRefresh = true;
                // mouseIsDown starts the selection rectangle. OnMouseMove draws it and OnMouseUp
                // selects what it encloses.
                mouseIsDown = true;
                mouseDownPosition = e.Location;
            }
            else // if there is something here
            {
                // With Shift or Ctrl held, a left press only toggles the element and starts no
                // drag.
                if ((ModifierKeys & (Keys.Shift | Keys.Control)) != 0)  // modifier key is pressed, just do a multiple select.
                    Workspace.Selection.Toggle(element2);
                else if (Workspace.Selection.Elements.Contains(element2))   // we're clicking on something that's selected.
                {
                    // An existing transform is reused. Otherwise a move is anchored at the
                    // selection's top-left.
                    if (activeTransform == null)
                    {
                        Point initialPoint = ElementLayout.GetBounds(selectedElements.ToList()).Location;
                        activeTransform = new MoveTransform(initialPoint);
                    }

                    // The element list and press point are refreshed either way, so the move
                    // always covers the current selection.
                    activeTransform.Elements = Workspace.Selection.Elements.ToList();
                    activeTransform.InitialPoint = e.Location;
                    needsRefresh = true;
                }
                else          // prepare to start over again
                {
                    // Clicking an unselected element selects it and starts a move right away, so
                    // one click-and-drag both picks and moves it.
                    Workspace.Selection.SelectElement(element2);

                    Point initialPoint = ElementLayout.GetBounds(selectedElements.ToList()).Location;
                    activeTransform = new MoveTransform(initialPoint);
                    activeTransform.Elements = Workspace.Selection.Elements.ToList();
                    activeTransform.InitialPoint = e.Location;
                    needsRefresh = true;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // While panning, neither cursors nor drags are updated.
            if (isPanning)   // no point
                return;

            // With no drag in progress, the only work is choosing the hover cursor.
            if (!needsRefresh)
            {
                // this only triggers the cursor to change when the mouse is over an edge.
                // It's not even a part of the resizing mechanic.

                // Set the cursor based on resizing.
                Cursor cursorToSet = Cursors.Default;

                ReadOnlyCollection<Element> selectedElements = Workspace.Selection.Elements;
                // Ctrl over the edge of a single selected multi-point shape shows nubCursor. This
                // is the same condition under which a Ctrl + right-click inserts a vertex.
                if (selectedElements.Count == 1 && selectedElements.First() is MultiPointShapeElement &&
                    (ModifierKeys & Keys.Control) != 0 &&
                    ((MultiPointShapeElement)selectedElements.First()).IsPointAtEdge(e.Location))
                {
                    // If mouse cursor is over the shape's edge and control is pressed
                    cursorToSet = nubCursor;
                }

                // Hovering over any selected item overrides the edge cursor with PanCursor.
                foreach (SelectedElement editorElement in selectionItems)
                {
                    if (editorElement.HitTest(e.Location))
                    {
                        cursorToSet = PanCursor;
                        break;
                    }
                }

                ActiveCursor = cursorToSet;
            }
            else if (mouseIsDown)
            {
                // The rectangle path is rebuilt from the press point and the current point on each
                // move, and only when they differ.
                if (mouseDownPosition != e.Location)
                {
                    Rectangle rect = GeometryHelper.GenerateSafeRectangle(mouseDownPosition, e.Location);
                    PdnGraphicsPath path = new PdnGraphicsPath();
                    path.AddRectangle(rect);
                    path.CloseAllFigures();

                    selectionOverlay.Path = path;
                }
            }
            else if (activeTransform != null)
            {
                // Resize and vertex drags show PanDownCursor, while moves keep the current cursor.
                if (!(activeTransform is MoveTransform))
                    ActiveCursor = PanDownCursor;

                Point mouseNewLocation = new Point(e.X, e.Y);

                // Example: InitialPoint (100,100), Offset (5,0) and the mouse at (108,102) give
                // delta (3,2). Offset then becomes (8,2). Offset follows the raw mouse even when a
                // transform snaps, so InitialPoint + Offset + delta is always the true mouse
                // target.
                Point delta = new Point(mouseNewLocation.X - activeTransform.InitialPoint.X - activeTransform.Offset.X,
                                        mouseNewLocation.Y - activeTransform.InitialPoint.Y - activeTransform.Offset.Y);

                // Apply transformations
                bool maintainAspect = (ModifierKeys & Keys.Shift) != 0;
                // Shift requests the aspect lock, and IsSnapEnabled turns on grid snapping.
                activeTransform.ApplyTransform(delta, Workspace.Document, IsSnapEnabled, maintainAspect);
                activeTransform.Offset = new Point(mouseNewLocation.X - activeTransform.InitialPoint.X,
                                                         mouseNewLocation.Y - activeTransform.InitialPoint.Y);

                // The handles are rebuilt so they follow the transformed elements.
                RebuildItems();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Right)
            {
                // The context menu appears only when the right press did not start an edit.
                if (!needsRefresh)
                    Workspace.ShowContextMenu(e.Location);

                if (activeTransform != null)
                {
                    // A right-button vertex drag is recorded here and cleared.
                    activeTransform.CommitTransform(Workspace);
                    activeTransform = null;
                }

                // Clearing needsRefresh lets the next press be handled.
                needsRefresh = false;
            }

            // Only left releases go on to finish selection rectangles and drags.
            if (e.Button != MouseButtons.Left)
                return;

            // The rectangle selects only if the mouse moved. A plain click on empty canvas leaves
            // the clear done at the press.
            if (mouseIsDown && mouseDownPosition != e.Location) // commit to selecting stuff
            {
                Rectangle mouseBounds = GeometryHelper.GenerateSafeRectangle(mouseDownPosition, e.Location);

                // Just hit test the whole shape, lmao.
                List<Element> elements = Workspace.Document.ElementsWithinBounds(mouseBounds);
                Workspace.Selection.SelectElements(elements);
            }

            if (activeTransform != null)
            {
                // The drag's total change becomes one history entry, and the transform is dropped
                // so the next press starts fresh.
                activeTransform.CommitTransform(Workspace);

                activeTransform = null;
            }

            // Reset states
            needsRefresh = false;
            // Both drag flags are reset so the next press starts from a clean state.
            mouseIsDown = false;
            isMouseDown = false;

            // Clearing the path and invalidating the document removes the rectangle from the
            // screen.
            selectionOverlay.Path = null;
            Workspace.Document.Invalidate();
        }

        /// <summary>
        /// Translates the selected elements in the direction of an arrow key.
        /// Snaps to the grid when snapping is enabled.
        /// </summary>
        /// <param name="dir">The arrow key that was pressed.</param>
        public override void OnModifiersChanged(Keys dir)
        {
            // Arrow keys become unit directions. Any other key gives (0,0), which moves nothing.
            int dx = 0;
            int dy = 0;

            if (dir == Keys.Left) dx = -1;
            else if (dir == Keys.Right) dx = 1;

            if (dir == Keys.Up) dy = -1;
            else if (dir == Keys.Down) dy = 1;

            TranslateDocumentElements(dx, dy);
        }

        /// <summary>
        /// Arguments for simulating an arrow key
        /// </summary>
        /// <param name="xDir">X direction, may be: -1, 0 or 1</param>
        /// <param name="yDir">Y direction, may be: -1, 0 or 1</param>
        private void TranslateDocumentElements(int xDir, int yDir)
        {
            // With no selection there is nothing to move.
            List<Element> elementsList = Workspace.Selection.Elements.ToList();

            if (elementsList.Count == 0)
                return;

            // Arrow moves are ignored during a mouse drag, so they cannot interfere with the
            // active transform.
            if (needsRefresh)
                return;

            PointF translation = new PointF(0f, 0f);

            if (IsSnapEnabled)
            {
                // With snapping, the move aligns the selection's left or top edge to the next grid
                // line in that direction.
                Rectangle rect = ElementLayout.GetBounds(elementsList.ToList());

                int blockWidth = Workspace.Document.BlockWidth;
                int blockHeight = Workspace.Document.BlockHeight;

                // Check if we aren't able to snap using grid boundaries (happens when you get to the edges of a document)
                if (xDir < 0 && rect.Left > 0)
                    translation.X = -(((rect.Left - 1) % blockWidth) + 1);
                else if (xDir > 0 && rect.Right < Workspace.Document.Width)
                    translation.X = blockWidth - (rect.Left % blockWidth);

                // The vertical rules mirror the horizontal ones, using Top, BlockHeight and the
                // document height.
                if (yDir < 0 && rect.Top > 0)
                    translation.Y = -(((rect.Top - 1) % blockHeight) + 1);
                else if (yDir > 0 && rect.Bottom < Workspace.Document.Height)
                    translation.Y = blockHeight - (rect.Top % blockHeight);
            }
            else
            {
                // Without snapping, each key press moves one unit.
                translation = new PointF(xDir, yDir);
            }

            foreach (Element documentElement in elementsList)
            {
                // Every selected element gets the same translation, so their layout relative to
                // each other is kept.
                documentElement.Translate(translation);
            }

            // Redraws the document and rebuilds the handles so they match the new positions.
            Workspace.Document.Invalidate();

            RebuildItems();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Delete deletes the selection, unless an earlier handler has already marked the key
            // handled. This runs before the base class sees the key.
            if (!e.Handled && e.KeyCode == Keys.Delete)
            {
                DeleteSelectionAction deletionOperation = new DeleteSelectionAction();
                deletionOperation.Execute(Workspace);
            }
            
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Public entry point for rebuilding the selection handles, for example after the selection
        /// changes elsewhere.
        /// </summary>
        public void Refresh()
        {
            RebuildItems();
        }
    }
}
