/*
 * Shows selection handles on the design canvas. While the tool is active, each selected element
 * gets a SelectedElement wrapper that owns a list of NubHandle objects, and each handle owns a
 * NubDrawable added to the workspace render list. A lone selected free-form, line or multi-segment
 * line shape gets one handle per point; anything else gets eight handles around its bounds.
 * Selection changes and deactivation release every handle, removing and disposing its drawable,
 * before any rebuild. Hit tests walk the handles in creation order.
 */
using System.Collections.Generic;
using System.Drawing;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Util;
using IXLAVO.Integriti.Design.Elements;


namespace DesignTools
{
    public class SelectTool4 : ToolBase
    {        
        public SelectTool4(DesignCanvas dataset) : this(dataset, TS.Translate("Select"), TS.Translate("Selects and interacts with items on the screen"), ImageResources.Design_Select_16x16, ImageResources.Design_Select_32x32) 
        {
            
        }

        /// <summary>
        /// Reset to false in OnSelectionChangedCore once the handles have been rebuilt.
        /// </summary>
        protected bool needsRefresh = false;

        /// <summary>
        /// One wrapper per selected element, in the order Workspace.Selection.Elements yields them.
        /// </summary>
        protected List<SelectedElement> selectionItems = new List<SelectedElement>();

        public SelectTool4(DesignCanvas dataset, string name, string desc, Image bannerIcon, Image bannerPictureIcon)
            : base(dataset, name, desc, bannerIcon, bannerPictureIcon)
        {
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Builds handles for any selection that already exists when the tool becomes active.
            RebuildItems();
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();

            // Removes every handle drawable from the render list, so none stay on screen while
            // another tool is active.
            ClearItems();
        }

        /// <summary>
        /// Builds wrappers only when none exist and the selection has elements; otherwise it just
        /// repositions the existing handles, so it picks up a changed selection only if ClearItems
        /// ran first. With an empty selection and no wrappers it takes the refresh branch and does
        /// nothing.
        /// </summary>
        protected void RebuildItems()
        {
            if (selectionItems.Count == 0 && Workspace.Selection.HasElements)
            {
                foreach (Element element in Workspace.Selection.Elements)
                {
                    // The second argument is true only for a one-element selection, which decides
                    // whether a shape gets per-point handles.
                    SelectedElement nubEditor = new SelectedElement(element, Workspace.Selection.Elements.Count == 1, Workspace.RenderList);

                    nubEditor.RefreshNubs();
                    selectionItems.Add(nubEditor);
                }
            }
            else
            {
                foreach (var nubEditor in selectionItems)
                    nubEditor.RefreshNubs();
            }
        }

        /// <summary>
        /// Each wrapper releases its drawables before the list is emptied; dropping the list alone
        /// would leave them in the render list.
        /// </summary>
        protected void ClearItems()
        {
            foreach (var nubEditor in selectionItems)
                nubEditor.ClearNubs();

            selectionItems.Clear();
        }

        protected override void OnSelectionChangedCore()
        {
            base.OnSelectionChangedCore();

            // Clearing first makes RebuildItems take its build branch for the new selection
            // instead of refreshing the handles of the old one.
            ClearItems();
            RebuildItems();

            if (needsRefresh)
                needsRefresh = false;
        }
        
        protected override void OnSelectionClearedCore()
        {
            base.OnSelectionClearedCore();

            ClearItems();
            RebuildItems();
        }

        /// <summary>
        /// Pairs one selected element with its handles; the element, the render list and the
        /// single-selection flag are fixed at construction.
        /// </summary>
        protected class SelectedElement
        {
            private List<NubHandle> _nubs;
            private DrawingLayer _renderList;
            private Element _linkedElement;
            private bool _onlySelection;
            
            public SelectedElement(Element linkedElement, bool onlySelection, DrawingLayer renderList)
            {
                LinkedElement = linkedElement;
                NubRendererData = new List<NubHandle>();
                OnlySelection = onlySelection;
                RenderList = renderList;
            }

            public bool OnlySelection
            {
                get { return _onlySelection; }
                private set { _onlySelection = value; }
            }

