namespace DesignTools
{
    using IXLAVO.Integriti.Design;
    using IXLAVO.Integriti.Design.Details;
    using IXLAVO.Integriti.Design.Elements;
    using IXLAVO.Integriti.Design.Elements.Shapes;
    using IXLAVO.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Linq;

    #pragma warning disable S4018 // Remove or fill the document comment.

    public class DesignCanvas : ScrollHost
    {
        private ToolBase currentTool;

        /// <summary>
        /// Set to the outgoing tool's type each time a tool is replaced.
        /// </summary>
        private Type previousToolType;

        private Type pushedToolType;

        /// <summary>
        /// Count of unmatched PushNullTool calls; the tool recorded in pushedToolType is restored
        /// when it returns to zero.
        /// </summary>
        private int nullToolCount;

        private ElementSelection selection;

        private SelectionHistory history;

        private List<Type> toolTypes = new List<Type>();

        private List<ToolInfo> toolInfos = new List<ToolInfo>();

        private List<Type> elementTypes = new List<Type>();

        public DesignCanvas()
        {
            this.Selection = new ElementSelection();
            this.History = new SelectionHistory(this);
        }

        public ElementSelection Selection { get { return selection; } private set { selection = value; } }

        public SelectionHistory History { get { return history; } private set { history = value; } }

        public void InitializeTools()
        {
            // Tool types must be registered before CreateToolInfos reads them. Element types are
            // the known types passed to serialization in DocumentData.
            this.RegisterToolTypes(this.toolTypes);
            this.CreateToolInfos();
            this.RegisterElementTypes(this.elementTypes);
        }
        
        protected virtual void RegisterElementTypes(List<Type> types)
        {
            types.Add(typeof(PositionedElement));
            types.Add(typeof(LabelElement));
            types.Add(typeof(BitmapElement));
            types.Add(typeof(BackgroundBitmapElement));
            types.Add(typeof(IconElement));
            types.Add(typeof(EllipseShapeElement));
            types.Add(typeof(FreeFormShapeElement));
            types.Add(typeof(LineShapeElement));
            types.Add(typeof(RectangleShapeElement));
            types.Add(typeof(MultiSegmentLineShapeElement));
            types.Add(typeof(GroupElement));
        }

        public Type[] ElementTypes { get { return this.elementTypes.ToArray(); } }

        public List<ToolInfo> ToolInfos { get { return this.toolInfos; } }

        public ToolBase CurrentTool { get { return currentTool; } }

        protected virtual void RegisterToolTypes(List<Type> types)
        {
        }

        protected virtual Type GetDefaultToolType()
        {
            return null;
        }

        public virtual void SelectDefaultTool(bool force = false)
        {
            this.SetTool(this.GetDefaultToolType());
        }

        private void CreateToolInfos()
        {
            foreach (Type type in this.toolTypes)
            {
                // These tools get a null canvas and are disposed at once; they exist only to read
                // their ToolInfo.
                using (var tool = DesignCanvas.CreateTool(type, null))
                {
                    this.toolInfos.Add(tool.ToolInfo);
                }
            }            
        }

        public ToolBase CreateTool(Type toolType)
        {
            return DesignCanvas.CreateTool(toolType, this);
        }

        private static ToolBase CreateTool(Type toolType, DesignCanvas canvas)
        {            
            // Every tool type needs a public constructor taking a single DesignCanvas. Otherwise
            // GetConstructor yields null and this line throws NullReferenceException.
            // A tool may also take the canvas as a derived designer type.
            return (ToolBase)(toolType.GetConstructor(new Type[] { typeof(DesignCanvas) }) ?? toolType.GetConstructors().First(c => c.GetParameters().Length == 1 && typeof(DesignCanvas).IsAssignableFrom(c.GetParameters()[0].ParameterType))).Invoke(new object[] { canvas });
        }

        /// <summary>Sets the current tool</summary>
        /// <param name="toolType">The type of tool we want to activate</param>
        public void SetTool(Type toolType)
        {
            // If the request tool is the current tool we already are, that's all we need to do
            if (toolType == this.GetCurrentToolType())
                return;

            // If we're turning a tool off, then pass null to set the tool
            if (toolType == null)
            {
                this.ApplyTool(null);
                return;
            }

            // Otherwise find the type, get the tool from it and pass that through
            ToolBase tool = this.CreateTool(toolType);
            this.ApplyTool(tool);
        }

