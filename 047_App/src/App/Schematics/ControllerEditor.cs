/*
 * Edits one controller entity in a split layout: editors on the left are bound through a shared
 * BindingSource, and a searchable property grid on the right shows the same object. Setting
 * DataSource stores the object and calls ApplyDataSource. That call applies highlighting, rebinds
 * the source and the grid, and locks the address and controller editors unless the entity is new.
 * The layout's arrangement can be reset to its default on load, saved to a string and restored
 * from one, and customized by the user. Customization events from the layout are re-raised through
 * CustomizationShown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.XtraPrinting;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client.UI.Editing;
using DevExpress.XtraNavBar;
using System.Windows.Forms;
using Utils = IXLAVO.Util;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.RepositoryItems;

namespace App.Schematics
{
    /// <summary>
    /// Control for editing the properties of a ControllerEntity object.
    /// </summary>
    public class ControllerEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor
    {
        private System.ComponentModel.IContainer components;
        private BindingSource m_controllerBindingSource;
        /// <summary>
        /// The object last assigned through DataSource; ApplyDataSource hands it to both the
        /// binding source and the property grid.
        /// </summary>
        private Object m_controllerEntity;
        private LayoutBinder m_layoutBinder;
        /// <summary>
        /// Optional; when null, ApplyDataSource skips highlighting and the grid keeps whatever
        /// highlighter it already had.
        /// </summary>
        private IControlHighlighter m_highLighting;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
		private DevExpress.XtraEditors.TextEdit m_editName;
		private DevExpress.XtraEditors.TextEdit m_editAddress;
        protected SearchablePropertyGrid propertyGrid;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutController;
        private LayoutControlItem layoutAddress;
        private SplitterItem splitterItem1;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private LayoutControlItem layoutDateCreated;
        private LayoutControlItem layoutDateModified;
        private IRHyperlinkEdit m_editActor;
        private LayoutControlItem layoutActor;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem layoutProperties;
        private IRHyperlinkEdit m_editController;
        private LayoutControlItem layoutName;
        private LayoutControlItem layoutNotes;
        private IRHyperlinkEdit SiteIRHyperlinkEdit;
        private LayoutControlItem ItemForSite;

        public ControllerEditor()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the layout, grid and binding source passed
            // here are only created there.
            m_layoutBinder = new LayoutBinder(m_layout, propertyGrid, m_controllerBindingSource);
            m_layout.ShowCustomization += new EventHandler(m_layout_ShowCustomization);
        }

        public event EventHandler CustomizationShown;

        private void m_layout_ShowCustomization(object sender, EventArgs e)
        {
            // Subscribers receive the layout's customization form as the sender, not this editor
            // or the layout control.
            if (CustomizationShown != null)
                CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        public IControlHighlighter HighLighting
        {
            get { return m_highLighting; }
            set { m_highLighting = value; }
        }

        /// <summary>
        /// Passing false re-reads the entity's values into the bound editors without refreshing
        /// property metadata.
        /// </summary>
        public void RefreshBindings()
        {
            m_controllerBindingSource.ResetBindings(false);
        }

        public object DataSource
        {
            get { return m_controllerEntity; }
            set
            {
                m_controllerEntity = value;
                ApplyDataSource();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad raises Load, so Load handlers already see the default
            // arrangement.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        public LayoutControl LayoutControl
        {
            get { return m_layout; }
        }

        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        /// <summary>
        /// Expects a string produced by SaveLayout.
        /// </summary>
        public void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
            propertyGrid.RefreshRows();
        }

        public void SetCustomizationAllowed(bool allowed)
        {
            m_layout.AllowCustomization = allowed;
        }

        public void ToggleCustomizationForm()
        {
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
                m_layout.ShowCustomizationForm();
            else
                m_layout.HideCustomizationForm();
        }

        /// <summary>
        /// Order matters: highlighting is applied before the entity is bound, and the read-only
        /// flags are set last from the entity just assigned.
        /// </summary>
        protected virtual void ApplyDataSource()
        {
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
                propertyGrid.HighLighting = HighLighting;
            }
            m_controllerBindingSource.DataSource = m_controllerEntity;
            propertyGrid.SelectedObject = m_controllerEntity;
            // Re-evaluated on each assignment: with a new entity both Address and Controller are
            // editable, and after an already-stored one is assigned both become read-only.
            // Assigning a new entity later unlocks them again.
            m_editAddress.Properties.ReadOnly = !IXLAVO.ORM.ORMUtilities.IsNew(m_controllerEntity);
            m_editController.Properties.ReadOnly = !IXLAVO.ORM.ORMUtilities.IsNew(m_controllerEntity);
        }

        protected override void Dispose(bool disposing)
        {
            // The binding source was created inside this container, so disposing the container
            // also releases it.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The binding source starts with the ControllerEntity type rather than an instance, so
        /// bindings to Name, Address, Notes and the other properties resolve before any entity is
        /// assigned. The Site, last-changed-by and date editors are set read-only here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_controllerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_editAddress = new DevExpress.XtraEditors.TextEdit();
            this.propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editController = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutController = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_controllerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_controllerBindingSource
            // 
            this.m_controllerBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.ControllerEntity);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_editAddress);
            this.m_layout.Controls.Add(this.propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editController);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 331, 499, 479);
            this.m_layout.OptionsView.UseParentAutoScaleFactor = true;
            this.m_layout.Root = this.layoutControlGroup1;
            this.m_layout.Size = new System.Drawing.Size(1350, 959);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_controllerBindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(25, 278);
            this.m_editActor.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(482, 30);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 14;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_controllerBindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(268, 344);
            this.m_editDateModified.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(239, 32);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_controllerBindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(25, 344);
            this.m_editDateCreated.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(237, 32);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_controllerBindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(25, 196);
            this.m_editName.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(482, 46);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            // 
            // m_editAddress
            // 
            this.m_editAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_controllerBindingSource, "Address", true));
            this.m_editAddress.Location = new System.Drawing.Point(388, 122);
            this.m_editAddress.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_editAddress.Name = "m_editAddress";
            this.m_editAddress.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editAddress.Properties.Appearance.Options.UseFont = true;
            this.m_editAddress.Size = new System.Drawing.Size(119, 34);
            this.m_editAddress.StyleController = this.m_layout;
            this.m_editAddress.TabIndex = 10;
            // 
            // propertyGrid
            // 
            this.propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.PageBased;
            this.propertyGrid.EnableContextMenu = false;
            this.propertyGrid.HighLighting = null;
            this.propertyGrid.Location = new System.Drawing.Point(534, 56);
            this.propertyGrid.Margin = new System.Windows.Forms.Padding(8, 9, 8, 9);
            this.propertyGrid.MultiSelectEditMode = false;
            this.propertyGrid.Name = "m_propertyGrid";
            this.propertyGrid.SelectedObject = null;
            this.propertyGrid.SelectedObjects = new object[0];
            this.propertyGrid.ShowRootCategories = true;
            this.propertyGrid.Size = new System.Drawing.Size(791, 875);
            this.propertyGrid.TabIndex = 9;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_controllerBindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(25, 412);
            this.m_editNotes.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(482, 519);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // m_editController
            // 
            this.m_editController.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_controllerBindingSource, "Controller", true));
            this.m_editController.Location = new System.Drawing.Point(25, 122);
            this.m_editController.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_editController.Name = "m_editController";
            this.m_editController.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editController.Properties.Appearance.Options.UseFont = true;
            this.m_editController.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editController.Properties.ReadOnly = false;
            this.m_editController.Size = new System.Drawing.Size(357, 34);
            this.m_editController.StyleController = this.m_layout;
            this.m_editController.TabIndex = 6;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_controllerBindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(25, 56);
            this.SiteIRHyperlinkEdit.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = true;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(482, 30);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutControlGroup2,
            this.layoutControlGroup3});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1350, 959);
            this.layoutControlGroup1.Text = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.layoutControlGroup1.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(498, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(11, 923);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup1");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutController,
            this.layoutAddress,
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.ItemForSite});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup1";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(498, 923);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutController
            // 
            this.layoutController.Control = this.m_editController;
            this.layoutController.CustomizationFormText = IXLAVO.Util.TS.Translate("Controller");
            this.layoutController.Location = new System.Drawing.Point(0, 66);
            this.layoutController.Name = "layoutController";
            this.layoutController.Size = new System.Drawing.Size(363, 74);
            this.layoutController.Text = IXLAVO.Util.TS.Translate("Controller");
            this.layoutController.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutController.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutAddress
            // 
            this.layoutAddress.Control = this.m_editAddress;
            this.layoutAddress.CustomizationFormText = IXLAVO.Util.TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(363, 66);
            this.layoutAddress.MaxSize = new System.Drawing.Size(125, 74);
            this.layoutAddress.MinSize = new System.Drawing.Size(125, 74);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(125, 74);
            this.layoutAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutAddress.Text = IXLAVO.Util.TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutAddress.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 140);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(488, 82);
            this.layoutName.Text = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 356);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(488, 555);
            this.layoutNotes.Text = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 288);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(243, 68);
            this.layoutDateCreated.Text = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(243, 288);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(245, 68);
            this.layoutDateModified.Text = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 222);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(488, 66);
            this.layoutActor.Text = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(140, 23);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(488, 66);
            this.ItemForSite.Text = IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup2");
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProperties});
            this.layoutControlGroup3.Location = new System.Drawing.Point(509, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup2";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(807, 923);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.propertyGrid;
            this.layoutProperties.CustomizationFormText = IXLAVO.Util.TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(797, 911);
            this.layoutProperties.Text = IXLAVO.Util.TS.Translate("Properties");
            this.layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutProperties.TextSize = new System.Drawing.Size(140, 23);
            // 
            // EditControllerEntity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "EditControllerEntity";
            this.Size = new System.Drawing.Size(1350, 959);
            ((System.ComponentModel.ISupportInitialize)(this.m_controllerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
