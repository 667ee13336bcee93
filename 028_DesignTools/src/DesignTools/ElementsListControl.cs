/*
 * A DevExpress user control lists the elements of a DesignCanvas's loaded document in a tree and
 * keeps the tree's selection and the canvas selection in step both ways. Assigning Document
 * unhooks events from the old canvas, hooks the new one and builds the tree at once; later design
 * loads and element collection changes rebuild it from scratch. Two flags stop the selection
 * events of each side from echoing back into the other while it is being updated. Toolbar buttons
 * run move, delete, clear and properties commands on the current selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraBars;
using IXLAVO.Util;

namespace DesignTools
{
    public class ElementsListControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Set while either side pushes its selection to the other, so the echo event the receiving
        /// side fires is dropped instead of bouncing back.
        /// </summary>
        bool groupIgnoreSelectionUpdate = false;
        /// <summary>
        /// True only while RefreshElements rebuilds the nodes, so tree selection events raised
        /// during the rebuild do not overwrite the canvas selection.
        /// </summary>
        bool ignoreTreeListUpdate = false;
        DesignCanvas document;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnMoveElementDown;
        private DevExpress.XtraBars.BarButtonItem btnMoveElementUp;
        private DevExpress.XtraBars.BarButtonItem btnDeleteElement;
        private DevExpress.XtraBars.BarButtonItem btnClearSelection;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraBars.BarButtonItem btnElementProperties;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colElementTypeDescription;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colElementDetailsDescription;

        public ElementsListControl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// RemoveDesignerEvents must run before the field is replaced, because it reads Document to
        /// unhook from the previous canvas.
        /// </summary>
        public DesignCanvas Document
        {
            get
            {
                return document;
            }
            set
            {
                RemoveDesignerEvents();
                document = value;
                AddDesignerEvents();
            }
        }

        public bool PropertiesVisible
        {
            get
            {
                return btnElementProperties.Visibility == BarItemVisibility.Always;
            }
            set
            {
                btnElementProperties.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }

        #region Handling designer events

        /// <summary>
        /// Unhooks only when a canvas and its loaded document both exist; CollectionChanged is
        /// detached from the same Elements collection it was attached to.
        /// </summary>
        private void RemoveDesignerEvents()
        {
            if (Document != null && Document.Document != null)
            {
                Document.DesignWasLoaded -= GroupTargetDesignerDesignWasLoaded;
                Document.Selection.Changed -= GroupTargetDesignerSelectionChanged;
                Document.Document.Elements.CollectionChanged -= VisualDesignerElementCollectionChanged;
            }
        }

        /// <summary>
        /// After subscribing, the load handler is called directly, so a document that is already
        /// loaded gets its collection hook and a first tree build without waiting for
        /// DesignWasLoaded.
        /// </summary>
        private void AddDesignerEvents()
        {
            if (Document == null)
                return;

            Document.Selection.Changed += GroupTargetDesignerSelectionChanged;
            Document.DesignWasLoaded += GroupTargetDesignerDesignWasLoaded;
            GroupTargetDesignerDesignWasLoaded(Document.Document, null);
        }

        /// <summary>
        /// Each load subscribes to the Elements collection of the document now loaded, then
        /// rebuilds the tree.
        /// </summary>
        private void GroupTargetDesignerDesignWasLoaded(object sender, EventArgs e)
        {
            if (Document.Document != null)
            {
                Document.Document.Elements.CollectionChanged += VisualDesignerElementCollectionChanged;

                RefreshElements();
            }
        }

        #endregion


        private void VisualDesignerElementCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RefreshElements();
        }

        /// <summary>
        /// Clearing the nodes drops the tree selection, so once the rebuild finishes the canvas
        /// selection is pushed back onto the new nodes. CancelEdit is then called on each top-level
        /// element of the bound list.
        /// </summary>
        private void RefreshElements()
        {
            ignoreTreeListUpdate = true;
            // Reversed so the last element of the collection is the first row: Elements [A, B, C]
            // appears as C, B, A.
            List<Element> elements = Document.Document.Elements.Reverse().ToList();
            bindingSource1.DataSource = elements;

            ImportElementsIntoTreeList();

            ignoreTreeListUpdate = false;
            GroupTargetDesignerSelectionChanged(null, null);

            foreach (Element item in elements)
            {
                item.CancelEdit();
            }
        }

        /// <summary>
        /// Each node's Tag holds its Element; GetSelectedElements reads it back to map tree nodes
        /// to elements.
        /// </summary>
        private void ImportElementsIntoTreeList()
        {
            // BeginUpdate and EndUpdate batch the clear and all appends into one redraw.
            treeList1.BeginUpdate();
            treeList1.Nodes.Clear();

            foreach (Element element in Document.Document.Elements.Reverse().ToList())
            {
                TreeListNode node = treeList1.AppendNode(new object[] { element.ElementTypeDescription, element.ElementDetailsDescription }, null);
                node.Tag = element;

                if (element is GroupElement)
                    AddSubNodes(node, element as GroupElement);
            }
            treeList1.EndUpdate();
        }

        /// <summary>
        /// Recurses into nested groups to any depth, listing each group's children in reverse order
        /// like the top level.
        /// </summary>
        private void AddSubNodes(TreeListNode parentNode, GroupElement groupElement)
        {
            foreach (Element element in Enumerable.Reverse(groupElement.Elements))
            {
                TreeListNode node = parentNode.Nodes.Add(new object[] { element.ElementTypeDescription, element.ElementDetailsDescription });
                node.Tag = element;

                if (element is GroupElement)
                    AddSubNodes(node, element as GroupElement);
            }
        }


        private void btnMoveElementDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveSelectedElement(false);
        }

        private void btnMoveElementUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveSelectedElement(true);
        }

        /// <summary>
        /// If any tree node is selected after the action runs, the first one is given focus.
        /// </summary>
        private void MoveSelectedElement(bool up)
        {
            if (Document == null || Document.Document == null)
                return;

            new MoveSelectionAction(up).Execute(Document);

            if (treeList1.Selection.Count > 0)
                treeList1.SetFocusedNode(treeList1.Selection[0]);
        }

        private void btnDeleteElement_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (Document == null || Document.Document == null)
                return;

            new DeleteSelectionAction().Execute(Document);
        }

        /// <summary>
        /// Both clears would otherwise raise selection events; with the flag set both handlers
        /// return early.
        /// </summary>
        private void btnClearSelection_ItemClick(object sender, ItemClickEventArgs e)
        {
            groupIgnoreSelectionUpdate = true;
            if (Document != null)
                Document.Selection.Clear();

            treeList1.Selection.Clear();
            groupIgnoreSelectionUpdate = false;
        }



        /// <summary>
        /// Tree to canvas direction; ignored during a rebuild, while the canvas is pushing its
        /// selection here, or with no canvas.
        /// </summary>
        private void treeList1_SelectionChanged(object sender, EventArgs e)
        {
            if (groupIgnoreSelectionUpdate || ignoreTreeListUpdate || Document == null)
                return;

            List<Element> elements = GetSelectedElements();

            //Need to temporarily turn of ignoreSelectionUpdate or the whole thing spirals out of control,
            //See comments on GroupTargetDesignerSelectionChanged
            groupIgnoreSelectionUpdate = true;
            Document.Selection.SelectElements(elements);
            groupIgnoreSelectionUpdate = false;
        }



        /// <summary>
        /// Canvas to tree direction. The tree selection is cleared and SelectNodesOperation, given
        /// the canvas's elements, is run over every node through NodesIterator inside one update
        /// batch.
        /// </summary>
        private void GroupTargetDesignerSelectionChanged(object sender, EventArgs e)
        {
            if (groupIgnoreSelectionUpdate || Document == null)
                return;
            

            ReadOnlyCollection<Element> elements = Document.Selection.Elements;

            //Need to temporarily turn of ignoreSelectionUpdate or the whole thing spirals out of control,
            //When the treeview is updated, it will fire a SelectionChanged event for its nodes. 
            groupIgnoreSelectionUpdate = true;
            treeList1.BeginUpdate();
            treeList1.Selection.Clear();

            SelectNodesOperation op = new SelectNodesOperation(elements.ToList());
            treeList1.NodesIterator.DoOperation(op);

            treeList1.EndUpdate();
            groupIgnoreSelectionUpdate = false;
        }

        /// <summary>
        /// Only level 0 nodes count: selecting a group and one of its children yields just the
        /// group, and selecting only a child yields an empty list.
        /// </summary>
        private List<Element> GetSelectedElements()
        {
            List<Element> elements = new List<Element>();
            foreach (TreeListNode node in treeList1.Selection)
            {
                if (node.Level != 0)
                    continue;

                //Only get top most elements
                Element element = node.Tag as Element;
                elements.Add(element);
            }
            return elements;
        }

        /// <summary>
        /// No top-level selection does nothing, and a single group does nothing; a single other
        /// element goes to CanSelectElement, several go to CanEditElements.
        /// </summary>
        private void btnElementProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<Element> elements = GetSelectedElements();
            if (elements.Count == 0)
                return;

            if (elements.Count == 1)
            {
                if (elements.First() is GroupElement)
                    return;
                Document.CanSelectElement(elements.First());
                return;
            }
            
            Document.CanEditElements(elements);
        }

        /// <summary>
        /// Disposes the designer component container before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The toolbar shows Up, Down, Delete, Clear Selection and Properties in that order, with
        /// item Ids 0 to 4 below MaxItemId 5; the tree allows multi-selection, and its two columns
        /// are read-only and unsortable.
        /// </summary>
        private void InitializeComponent()
        {
            barManager1 = new DevExpress.XtraBars.BarManager();
            bar1 = new DevExpress.XtraBars.Bar();
            btnMoveElementUp = new DevExpress.XtraBars.BarButtonItem();
            btnMoveElementDown = new DevExpress.XtraBars.BarButtonItem();
            btnDeleteElement = new DevExpress.XtraBars.BarButtonItem();
            btnClearSelection = new DevExpress.XtraBars.BarButtonItem();
            btnElementProperties = new DevExpress.XtraBars.BarButtonItem();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            bindingSource1 = new System.Windows.Forms.BindingSource();
            treeList1 = new DevExpress.XtraTreeList.TreeList();
            colElementTypeDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colElementDetailsDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)treeList1).BeginInit();
            SuspendLayout();
            // 
            // barManager1
            // 
            barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] { bar1 });
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { btnMoveElementDown, btnMoveElementUp, btnDeleteElement, btnClearSelection, btnElementProperties });
            barManager1.MaxItemId = 5;
            // 
            // bar1
            // 
            bar1.BarName = "Tools";
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(btnMoveElementUp),
                new DevExpress.XtraBars.LinkPersistInfo(btnMoveElementDown),
                new DevExpress.XtraBars.LinkPersistInfo(btnDeleteElement),
                new DevExpress.XtraBars.LinkPersistInfo(btnClearSelection),
                new DevExpress.XtraBars.LinkPersistInfo(btnElementProperties) });
            bar1.OptionsBar.AllowQuickCustomization = false;
            bar1.OptionsBar.DrawDragBorder = false;
            bar1.OptionsBar.UseWholeRow = true;
            bar1.Text = TS.Translate("Tools");
            // 
            // btnMoveElementUp
            // 
            btnMoveElementUp.Caption = TS.Translate("Move Element Up");
            btnMoveElementUp.Glyph = ImageResources.Design_GreenArrowUp_16x16;
            btnMoveElementUp.Id = 1;
            btnMoveElementUp.Name = "btnMoveElementUp";
            btnMoveElementUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnMoveElementUp_ItemClick);
            // 
            // btnMoveElementDown
            // 
            btnMoveElementDown.Caption = TS.Translate("Move Element Down");
            btnMoveElementDown.Glyph = ImageResources.Design_GreenArrowDown_16x16;
            btnMoveElementDown.Id = 0;
            btnMoveElementDown.Name = "btnMoveElementDown";
            btnMoveElementDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnMoveElementDown_ItemClick);
            // 
            // btnDeleteElement
            // 
            btnDeleteElement.Caption = TS.Translate("Delete Element");
            btnDeleteElement.Glyph = ImageResources.Design_Delete_16x16;
            btnDeleteElement.Id = 2;
            btnDeleteElement.Name = "btnDeleteElement";
            btnDeleteElement.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDeleteElement_ItemClick);
            // 
            // btnClearSelection
            // 
            btnClearSelection.Caption = TS.Translate("Clear Selection");
            btnClearSelection.Id = 3;
            btnClearSelection.Name = "btnClearSelection";
            btnClearSelection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnClearSelection_ItemClick);
            // 
            // btnElementProperties
            // 
            btnElementProperties.Caption = TS.Translate("Properties");
            btnElementProperties.Id = 4;
            btnElementProperties.Name = "btnElementProperties";
            btnElementProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnElementProperties_ItemClick);
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Size = new System.Drawing.Size(380, 31);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 459);
            barDockControlBottom.Size = new System.Drawing.Size(380, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            barDockControlLeft.Size = new System.Drawing.Size(0, 428);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(380, 31);
            barDockControlRight.Size = new System.Drawing.Size(0, 428);
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(Element);
            // 
            // treeList1
            // 
            treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { colElementTypeDescription, colElementDetailsDescription });
            treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            treeList1.Location = new System.Drawing.Point(0, 31);
            treeList1.MenuManager = barManager1;
            treeList1.Name = "treeList1";
            treeList1.OptionsBehavior.KeepSelectedOnClick = false;
            treeList1.OptionsSelection.EnableAppearanceFocusedCell = false;
            treeList1.OptionsSelection.MultiSelect = true;
            treeList1.Size = new System.Drawing.Size(380, 428);
            treeList1.TabIndex = 9;
            treeList1.SelectionChanged += new System.EventHandler(treeList1_SelectionChanged);
            // 
            // colElementTypeDescription
            // 
            colElementTypeDescription.Caption = TS.Translate("Element Type");
            colElementTypeDescription.FieldName = "ElementTypeDescription";
            colElementTypeDescription.Name = "colElementTypeDescription";
            colElementTypeDescription.OptionsColumn.AllowEdit = false;
            colElementTypeDescription.OptionsColumn.AllowMove = false;
            colElementTypeDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
            colElementTypeDescription.OptionsColumn.AllowSort = false;
            colElementTypeDescription.OptionsColumn.ReadOnly = true;
            colElementTypeDescription.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            colElementTypeDescription.Visible = true;
            colElementTypeDescription.VisibleIndex = 0;
            colElementTypeDescription.Width = 169;
            // 
            // colElementDetailsDescription
            // 
            colElementDetailsDescription.Caption = TS.Translate("Details");
            colElementDetailsDescription.FieldName = "ElementDetailsDescription";
            colElementDetailsDescription.Name = "colElementDetailsDescription";
            colElementDetailsDescription.OptionsColumn.AllowEdit = false;
            colElementDetailsDescription.OptionsColumn.AllowMove = false;
            colElementDetailsDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
            colElementDetailsDescription.OptionsColumn.AllowSort = false;
            colElementDetailsDescription.OptionsColumn.ReadOnly = true;
            colElementDetailsDescription.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            colElementDetailsDescription.Visible = true;
            colElementDetailsDescription.VisibleIndex = 1;
            colElementDetailsDescription.Width = 193;
            // 
            // ElementsListControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(treeList1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "ctlElementsList";
            Size = new System.Drawing.Size(380, 459);
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)treeList1).EndInit();
            ResumeLayout(false);
        }
    }
}