        public Type GetCurrentToolType()
        {
            if (this.currentTool != null)
                return currentTool.GetType();

            return null;
        }

        // Sets the current tool
        public void ApplyTool(ToolBase tool)
        {
            // Listeners are notified while the old tool is still current; ToolChanged fires only
            // after the new one is active and its cursor applied.
            this.OnToolChanging();
            if (this.currentTool != null)
            {
                // The outgoing tool's type is recorded before it is torn down. The cursor handler
                // is removed before Deactivate and Dispose so a disposed tool cannot update this
                // surface's cursor.
                previousToolType = currentTool.GetType();

                currentTool.CursorChanged -= this.CurrentTool_CursorChanged;
                currentTool.Deactivate();
                currentTool.Dispose();
                currentTool = null;
            }

            // Activate the new tool
            if (tool != null)
            {
                // The passed instance is only used for its type. A fresh tool bound to this canvas
                // is built and becomes current, so the caller's object never becomes the active
                // tool.
                currentTool = this.CreateTool(tool.GetType());
                currentTool.Activate();
                currentTool.CursorChanged += this.CurrentTool_CursorChanged;
                this.Cursor = currentTool.ActiveCursor;
            }

            this.OnToolChanged();
        }

        // The active tool's cursor changed, so update surface
        private void CurrentTool_CursorChanged(object sender, EventArgs e)
        {
            this.Cursor = this.currentTool.ActiveCursor;
        }

        // Notify anyone interested that the active tool is about to change
        public event EventHandler ToolChanging;
        protected void OnToolChanging()
        {
            if (this.ToolChanging != null)
                this.ToolChanging(this, EventArgs.Empty);
        }

        // Notify anyone interested that the active tool changed
        public event EventHandler ToolChanged;
        protected void OnToolChanged()
        {
            if (this.ToolChanged != null)
                this.ToolChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Calls nest. Only the first push records the current tool and switches to none; later
        /// pushes only count. For example, push, push, pop, pop restores the tool on the second
        /// pop.
        /// </summary>
        public void PushNullTool()
        {
            // Push a null tool
            if (this.nullToolCount == 0)
            {
                // Get the tool before pushing
                this.pushedToolType = this.GetCurrentToolType();
                this.ApplyTool(null);
                this.nullToolCount = 1;

                return;
            }

            this.nullToolCount++;
        }

        /// <summary>
        /// Every call must match an earlier PushNullTool. When the count returns to zero the
        /// recorded tool is restored, which may be none. A pop without a push leaves the count
        /// negative and throws.
        /// </summary>
        public void PopNullTool()
        {
            // Pop a null tool
            nullToolCount--;
            if (this.nullToolCount == 0)
            {
                this.SetTool(pushedToolType);
                pushedToolType = null;
                return;
            }

            // Can't have a negative value
            if (this.nullToolCount < 0)
                throw new InvalidOperationException("PopNullTool() call was not matched with PushNullTool()");
        }

        // Mouse down, forward to the current tool
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (this.currentTool != null && this.currentTool.IsActive == true)
                this.currentTool.MouseDown(e);
        }

        // Mouse up, forward to the current tool
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (this.currentTool != null && this.currentTool.IsActive == true)
                this.currentTool.MouseUp(e);
        }

