using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DesignTools;
using IXLAVO.Integriti.Design;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Elements;

namespace App.Schematics
{
    /// <summary>The card preview's name for the way a view fits its drawing (<see cref="WindowMode"/>).</summary>
    public static class ViewingMode
    {
        public const WindowMode modeStandard = WindowMode.Normal;
    }

    /// <summary>
    /// The workspace names the photo-ID designers use for the canvas's tools, document, history and
    /// hooks: tools are the types <see cref="AddKnownTypes2"/> lists, the default one
    /// <see cref="GetDefaultDetailsType"/>; new elements get details from
    /// <see cref="CreateElementDetails"/> and are kept only when <see cref="ConfigureNewElement"/> agrees.
    /// </summary>
    public abstract partial class DesignerBase
    {
        /// <summary>An element whose configuration was cancelled; the placing tool then drops it.</summary>
        private Element rejectedElement;

        protected DesignerBase()
        {
            ToolChanged += (s, e) => ToolSelected?.Invoke(this, EventArgs.Empty);
            History.Changed += (s, e) => History.OnHistoryUpdated();
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Opening += (s, e) =>
            {
                var items = GetContextMenuItems();
                ContextMenuStrip.Items.Clear();
                ContextMenuStrip.Items.AddRange(items.ToArray());
                e.Cancel = items.Count == 0;
            };
        }

        /// <summary>Raised after another tool became the selected one.</summary>
        public event EventHandler ToolSelected;

        /// <summary>The tools this designer offers.</summary>
        public List<ToolInfo> Tools => ToolInfos;

        /// <summary>The tool in use, or null.</summary>
        public ToolBase SelectedTool => CurrentTool;

        public void SetSelectedTool(Type toolType) => SetTool(toolType);

        /// <summary>Builds the tool list (and the element types documents may hold).</summary>
        public void LoadTools() => InitializeTools();

        /// <summary>The document being designed.</summary>
        public Document Design => Document;

        /// <summary>The document as XML; setting it loads a new document (an empty one for no text).</summary>
        public string TemplateXml
        {
            get => DocumentData;
            set => DocumentData = value;
        }

        /// <summary>The document as XML, as a preview loads it.</summary>
        public string LoadedxmlString
        {
            get => DocumentData;
            set => DocumentData = value;
        }

        /// <summary>The units the rulers and grid are measured in.</summary>
        public DocumentUnits Units { get; set; } = DocumentUnits.Millimetres;

        public bool GridVisible { get; set; }

        public bool RulersVisible { get; set; }

        public bool EnablePreview { get; set; }

        /// <summary>True while the designer has nothing to show.</summary>
        public bool NoContent { get; set; }

        public WindowMode ViewMode { get; set; }

        /// <summary>The document point shown at the centre of the view.</summary>
        public PointF DocumentCenterPointF
        {
            get => new PointF(ScrollPosition.X + ClientSize.Width / 2f, ScrollPosition.Y + ClientSize.Height / 2f);
            set => ScrollPosition = new PointF(value.X - ClientSize.Width / 2f, value.Y - ClientSize.Height / 2f);
        }

        public PointF DocumentScrollPositionF
        {
            get => ScrollPosition;
            set => ScrollPosition = value;
        }

        /// <summary>The grid spacing in document pixels while the grid is shown.</summary>
        public Size GridSize { get; private set; }

        /// <summary>The spacing of the centre marks while they are shown.</summary>
        public Size CenterSize { get; private set; }

        public bool CenterVisible { get; private set; }

        protected void ShowGrid(bool show, int width, int height)
        {
            GridVisible = show;
            GridSize = new Size(width, height);
            Invalidate();
        }

        protected void ShowCenter(bool show, int width, int height)
        {
            CenterVisible = show;
            CenterSize = new Size(width, height);
            Invalidate();
        }

        /// <summary>Keeps the view within the (resized) document.</summary>
        public void AdjustScroll() => ScrollPosition = ScrollPosition;

        /// <summary>Makes a designer that only shows cards ready: registers the element types its documents hold.</summary>
        public void InitUI() => LoadTools();

        /// <summary>Adds the tool types this designer offers.</summary>
        protected virtual void AddKnownTypes2(List<Type> toolTypes)
        {
        }

        protected override void RegisterToolTypes(List<Type> types) => AddKnownTypes2(types);

        /// <summary>The tool selected when nothing else is.</summary>
        protected virtual Type GetDefaultDetailsType() => null;

        protected override Type GetDefaultToolType() => GetDefaultDetailsType();

        /// <summary>Brings the elements' details up to date after a document was loaded.</summary>
        protected virtual void RefreshElementDetails()
        {
        }

        /// <summary>Called after a document was loaded and its elements initialised.</summary>
        protected virtual void OnDocumentLoaded() => RefreshElementDetails();

        protected override void OnDocumentLoaded(Document document)
        {
            base.OnDocumentLoaded(document);
            OnDocumentLoaded();
        }

        /// <summary>Lets the user set up an element a tool just made; false drops the element.</summary>
        public virtual bool ConfigureNewElement(Element element) => true;

        /// <summary>The details a new element gets (by its type and the tool that made it).</summary>
        public virtual ElementDetails CreateElementDetails(Element element, IActiveTool activeTool = null) => null;

        public override ElementDetails GetElementDetails(Element element, ToolBase tool = null)
        {
            var details = CreateElementDetails(element, tool);
            if (tool != null)
            {
                element.ElementDetails = details;
                if (!ConfigureNewElement(element))
                    rejectedElement = element;
            }
            return details;
        }

        public override bool CanSelectElement(Element element)
        {
            if (element != null && element == rejectedElement)
            {
                rejectedElement = null;
                return false;
            }
            return base.CanSelectElement(element);
        }

        /// <summary>Whether the document's elements may be moved and changed.</summary>
        public virtual bool AllowsDesignEditing() => false;

        public override bool CanEditElements(IEnumerable<Element> elements) => AllowsDesignEditing();

        /// <summary>The items of the designer's context menu; none means no menu.</summary>
        protected virtual List<ToolStripItem> GetContextMenuItems() => new List<ToolStripItem>();
    }
}