            public DrawingLayer RenderList
            {
                get { return _renderList; }
                private set { _renderList = value; }
            }

            public List<NubHandle> NubRendererData
            {
                get { return _nubs; }
                private set { _nubs = value; }
            }

            public Element LinkedElement
            {
                get { return _linkedElement; }
                private set { _linkedElement = value; }
            }

            /// <summary>
            /// Creates handles on the first call; later calls only move the existing ones to match
            /// the element, so the handle kind and count stay as first chosen even if the shape's
            /// point count changes.
            /// </summary>
            public void RefreshNubs()
            {
                if (NubRendererData.Count > 0)
                {
                    foreach (var nub in NubRendererData)
                    {
                        nub.UpdateRenderer();
                    }
                }
                else
                {
                    _generateNubRenderers();
                }
            }

            private void _generateNubRenderers()
            {
                // For shapes, we create a nub per point, otherwise, we create general sizing nubs for each of the 8 positions.
                if (OnlySelection && (LinkedElement is FreeFormShapeElement || LinkedElement is LineShapeElement || LinkedElement is MultiSegmentLineShapeElement))
                {
                    var shape = (ShapeElement)LinkedElement;

                    // Example: a line with two points gets two Vertex handles, with indexes 0 and
                    // 1.
                    for (int i = 0; i < shape.Points.Count; ++i)
                    {
                        NubRendererData.Add(new NubHandle(this, NubLocation.Vertex, i));
                    }
                }

                else
                {
                    NubRendererData.Add(new NubHandle(this, NubLocation.TopLeft));
                    NubRendererData.Add(new NubHandle(this, NubLocation.TopCenter));
                    NubRendererData.Add(new NubHandle(this, NubLocation.TopRight));
                    NubRendererData.Add(new NubHandle(this, NubLocation.MiddleLeft));
                    NubRendererData.Add(new NubHandle(this, NubLocation.MiddleRight));
                    NubRendererData.Add(new NubHandle(this, NubLocation.BottomLeft));
                    NubRendererData.Add(new NubHandle(this, NubLocation.BottomCenter));
                    NubRendererData.Add(new NubHandle(this, NubLocation.BottomRight));
                }

                // Each new handle creates its drawable on this first update and is placed on the
                // element.
                foreach (var nub in NubRendererData)
                {
                    nub.UpdateRenderer();
                }
            }
            
            public void ClearNubs()
            {
                foreach (var nub in NubRendererData)
                {
                    nub.ReleaseRenderer();
                }

                NubRendererData.Clear();
            }

            /// <summary>
            /// True if any handle's drawable contains the point; FindNubAt returns the first such
            /// handle in creation order, or null.
            /// </summary>
            public bool HitTest(Point xy)
            {
                foreach (var you in NubRendererData)
                {
                    if (you.IsHit(xy))
                        return true;
                }

                return false;
            }

            internal NubHandle FindNubAt(Point xy)
            {
                foreach (var you in NubRendererData)
                {
                    if (you.IsHit(xy))
                        return you;
                }

                return null;
            }
        }

        /// <summary>
        /// One grab handle, made of a location kind, a point index (-1 for the eight sizing kinds)
        /// and a lazily created drawable in the owner's render list.
        /// </summary>
        protected class NubHandle
        {
            private NubDrawable _nubRenderer;
            private SelectedElement _ownerData;
            /// <summary>
            /// This initial value is overwritten by both constructors.
            /// </summary>
            private NubLocation _nubLocationEdge = NubLocation.TopLeft;
            private int _pointIndex;

            public NubHandle(SelectedElement ownerData, NubLocation type) : this(ownerData, type, -1)
            {
                
            }

            public NubHandle(SelectedElement ownerData, NubLocation type, int pointIndex)
            {
                OwnerData = ownerData;
                NubLocationEdge = type;
                PointIndex = pointIndex;
            }

            public NubDrawable NubRenderer
            {
                get { return _nubRenderer; }
                private set { _nubRenderer = value; }
            }

            public SelectedElement OwnerData
            {
                get { return _ownerData; }
                private set { _ownerData = value; }
            }