        // Mouse move, forward to the current tool
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (this.currentTool != null && this.currentTool.IsActive == true)
                this.currentTool.MouseMove(e);
        }

        // Key down, forward to the current tool
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            this.HandleShortcutKeys(e);

            if (this.currentTool != null && this.currentTool.IsActive == true)
                this.currentTool.KeyDown(e);
        }

        private void HandleShortcutKeys(KeyEventArgs e)
        {
            // A key already handled upstream triggers no shortcut. The current tool still receives
            // the key in OnKeyDown whether or not a shortcut handled it.
            if (e.Handled == true)
                return;

            if (!AppHost.Settings.KeyboardShortcutsEnabled)
                return;

            // Masking with Keys.KeyCode drops modifier bits so only the key itself is compared;
            // modifiers are checked through e.Control and e.Shift.
            if (e.Control == true && (e.KeyCode & Keys.KeyCode) == Keys.X)
            {
                if (this.Selection.HasElements == false)
                    return;

                e.Handled = true;

                new CompositeSelectionCommand().Execute(this);
                return;
            }

            if (e.Control == true && (e.KeyCode & Keys.KeyCode) == Keys.C)
            {
                if (this.Selection.HasElements == false)
                    return;

                e.Handled = true;

                new SelectionOperationCommand().Execute(this);
                return;
            }

            if (e.Control == true && (e.KeyCode & Keys.KeyCode) == Keys.V)
            {
                // Unlike the other shortcuts, paste does not depend on the selection, only on the
                // clipboard being enabled.
                if (CacheHost.Instance.Settings.HasClipboardData == false)
                    return;
                
                e.Handled = true;

                new PasteElementsAction().Execute(this);
                return;
            }

            // Shift must be up so this branch does not take Ctrl+Shift+G, which is handled below.
            if (e.Control == true && e.Shift == false && (e.KeyCode & Keys.KeyCode) == Keys.G)
            {
                if (this.Selection.HasElements == false)
                    return;

                e.Handled = true;

                new GroupSelectionAction().Execute(this);
                return;
            }

            if (e.Control == true && e.Shift == true && (e.KeyCode & Keys.KeyCode) == Keys.G)
            {
                // All returns true for an empty sequence, so an empty selection passes this check.
                if (this.Selection.Elements.All(element => element is GroupElement) == false)
                    return;

                e.Handled = true;

                new ElementOrderAction().Execute(this);
                return;
            }

            // Undo and redo leave e.Handled unset.
            if (e.Control == true && (e.KeyCode & Keys.KeyCode) == Keys.Z)
            {
                this.History.Undo();
                return;
            }

            if (e.Control == true && (e.KeyCode & Keys.KeyCode) == Keys.Y)
            {
                this.History.Redo();
                return;
            }
        }

        // Key press, forward to the current tool
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (this.currentTool != null && this.currentTool.IsActive == true)
                this.currentTool.KeyPress(e);
        }

        // Key up, forward to the current tool
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (this.currentTool != null && this.currentTool.IsActive == true)
                this.currentTool.KeyUp(e);
        }

        public virtual ElementDetails GetElementDetails(Element element, ToolBase tool = null)
        {
            return null;
        }

        public virtual bool CanSelectElement(Element element)
        {
            return true;
        }

        public virtual bool CanEditElements(IEnumerable<Element> elements)
        {
            return true;
        }

        [DefaultValue(null)]
        public string DocumentData
        {
            get
            {
                if (this.Document == null)
                    return null;

                return SerializeHelper.SerializeItem<Document>(this.Document, this.elementTypes.ToArray(), false);
            }
            set
            {
                Document newDocument = null;

                // Null, empty or whitespace text gives a new empty document instead of attempting
                // to deserialize.
                if (String.IsNullOrWhiteSpace(value))
                    newDocument = new Document();
                else
                    newDocument = SerializeHelper.DeserializeItem<Document>(value, this.elementTypes.ToArray());        

                // Each element is initialized before the document is assigned, so document-loaded
                // handling only sees initialized elements.
                foreach (Element item in newDocument.Elements)
                    item.Initialized();

                this.Document = newDocument;
            }
        }

        // Document has changed
        protected override void OnDocumentLoaded(Document document)
        {
            base.OnDocumentLoaded(document);

            // If no tool is active, go back to the default one
            if (this.GetCurrentToolType() == null)
                this.SetTool(this.GetDefaultToolType());

            // Paired with the PopNullTool in OnLeave, so no tool is active between loading a
            // document and leaving the canvas; the tool chosen just above is what gets restored.
            this.PushNullTool();

            // Also clear the selection if we have one
            if (this.Selection.HasElements == true)
                this.Selection.Clear();
        }

        protected override void OnLeave()
        {
            base.OnLeave();
            if (this.nullToolCount > 0)
                this.PopNullTool();

            if (this.Document != null)
                Document.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // The document is cleared before the base class disposes.
            Document = null;
            base.Dispose(disposing);
        }

        public void AlignSelection(ElementLayout.AlignmentEdge edge)
        {
            // Elements are aligned against the document's bounds; a copy of the selection list is
            // passed in.
            ElementLayout.AlignElements(this.Selection.Elements.ToList(), edge, Document.Bounds);

            // The select tool is refreshed so that its display matches the moved elements.
            if (this.CurrentTool is SelectTool group)
                group.Refresh();
        }

#pragma warning restore S4018 // Remove or fill the document comment.
    }
}
