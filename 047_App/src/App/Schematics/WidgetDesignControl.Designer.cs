using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraTab;
using IXLAVO.Integriti.Client.UI.Modules.Widgets.Items;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Logging;
using IXLAVO.UI;
using IXLAVO.Util;

namespace App.Schematics
{
    public class WidgetDesignControl : XtraUserControl
    {
        private Type m_contextType;
        private IWidgetHost m_dataSource;
        private ToolboxItem m_ItemToAdd;
        private LayoutControlItem m_DraggedItem;
        private DevExpress.XtraLayout.Dragging.DragFrameWindow m_dragFrameWindow;
        private LayoutItemDragController m_dragController;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl m_layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup m_layoutControlGroup1;
        private DevExpress.XtraEditors.PanelControl m_pnlConfigure;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraEditors.SplitContainerControl m_splitContainerControl1;
        private DevExpress.XtraEditors.SimpleButton m_btnViewMode;
        private DevExpress.XtraEditors.PanelControl m_pnlCustomization;
        private DevExpress.XtraEditors.PanelControl m_pnlCommandButtons;
        private DevExpress.XtraTab.XtraTabControl m_xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage m_pnlAddBtn;
        private DevExpress.XtraTab.XtraTabPage m_pnlEditBtn;
        private DevExpress.XtraEditors.SimpleButton m_btnDeleteSelectedItem;
        private DevExpress.XtraEditors.ListBoxControl m_listBoxControl1;
        private DevExpress.XtraEditors.PanelControl m_pnlSubButtons;
        private bool enableDesign = true;

        public WidgetDesignControl()
        {
            InitializeLayout();
            this.m_layoutControl.RegisterUserCustomizationForm(typeof(ResponseCustomizationForm));
        }

        public void AddToolboxItems(List<ToolboxItem> items)
        {
            foreach (ToolboxItem i in items)
            {
                this.m_listBoxControl1.Items.Add(i);
            }
        }

        public Type ContextType
        {
            get { return m_contextType; }
            set { m_contextType = value; }
        }