            public NubLocation NubLocationEdge
            {
                get { return _nubLocationEdge; }
                private set { _nubLocationEdge = value; }
            }

            public int PointIndex
            {
                get { return _pointIndex; }
                private set { _pointIndex = value; }
            }

            /// <summary>
            /// Creates the drawable only when there is none, so repeated refreshes reuse it; after
            /// ReleaseRenderer, a later call makes a new one.
            /// </summary>
            public void UpdateRenderer()
            {
                if (NubRenderer == null)
                    _createNubCanvas();

                _configureBoundsForSizing();
            }

            private void _createNubCanvas()
            {
                NubRenderer = new NubDrawable(OwnerData.RenderList);
                NubRenderer.RenderPass = Mode.Normal;
                // Added to the render list here; ReleaseRenderer is the matching removal.
                OwnerData.RenderList._add(NubRenderer, false);               
            }
            
            private void _configureBoundsForSizing()
            {
                //move point
                if (NubLocationEdge == NubLocation.Vertex)
                {
                    // PointIndex comes from the point count at creation time; if the element is
                    // not a ShapeElement, the drawable keeps its previous position.
                    if (OwnerData.LinkedElement is ShapeElement)
                        NubRenderer.Location = ((ShapeElement)OwnerData.LinkedElement).Points[PointIndex];

                    return;
                }

                //resizing

                var ownerRectElement = OwnerData.LinkedElement.Bounds;

                // Example: bounds with Left 10, Top 20, Width 40 and Height 30 put TopCenter at
                // (30, 20) and MiddleLeft at (10, 35). Unset matches no case and leaves the
                // location unchanged.
                switch (NubLocationEdge)
                {
                    case NubLocation.TopLeft:
                        NubRenderer.Location = new PointF(ownerRectElement.Left, ownerRectElement.Top);
                        break;

                    case NubLocation.TopCenter:
                        NubRenderer.Location = new PointF(ownerRectElement.Left + ownerRectElement.Width / 2, ownerRectElement.Top);
                        break;

                    case NubLocation.TopRight:
                        NubRenderer.Location = new PointF(ownerRectElement.Right, ownerRectElement.Top);
                        break;

                    case NubLocation.MiddleLeft:
                        NubRenderer.Location = new PointF(ownerRectElement.Left, ownerRectElement.Top + ownerRectElement.Height / 2);
                        break;

                    case NubLocation.MiddleRight:
                        NubRenderer.Location = new PointF(ownerRectElement.Right, ownerRectElement.Top + ownerRectElement.Height / 2);
                        break;

                    case NubLocation.BottomLeft:
                        NubRenderer.Location = new PointF(ownerRectElement.Left, ownerRectElement.Bottom);
                        break;

                    case NubLocation.BottomCenter:
                        NubRenderer.Location = new PointF((ownerRectElement.Left + ownerRectElement.Width / 2), ownerRectElement.Bottom);
                        break;

                    case NubLocation.BottomRight:
                        NubRenderer.Location = new PointF(ownerRectElement.Right, ownerRectElement.Bottom);
                        break;
                }
            }

            /// <summary>
            /// Removes, disposes and nulls the drawable, so IsHit returns false for this handle
            /// until UpdateRenderer makes a new one.
            /// </summary>
            internal void ReleaseRenderer()
            {
                OwnerData.RenderList._remove(NubRenderer);
                NubRenderer.Dispose();
                NubRenderer = null;
            }

            internal bool IsHit(Point xy)
            {
                // A handle with no drawable, or with _allowPreview off, is never hit.
                return NubRenderer != null && NubRenderer._allowPreview && NubRenderer._hit(xy, false);
            }
        }

        /// <summary>
        /// The eight sizing kinds are listed clockwise from top-left; Vertex takes the next
        /// implicit value, 8, and Unset is fixed at 99.
        /// </summary>
        protected enum NubLocation
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleRight,
            BottomRight,
            BottomCenter,
            BottomLeft,
            MiddleLeft,

            Vertex,
            Unset = 99
        }


    }
}
