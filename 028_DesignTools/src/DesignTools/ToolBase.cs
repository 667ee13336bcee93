using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace DesignTools
{
    /// <summary>
    /// Base class for canvas tools. It routes mouse and keyboard input to the virtual handlers,
    /// pans while the spacebar is held, and auto-scrolls during drags.
    /// </summary>
    public partial class ToolBase
        : IDisposable
    {
        /// <summary>
        /// Refreshes the <see cref="DesignCanvas"/> that contains the tool
        /// </summary>
        protected void UpdateWorkspace()
        {
            Workspace.Update();
        }

        /// <summary>
        /// Whether this tool is the active tool
        /// </summary>
        private bool _active;

        /// <summary>
        /// The number of mouse buttons currently held down
        /// </summary>
        private int _mouseDown;

        /// <summary>
        /// Whether the spacebar is currently activated in the <see cref="DesignCanvas"/>
        /// </summary>
        protected bool isPanning;
        
        /// <summary>
        /// Whether the mouse button is clicked down while space bar is activated in the <see cref="DesignCanvas"/>
        /// </summary>
        protected bool panMoved;

        /// <summary>
        /// Whether a mouse button is held down by the tool
        /// </summary>
        protected bool isMouseDown;

        /// <summary>
        /// the cursor on mouse button down
        /// </summary>
        private Cursor _cursorOnMouseDown;
        
        /// <summary>
        /// The mouse position on mouse button down
        /// </summary>
        private Point _mouseDownPosition;

        /// <summary>
        /// The last mouse position
        /// </summary>
        private Point _lastMousePosition;

        /// <summary>
        /// Cursor to use when spacebar is down
        /// </summary>
        protected Cursor PanCursor;

        /// <summary>
        /// Cursor to use when spacebar is down on pan not available
        /// </summary>
        protected Cursor PanInvalidCursor;

        /// <summary>
        /// Cursor to use when spacebar is down and mouse button is down
        /// </summary>
        protected Cursor PanDownCursor;

        #region con/destructors
        /// <summary>
        /// ToolBase constructor
        /// </summary>
        /// <param name="workspace">The <see cref="DesignCanvas"/> this tool should interact with</param>
        /// <param name="toolName">The name of this tool</param>
        /// <param name="toolHelpText">The hint given to tooltips where this tool interacts with the design surface</param>
        /// <param name="toolIcon16">The icon displayed on tool button in the toolbar of the main form</param>
        /// <param name="toolIcon32">The icon displayed on menu item in the toolbox of the main form</param>
        public ToolBase(DesignCanvas workspace, string toolName, string toolHelpText, Image toolIcon16, Image toolIcon32)
        {
            // GetType() records the concrete tool type, so ToolInfo equality tells apart tools
            // that share a name.
            ToolInfo = new ToolInfo(toolName, toolHelpText, toolIcon16, toolIcon32, GetType());

            Workspace = workspace;

            // Each cursor is read from its own stream, which is disposed once the Cursor has been
            // constructed.
            using (MemoryStream memoryStream = new MemoryStream(ImageResources.PanToolCursor))
            {
                PanCursor = new Cursor(memoryStream);
            }
            using (MemoryStream memoryStream = new MemoryStream(ImageResources.PanToolCursorInvalid))
            {
                PanInvalidCursor = new Cursor(memoryStream);
            }
            using (MemoryStream memoryStream = new MemoryStream(ImageResources.PanToolCursorMouseDown))
            {
                PanDownCursor = new Cursor(memoryStream);
            }
        }

        public void Dispose()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// The <see cref="ToolInfo"/> for this instance
        /// </summary>
        public ToolInfo ToolInfo { get; private set; }

        /// <summary>
        /// The <see cref="DesignCanvas"/> that this tool interacts with
        /// </summary>
        public DesignCanvas Workspace { get; private set; }

        /// <summary>
        /// The name of this instance
        /// </summary>
        /// <seealso cref="ToolInfo"/>
        public string ToolName { get { return ToolInfo.Name; } }

        /// <summary>
        /// The hint given to tooltips where this tool interacts with design surface
        /// </summary>
        /// <seealso cref="ToolInfo"/>
        public string ToolHelpText { get { return ToolInfo.HelpText; } }

        /// <summary>
        /// The icon displayed on tool button in the toolbar of the main form
        /// </summary>
        /// <seealso cref="ToolInfo"/>
        public Image ToolIcon16 { get { return ToolInfo.Icon16; } }

        /// <summary>
        /// The icon displayed on menu item in the toolbox of the main form
        /// </summary>
        /// <seealso cref="ToolInfo"/>
        public Image ToolIcon32 { get { return ToolInfo.Icon32; } }
        
        /// <summary>
        /// This is a counter rather than a flag, so it stays true until every pressed button has
        /// been released.
        /// </summary>
        public bool IsButtonDown { get { return _mouseDown > 0; } }

        public bool IsActive { get { return _active; } }

        public Keys ModifierKeys { get { return Control.ModifierKeys; } }

        /// <summary>
        /// Whether the canvas should snap to the grid, inverted while Alt is held
        /// </summary>
        protected bool IsSnapEnabled
        {
            // Exclusive or: holding Alt flips the document setting. For example, SnapToGrid true
            // with Alt held gives false.
            get { return Workspace.Document.SnapToGrid ^ ((this.ModifierKeys & Keys.Alt) != 0); }
        }

        private Cursor _cursor;
        /// <summary>
        /// The mouse cursor that is displayed in the design surface
        /// </summary>
        public Cursor ActiveCursor
        {
            get { return _cursor; }
            set
            {
                // Subscribers see the old cursor in CursorChanging and the new one in
                // CursorChanged. Both are raised even when the value does not change.
                OnCursorChanging();
                _cursor = value;
                OnCursorChanged();
            }
        }

        /// <summary>
        /// Raised just before ActiveCursor is changed
        /// </summary>
        public event EventHandler CursorChanging;
        
        /// <summary>
        /// Raises the CursorChanging event.
        /// </summary>
        protected virtual void OnCursorChanging()
        {
            if (CursorChanging != null)
                CursorChanging(this, EventArgs.Empty);
        }

        public event EventHandler CursorChanged;

        protected virtual void OnCursorChanged()
        {
            if (CursorChanged != null)
                CursorChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Public Methods

        public void Activate()
        {
            OnActivateInternal();
        }

        private void OnActivateInternal()
        {
            // Button count and pan state are reset on each activation, so presses made while
            // another tool was active are not counted.
            _active = true;
            _mouseDown = 0;
            isPanning = false;
            panMoved = false;

            Workspace.Selection.Changed += new EventHandler(_sel_Changed);
            Workspace.Selection.Cleared += new EventHandler(_sel_Cleared);

            // The selection events are hooked before OnActivate, so subclasses can rely on
            // receiving them from then on.
            OnActivate();
        }

        protected virtual void OnActivate() {}

        public void Deactivate()
        {
            OnDeactivateInternal();
        }
        
        private void OnDeactivateInternal()
        {
            _active = false;

            // A new delegate for the same instance method compares equal to the one added, so this
            // removal works.
            Workspace.Selection.Changed -= new EventHandler(_sel_Changed);
            Workspace.Selection.Cleared -= new EventHandler(_sel_Cleared);

            OnDeactivate();
        }

        protected virtual void OnDeactivate() {}

        private void _sel_Changed(object sender, EventArgs e)
        {
            OnSelectionChangedCore();
        }

        protected virtual void OnSelectionChangedCore() {}

        private void _sel_Cleared(object sender, EventArgs e)
        {
            OnSelectionClearedCore();
        }

        protected virtual void OnSelectionClearedCore() {}

        /// <summary>
        /// Called when a mouse button is pressed inside the design surface
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> associated with this event. </param>
        public void MouseDown(MouseEventArgs e)
        {
            OnMouseDownInternal(e);
        }

        private void OnMouseDownInternal(MouseEventArgs e)
        {
            // The count rises even while panning, so releases stay balanced with presses.
            _mouseDown++;

            if (isPanning)
            {
                // While panning, the subclass never sees the press. Only the pan cursor changes,
                // and only if the canvas can pan.
                panMoved = true;
                _mouseDownPosition = new Point(e.X, e.Y);
                if (canPanWorkspace())
                {
                    ActiveCursor = PanDownCursor;
                }
            }
            else
            {
                OnMouseDown(e);
            }

            _lastMousePosition = new Point(e.X, e.Y);
        }

        private bool canPanWorkspace()
        {
            return Workspace.canPanWorkspace();
        }

        /// <summary>
        /// When the user presses the mouse button down on the document
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> associated with this event. </param>
        protected virtual void OnMouseDown(MouseEventArgs e) { }

        /// <summary>
        /// Called when the mouse button is released inside the design surface
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> associated with this event. </param>
        public void MouseUp(MouseEventArgs e)
        {
            OnMouseUpInternal(e);
        }

        private void OnMouseUpInternal(MouseEventArgs e)
        {
            _mouseDown--;
            // Clamped at zero so a release without a matching press, such as one arriving after
            // activation reset the count, cannot make it negative.
            if (_mouseDown < 0)
                _mouseDown = 0;

            // The subclass never sees a release that happens while panning.
            if (isPanning) // stop scolling
            {
                ActiveCursor = PanCursor;
            }
            else
            {
                OnMouseUp(e);
            }

            _lastMousePosition = new Point(e.X, e.Y);
        }

        protected virtual void OnMouseUp(MouseEventArgs e) { }

        /// <summary>
        /// This method is called when the mouse is moved inside the design surface
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> associated with this event. </param>
        public void MouseMove(MouseEventArgs e)
        {
            OnMouseMoveInternal(e);
        }

        private void OnMouseMoveInternal(MouseEventArgs e)
        {
            // The last position is updated only after the handler, so an override reading
            // _lastMousePosition still sees the previous point.
            OnMouseMove(e);

            _lastMousePosition = new Point(e.X, e.Y);
        }

        protected virtual void OnMouseMove(MouseEventArgs e)
        {
            // dragging with a mouse button held down, scroll when past the visible area
            if (_mouseDown > 0 && !isPanning)
            {
                // The Y coordinate is used as given. Scrolling happens once per move event, so the
                // view only keeps scrolling while the mouse keeps moving.
                AutoScrollAt(new PointF(e.X, e.Y));
            }
        }

        /// <summary>
        /// Scrolls the view toward a point beyond the visible area, by at most 1% of the visible
        /// size on each axis per call. Returns true only if the offset changed.
        /// </summary>
        protected bool AutoScrollAt(PointF location)
        {
            if (!canPanWorkspace())
                return false;

            // get the current rectangle of the workspace area that is visible
            RectangleF visisbleWorkspaceArea =
                Workspace.VisibleArea;

            // get the current offset of the workspace area that is visible
            PointF workspaceOffset =
                Workspace.ScrollPosition;

            // new area to add to the workspaceoffset
            PointF newOffset = PointF.Empty;
            
            PointF panToPoint = PointF.Empty;
            // Pushes the point slightly further out from the visible centre, by a factor of 1.02,
            // so a point on the very edge still counts as outside.
            panToPoint.X = GeometryHelper.Extrapolate(
                (visisbleWorkspaceArea.Left +
                visisbleWorkspaceArea.Right) / 2,
                location.X,
                1.02f);
            panToPoint.Y = GeometryHelper.Extrapolate(
                (visisbleWorkspaceArea.Top +
                visisbleWorkspaceArea.Bottom) / 2,
                location.Y,
                1.02f);

            if (panToPoint.X < visisbleWorkspaceArea.Left)
            {
                // Negative offset: the point is left of or above the view, so the view scrolls
                // back. A point inside the view on an axis gives 0 there.
                newOffset.X = panToPoint.X - visisbleWorkspaceArea.Left;
            }
            else if (panToPoint.X > visisbleWorkspaceArea.Right)
            {
                newOffset.X = panToPoint.X - visisbleWorkspaceArea.Right;
            }

            if (panToPoint.Y < visisbleWorkspaceArea.Top)
            {
                newOffset.Y = panToPoint.Y - visisbleWorkspaceArea.Top;
            }
            else if (panToPoint.Y > visisbleWorkspaceArea.Bottom)
            {
                newOffset.Y = panToPoint.Y - visisbleWorkspaceArea.Bottom;
            }

            // For example, a visible width of 800 allows at most 8 units of scroll per call.
            float maxPanX = visisbleWorkspaceArea.Width / 100;
            float maxPanY = visisbleWorkspaceArea.Height / 100;

            // An offset of 0 takes the Math.Max branch and stays 0.
            newOffset.X = newOffset.X > 0 ? Math.Min(newOffset.X, maxPanX) : Math.Max(newOffset.X, -maxPanX);
            newOffset.Y = newOffset.Y > 0 ? Math.Min(newOffset.Y, maxPanY) : Math.Max(newOffset.Y, -maxPanY);

            // If both axes stay inside the view, nothing is scrolled or redrawn.
            if (!newOffset.IsEmpty)
            {
                PointF newScrollPosition = new PointF(
                    // how much has the workspace been panned 
                    workspaceOffset.X + newOffset.X,
                    // how much has the workspace been panned
                    workspaceOffset.Y + newOffset.Y);

                Workspace.ScrollPosition = newScrollPosition;

                UpdateWorkspace();

                return true;
            }

            return false;
        }

        public void Tick()
        {
            OnTickInternal();
        }

        private void OnTickInternal()
        {
            OnTick();
        }

        protected virtual void OnTick() {}

        public void KeyPress(KeyPressEventArgs e)
        {
            // Keyboard input reaches the subclass only while this tool is active.
            if (IsActive)
                OnKeyPressInternal(e);
        }

        private void OnKeyPressInternal(KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }

        protected virtual void OnKeyPress(KeyPressEventArgs e)
        {}

        public void KeyDown(KeyEventArgs e)
        {
            if (IsActive)
                OnKeyDownInternal(e);
        }

        private void OnKeyDownInternal(KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        public virtual void OnModifiersChanged(Keys keyCode)
        {
        }

        protected virtual void OnKeyDown(KeyEventArgs e)
        {
            // Panning starts only on a space press with no button down and nothing already
            // handled, so a drag is never turned into a pan midway. Holding space keeps it from
            // restarting through key repeat.
            if (
                !e.Handled &&
                !isMouseDown &&
                !IsButtonDown &&
                !isPanning &&
                e.KeyCode == Keys.Space
                )
            {
                // turn on move mode
                isPanning = true;
                _cursorOnMouseDown = ActiveCursor;
                // Canvas interactivity is switched on for the pan and switched off again on key
                // up.
                Workspace.IsInteractive = true;
                if (canPanWorkspace())
                {
                    ActiveCursor = PanCursor;
                }
                else
                {
                    // The pan cursor still shows when the canvas cannot pan, so the spacebar still
                    // gives visible feedback.
                    ActiveCursor = PanInvalidCursor;
                }
            }
        }

        public void KeyUp(KeyEventArgs e)
        {
            if (IsActive)
                OnKeyUpInternal(e);
        }

        private void OnKeyUpInternal(KeyEventArgs e)
        {
            // Any key release ends panning, not only the spacebar. The cursor goes back to the
            // default rather than the one saved when panning started.
            if (isPanning)
            {
                isPanning = false;
                panMoved = false;
                ActiveCursor = Cursors.Default;
                _cursorOnMouseDown = null;
                Workspace.IsInteractive = false;

                // Handled is set before OnKeyUp, so the subclass can tell that the release ended a
                // pan.
                e.Handled = true;
            }

            OnKeyUp(e);
        }

        protected virtual void OnKeyUp(KeyEventArgs e) {}

        #endregion
    }
}