        public IWidgetHost DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                RefreshDataSource();
            }
        }


        private void RefreshDataSource()
        {
            FinaliseLayoutItems();

            if (this.m_dataSource == null)
            {
                return;
            }

            this.m_layoutControl.ShowCustomizationForm();

            List<WidgetItem> planItems = null;
            try
            {
                planItems =
                    IXLAVO.Util.SerializeHelper.DeserializeItem<List<WidgetItem>>(
                        this.m_dataSource.PlanItemsXml);
            }
            catch (Exception ex)
            {
                // The plan stays open, but without a data source a save leaves its stored items as they are.
                Log.WriteException(LogLevel.Warning, ex, "Could not read the response plan items.");
                this.m_dataSource = null;
            }

            if (planItems == null)
            {
                return;
            }

            foreach (WidgetItem wi in planItems)
            {
                wi.LayoutItem = m_layoutControl.Root.AddItem();
                wi.EditMode = true;
                wi.ContextType = ContextType;
                wi.Initialize(this.m_layoutControl, this.m_dataSource, new WidgetContextCache());
                wi.LayoutItem.Control = wi.CreateControl();
                wi.ResetLayoutItemData();

                //Add handlers
                wi.GotFocus += WidgetItem_GotFocus;
                wi.PropertyRefresh += OnSubItemPropertyRefresh;
            }

            if (!String.IsNullOrEmpty(this.m_dataSource.PlanLayout))
            {
                using (var mem = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(this.m_dataSource.PlanLayout)))
                {
                    this.m_layoutControl.RestoreLayoutFromStream(mem);
                }
            }

        }

        private void OnSubItemPropertyRefresh(object sender, EventArgs e)
        {
            this.m_propertyGrid.Redraw();
        }

        private void WidgetItem_GotFocus(object sender, EventArgs e)
        {
            this.m_propertyGrid.SelectedObject = sender;
        }

        private void FinaliseLayoutItems()
        {
            var items = new DevExpress.XtraLayout.Helpers.FlatItemsList().GetItemsList(m_layoutControl.Root).OfType<LayoutControlItem>();
            foreach (var li in items.Where(i => i.Tag is WidgetItem))
            {
                var wi = ((WidgetItem)li.Tag);
                wi.GotFocus -= WidgetItem_GotFocus;
                wi.PropertyRefresh -= OnSubItemPropertyRefresh;
            }

            m_layoutControl.BeginUpdate();

            foreach (var itm in items)
            {
                if (itm is LayoutControlItem && itm.Control != null)
                {
                    itm.Control.Parent = null;
                    itm.Control.Dispose();
                }

            }

            m_layoutControl.Root.Clear();
            m_layoutControl.EndUpdate();

        }

        public void SaveWidgetState()
        {
            if (this.m_dataSource == null)
            {
                return;
            }

            // Save the items
            var planItems =
                new DevExpress.XtraLayout.Helpers.FlatItemsList().GetItemsList(m_layoutControl.Root)
                .OfType<LayoutControlItem>()
                .Where(lci => lci.Tag is WidgetItem)
                .Select(lci => (WidgetItem)lci.Tag)
                .ToList();

            this.m_dataSource.PlanItemsXml =
                IXLAVO.Util.SerializeHelper.SerializeItem<List<WidgetItem>>(planItems);

            // Save layout
            using (var mem = new System.IO.MemoryStream())
            {
                this.m_layoutControl.SaveLayoutToStream(mem);
                mem.Seek(0, System.IO.SeekOrigin.Begin);

                var rdr = new System.IO.StreamReader(mem);
                var xmlStr = rdr.ReadToEnd();

                try
                {
                    this.m_dataSource.PlanLayout = !String.IsNullOrWhiteSpace(xmlStr) ? System.Xml.Linq.XElement.Parse(xmlStr).ToString(System.Xml.Linq.SaveOptions.DisableFormatting) : xmlStr;
                }
                catch (Exception)
                {
                    this.m_dataSource.PlanLayout = xmlStr;
                }
            }

            //Set size
            this.m_dataSource.Width = m_layoutControl.Width;
            this.m_dataSource.Height = m_layoutControl.Height;
        }

        private void m_btnViewMode_Click(object sender, EventArgs e)
        {
            enableDesign = !enableDesign;
            this.m_btnViewMode.Text = enableDesign ? TS.Translate("Switch to Preview Mode") : TS.Translate("Switch to Design Mode");
            this.m_splitContainerControl1.PanelVisibility = enableDesign ? SplitPanelVisibility.Both : SplitPanelVisibility.Panel1;
        }

        private void m_layoutControl_ShowCustomization(object sender, EventArgs e)
        {
            var customizationForm = ((LayoutControl)sender).CustomizationForm;
            customizationForm.TopLevel = false;
            customizationForm.FormBorderStyle = FormBorderStyle.None;
            customizationForm.Dock = DockStyle.Fill;
            this.m_pnlCustomization.Controls.Add(customizationForm);
        }

        private void m_layoutControl_ItemSelectionChanged(object sender, EventArgs e)
        {
            var itm = sender as LayoutControlItem;
            if (itm == null || itm.Tag == null)
            {
                return;
            }

            this.m_propertyGrid.m_propertyGrid.PostEditor();
            this.m_propertyGrid.SelectedObject = itm.Tag;
        }

        private void m_propertyGrid_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            var selectedObj = this.m_propertyGrid.SelectedObject as WidgetItem;
            if (selectedObj == null)
            {
                return;
            }

            var repoItem = selectedObj.GetCustomRepositoryItem(e.RowProperties.FieldName);
            if (repoItem != null)
            {
                e.Handled = true;
                e.RepositoryItem = repoItem;
                return;
            }

            if (typeof(TaskAction).IsAssignableFrom(e.RowProperties.RowType))
            {
                var actionEdit = new RepositoryItemButtonEdit();
                actionEdit.ButtonPressed += ActionEdit_ButtonPressed;
                e.Handled = true;
                e.RepositoryItem = actionEdit;
            }
        }

        private void ActionEdit_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var edit = (ButtonEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Right)
            {
                edit.EditValue = null;
                return;
            }

            using (var frm = new EditActionForm())
            {
                frm.DataSource = edit.EditValue as TaskAction;
                frm.ContextType = ContextType;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    edit.EditValue = frm.DataSource;
                }
            }

            this.m_propertyGrid.CloseEditor();
        }

        private void m_layoutControl_PopupMenuShowing(object sender,
            DevExpress.XtraLayout.PopupMenuShowingEventArgs e)
        {
            if (!enableDesign) e.Allow = false;

            var subMenu = e.Menu;
            var menu = subMenu.Items.OfType<DevExpress.Utils.Menu.DXMenuItem>().Where(di => di.Caption.Equals("Hide Customization Form")).FirstOrDefault();
            var boxM = subMenu.Items.OfType<DevExpress.Utils.Menu.DXMenuItem>().Where(di => di.Caption.Equals("Customize Layout")).FirstOrDefault();
            subMenu.Items.Remove(menu);
            subMenu.Items.Remove(boxM);
        }

        private void m_btnDeleteSelectedItem_Click(object sender, EventArgs e)
        {
            this.m_layoutControl.BeginUpdate();

            try
            {
                var removableItems = m_layoutControl.Items.Cast<BaseLayoutItem>().Where(d => d.Selected).ToList();

                var controlsForDispose = new HashSet<BaseLayoutItem>();

                foreach (var itm in removableItems)
                {
                    // If this is a layout control item, you might have to dispose its embedded control
                    if (itm is LayoutControlItem)
                    {
                        controlsForDispose.Add(itm);
                    }
                    else if (itm is LayoutControlGroup || itm is TabbedControlGroup)
                    {
                        // Collect every item held by the group
                        foreach (var ci in new DevExpress.XtraLayout.Helpers.FlatItemsList().GetItemsList(itm))
                        {
                            controlsForDispose.Add(ci);
                        }
                    }

                }

                // Iterate what we collected and dispose controls, only if they belong to layout
                foreach (var itm in controlsForDispose)
                {
                    if (itm is LayoutControlItem && ((LayoutControlItem)itm).Control != null)
                    {
                        ((LayoutControlItem)itm).Control.Dispose();
                    }
                }

                // We dont need to remove the Root parent here
                controlsForDispose.Remove(m_layoutControl.Root);

                // Dispose all resources
                foreach (var itm in controlsForDispose)
                {
                    itm.Dispose();
                }
            }
            finally
            {
                m_layoutControl.EndUpdate();
            }
        }

        private void m_listBoxControl1_MouseDown(object sender, MouseEventArgs e)
        {
            int index = this.m_listBoxControl1.IndexFromPoint(e.Location);
            if(index == -1)
            {
                m_ItemToAdd = null;
            } else
            {
                m_ItemToAdd = this.m_listBoxControl1.GetItem(index) as ToolboxItem;
            }
            
        }

        private void m_listBoxControl1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && m_ItemToAdd != null)
            {
                WidgetItem item = Activator.CreateInstance(m_ItemToAdd.WidgetType) as WidgetItem;
                LayoutControlItem dragItem = new LayoutControlItem();
                item.LayoutItem = dragItem;
                item.EditMode = true;
                item.ContextType = ContextType;
                item.Initialize(this.m_layoutControl, this.m_dataSource, new WidgetContextCache());
                dragItem.Control = item.CreateControl();
                item.ResetLayoutItemData();

                //Add handlers
                item.GotFocus += WidgetItem_GotFocus;
                item.PropertyRefresh += OnSubItemPropertyRefresh;

                m_DraggedItem = dragItem;

                m_listBoxControl1.DoDragDrop(dragItem, DragDropEffects.Copy);
            }
            this.m_ItemToAdd = null;
        }

        private void m_layoutControl1_DragDrop(object sender, DragEventArgs e)
        {

            if (m_dragController != null && m_DraggedItem != null)
            {
                if (m_DraggedItem.Owner == null || m_DraggedItem.Parent == null)
                {
                    m_dragController.DragWildItem();
                }
                else
                {
                    m_dragController.Drag();
                }
            }
            HideDragFrame();
            this.Parent.Cursor = Cursors.Default;
            m_DraggedItem = null;
        }

        private void m_layoutControl1_DragLeave(object sender, EventArgs e)
        {
            HideDragFrame();
        }

        protected DevExpress.XtraLayout.Dragging.DragFrameWindow DragFrame
        {
            get
            {
                if (m_dragFrameWindow == null)
                {
                    m_dragFrameWindow = new DevExpress.XtraLayout.Dragging.DragFrameWindow(((ILayoutControl)m_layoutControl));
                }
                return m_dragFrameWindow;
            }
        }

        private void m_layoutControl_DragEnter(object sender, DragEventArgs e)
        {
            m_dragController = null;
            ShowDragFrame();
        }

        private void m_layoutControl_DragOver(object sender, DragEventArgs e)
        {
            UpdateDragController(new Point(e.X, e.Y));
            e.Effect = DragDropEffects.Copy;
        }

        protected void ShowDragFrame()
        {
            if (m_DraggedItem == null)
            {
                return;
            }
            this.DragFrame.Visible = true;
        }

        protected void HideDragFrame()
        {
            this.DragFrame.Reset();
            this.DragFrame.Visible = false;
        }

        protected void UpdateDragController(Point ltp)
        {
            if (m_DraggedItem == null)
            {
                return;
            }
            ltp = this.m_layoutControl.PointToClient(ltp);
            m_dragController = new LayoutItemDragController(m_DraggedItem, this.m_layoutControl.Root, new Point(ltp.X, ltp.Y));
            this.DragFrame.DragController = m_dragController;
        }

        private void InitializeLayout()
                {
            this.m_layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.m_layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_pnlConfigure = new DevExpress.XtraEditors.PanelControl();
            this.m_splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.m_pnlCommandButtons = new DevExpress.XtraEditors.PanelControl();
            this.m_btnViewMode = new DevExpress.XtraEditors.SimpleButton();
            this.m_xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.m_pnlAddBtn = new DevExpress.XtraTab.XtraTabPage();
            this.m_listBoxControl1 = new DevExpress.XtraEditors.ListBoxControl();
            this.m_pnlSubButtons = new DevExpress.XtraEditors.PanelControl();
            this.m_btnDeleteSelectedItem = new DevExpress.XtraEditors.SimpleButton();
            this.m_pnlEditBtn = new DevExpress.XtraTab.XtraTabPage();
            this.m_pnlCustomization = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlConfigure)).BeginInit();
            this.m_pnlConfigure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerControl1)).BeginInit();
            this.m_splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCommandButtons)).BeginInit();
            this.m_pnlCommandButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_xtraTabControl1)).BeginInit();
            this.m_xtraTabControl1.SuspendLayout();
            this.m_pnlAddBtn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_listBoxControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlSubButtons)).BeginInit();
            this.m_pnlSubButtons.SuspendLayout();
            this.m_pnlEditBtn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCustomization)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layoutControl
            // 
            this.m_layoutControl.AllowDrop = true;
            this.m_layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layoutControl.Location = new System.Drawing.Point(0, 0);
            this.m_layoutControl.Name = "m_layoutControl";
            this.m_layoutControl.Root = this.m_layoutControlGroup1;
            this.m_layoutControl.Size = new System.Drawing.Size(810, 606);
            this.m_layoutControl.TabIndex = 0;
            this.m_layoutControl.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            this.m_layoutControl.ItemSelectionChanged += new System.EventHandler(this.m_layoutControl_ItemSelectionChanged);
            this.m_layoutControl.ShowCustomization += new System.EventHandler(this.m_layoutControl_ShowCustomization);
            this.m_layoutControl.PopupMenuShowing += new DevExpress.XtraLayout.PopupMenuShowingEventHandler(this.m_layoutControl_PopupMenuShowing);
            this.m_layoutControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_layoutControl1_DragDrop);
            this.m_layoutControl.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_layoutControl_DragEnter);
            this.m_layoutControl.DragOver += new System.Windows.Forms.DragEventHandler(this.m_layoutControl_DragOver);
            this.m_layoutControl.DragLeave += new System.EventHandler(this.m_layoutControl1_DragLeave);
            // 
            // m_layoutControlGroup1
            // 
            this.m_layoutControlGroup1.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup1");
            this.m_layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.m_layoutControlGroup1.GroupBordersVisible = false;
            this.m_layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.m_layoutControlGroup1.Name = "layoutControlGroup1";
            this.m_layoutControlGroup1.Size = new System.Drawing.Size(810, 606);
            this.m_layoutControlGroup1.TextVisible = false;
            // 
            // m_pnlConfigure
            // 
            this.m_pnlConfigure.Controls.Add(this.m_splitContainerControl1);
            this.m_pnlConfigure.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_pnlConfigure.Location = new System.Drawing.Point(810, 0);
            this.m_pnlConfigure.Name = "pnlConfigure";
            this.m_pnlConfigure.Size = new System.Drawing.Size(327, 606);
            this.m_pnlConfigure.TabIndex = 1;
            // 
            // m_splitContainerControl1
            // 
            this.m_splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainerControl1.Horizontal = false;
            this.m_splitContainerControl1.Location = new System.Drawing.Point(2, 2);
            this.m_splitContainerControl1.Name = "splitContainerControl1";
            // 
            // m_splitContainerControl1.Panel1
            // 
            this.m_splitContainerControl1.Panel1.Controls.Add(this.m_propertyGrid);
            this.m_splitContainerControl1.Panel1.Controls.Add(this.m_pnlCommandButtons);
            this.m_splitContainerControl1.Panel1.Text = IXLAVO.Util.TS.Translate("Panel1");
            // 
            // m_splitContainerControl1.Panel2
            // 
            this.m_splitContainerControl1.Panel2.Controls.Add(this.m_xtraTabControl1);
            this.m_splitContainerControl1.Panel2.Text = IXLAVO.Util.TS.Translate("Panel2");
            this.m_splitContainerControl1.Size = new System.Drawing.Size(323, 602);
            this.m_splitContainerControl1.SplitterPosition = 282;
            this.m_splitContainerControl1.TabIndex = 1;
            this.m_splitContainerControl1.Text = IXLAVO.Util.TS.Translate("splitContainerControl1");
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.PropertyGridOnly;
            this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 33);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "ctlSearchablePropertyGrid1";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(323, 249);
            this.m_propertyGrid.TabIndex = 0;
            this.m_propertyGrid.CustomRepositoryEditor += new System.EventHandler<IXLAVO.UI.CustomRepositoryEditorEventArgs>(this.m_propertyGrid_CustomRepositoryEditor);
            // 
            // m_pnlCommandButtons
            // 
            this.m_pnlCommandButtons.Controls.Add(this.m_btnViewMode);
            this.m_pnlCommandButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlCommandButtons.Location = new System.Drawing.Point(0, 0);
            this.m_pnlCommandButtons.Name = "panelControl1";
            this.m_pnlCommandButtons.Size = new System.Drawing.Size(323, 33);
            this.m_pnlCommandButtons.TabIndex = 4;
            // 
            // m_btnViewMode
            // 
            this.m_btnViewMode.Location = new System.Drawing.Point(84, 5);
            this.m_btnViewMode.Name = "btnViewMode";
            this.m_btnViewMode.Size = new System.Drawing.Size(166, 23);
            this.m_btnViewMode.TabIndex = 3;
            this.m_btnViewMode.Text = IXLAVO.Util.TS.Translate("Switch to Preview Mode");
            this.m_btnViewMode.Click += new System.EventHandler(this.m_btnViewMode_Click);
            // 
            // m_xtraTabControl1
            // 
            this.m_xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.m_xtraTabControl1.Name = "xtraTabControl1";
            this.m_xtraTabControl1.SelectedTabPage = this.m_pnlAddBtn;
            this.m_xtraTabControl1.Size = new System.Drawing.Size(323, 315);
            this.m_xtraTabControl1.TabIndex = 1;
            this.m_xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_pnlAddBtn,
            this.m_pnlEditBtn});
            // 
            // m_pnlAddBtn
            // 
            this.m_pnlAddBtn.Controls.Add(this.m_listBoxControl1);
            this.m_pnlAddBtn.Controls.Add(this.m_pnlSubButtons);
            this.m_pnlAddBtn.Name = "xtraTabPage1";
            this.m_pnlAddBtn.Size = new System.Drawing.Size(317, 287);
            this.m_pnlAddBtn.Text = IXLAVO.Util.TS.Translate("Response Items");
            // 
            // m_listBoxControl1
            // 
            this.m_listBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listBoxControl1.Location = new System.Drawing.Point(0, 32);
            this.m_listBoxControl1.Name = "listBoxControl1";
            this.m_listBoxControl1.Size = new System.Drawing.Size(317, 255);
            this.m_listBoxControl1.TabIndex = 11;
            this.m_listBoxControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_listBoxControl1_MouseDown);
            this.m_listBoxControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_listBoxControl1_MouseMove);
            // 
            // m_pnlSubButtons
            // 
            this.m_pnlSubButtons.Controls.Add(this.m_btnDeleteSelectedItem);
            this.m_pnlSubButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlSubButtons.Location = new System.Drawing.Point(0, 0);
            this.m_pnlSubButtons.Name = "panelControl2";
            this.m_pnlSubButtons.Size = new System.Drawing.Size(317, 32);
            this.m_pnlSubButtons.TabIndex = 10;
            // 
            // m_btnDeleteSelectedItem
            // 
            this.m_btnDeleteSelectedItem.Location = new System.Drawing.Point(16, 3);
            this.m_btnDeleteSelectedItem.Name = "btnDeleteSelectedItem";
            this.m_btnDeleteSelectedItem.Size = new System.Drawing.Size(285, 23);
            this.m_btnDeleteSelectedItem.TabIndex = 8;
            this.m_btnDeleteSelectedItem.Text = IXLAVO.Util.TS.Translate("Delete Selected Item");
            this.m_btnDeleteSelectedItem.Click += new System.EventHandler(this.m_btnDeleteSelectedItem_Click);
            // 
            // m_pnlEditBtn
            // 
            this.m_pnlEditBtn.Controls.Add(this.m_pnlCustomization);
            this.m_pnlEditBtn.Name = "xtraTabPage2";
            this.m_pnlEditBtn.Size = new System.Drawing.Size(317, 287);
            this.m_pnlEditBtn.Text = IXLAVO.Util.TS.Translate("Layout Items");
            // 
            // m_pnlCustomization
            // 
            this.m_pnlCustomization.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlCustomization.Location = new System.Drawing.Point(0, 0);
            this.m_pnlCustomization.Name = "pnlCustomization";
            this.m_pnlCustomization.Size = new System.Drawing.Size(317, 287);
            this.m_pnlCustomization.TabIndex = 0;
            // 
            // WidgetDesignControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layoutControl);
            this.Controls.Add(this.m_pnlConfigure);
            this.Name = "ctlEditWidget";
            this.Size = new System.Drawing.Size(1137, 606);
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlConfigure)).EndInit();
            this.m_pnlConfigure.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerControl1)).EndInit();
            this.m_splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCommandButtons)).EndInit();
            this.m_pnlCommandButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_xtraTabControl1)).EndInit();
            this.m_xtraTabControl1.ResumeLayout(false);
            this.m_pnlAddBtn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_listBoxControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlSubButtons)).EndInit();
            this.m_pnlSubButtons.ResumeLayout(false);
            this.m_pnlEditBtn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlCustomization)).EndInit();
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        public class ToolboxItem
        {
            public ToolboxItem(string itemName, Type widgetType)
            {
                if (!typeof(WidgetItem).IsAssignableFrom(widgetType))
                {
                    throw new Exception(string.Format("Widget item type {0} does not derive from WidgetItem", widgetType.Name));
                }
                ItemName = itemName;
                WidgetType = widgetType;
            }

            public string ItemName { get; private set; }

            public Type WidgetType { get; private set; }

            public override string ToString()
            {
                return ItemName;
            }
        }
    }
}
