/*
 * Edits a lift group object in a DevExpress layout. Editors bind to its properties through one
 * BindingSource, a floor-mapping editor binds to EmsFloorMappings, and a searchable property grid
 * shows the same object. Setting DataSource pushes the object into the binding source and the
 * grid, applies any highlighter, and locks the address and controller editors unless
 * ORMUtilities.IsNew reports the object as new. The layout methods save, restore and toggle
 * customization of the arrangement, and CustomizationShown passes the layout's customization form
 * on to listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;


namespace App.Schematics
{
	/// <summary>
	/// Display the details for a item
	/// </summary>
	public class EditLiftGroupControl : XtraUserControl, IDataBoundEditor, ILayoutEditor
	{
		/// <summary>
		/// Only the DataSource setter assigns this field, so the binding source and the property
		/// grid stay in step with it.
		/// </summary>
		private object m_dataSource;
		private LayoutBinder m_layoutBinder;
		/// <summary>
		/// May be null, in which case ApplyDataSource skips highlighting entirely.
		/// </summary>
		private IControlHighlighter m_highLighting;

        /// <summary>
        /// Configure this control
        /// </summary>
        public EditLiftGroupControl()
		{
			InitializeComponent();
            // This must run after InitializeComponent, because the layout, grid and binding source
            // it receives are null until then.
            m_layoutBinder = new LayoutBinder(m_layout, m_propertyGrid, m_bindingSource);

            this.m_layout.ShowCustomization += new EventHandler(this.OnShowCustomization);
		}

        void OnShowCustomization(object sender, EventArgs e)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (CustomizationShown != null)
            {
                // The sender is cast to LayoutControl because this handler is subscribed only to
                // m_layout.
                CustomizationShown(((DevExpress.XtraLayout.LayoutControl)sender).CustomizationForm, new EventArgs());
            }
        }

        public IControlHighlighter HighLighting
        {
            get { return m_highLighting; }
            set { m_highLighting = value; }
        }

        /// <summary>
        /// Listeners receive the layout's customization form as the sender, not this control.
        /// </summary>
        public event EventHandler CustomizationShown;

        /// <summary>
        /// Manually Reset BindingSource, refreshes the grids
        /// </summary>
        public void ResetBindings()
        {
            // Passing false refreshes the bound values without re-reading the property list.
            m_bindingSource.ResetBindings(false);
        }

        /// <summary>
        /// The object that is being edited
        /// </summary>
        public object DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                m_dataSource = value;
                // Assigning the same object again still re-runs ApplyDataSource.
                ApplyDataSource();
            }
        }

        protected override void OnLoad(EventArgs e)
        {            
            // The designer arrangement is captured before base.OnLoad raises Load, so a LoadLayout
            // call in a Load handler doesn't replace what RestoreDefaultLayout2 returns to.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        public DevExpress.XtraLayout.LayoutControl LayoutControl
        {
            get { return this.m_layout; }
        }

        public void RestoreDefaultLayout2()
        {
            this.m_layout.RestoreDefaultLayout();
        }

        /// <summary>
        /// Save the plugin layout to a string.
        /// </summary>
        /// <returns>String representation of this plugins layout.</returns>
        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }
        /// <summary>
        /// Restore the plugin layout from a string.
        /// </summary>
        /// <param name="layout">String representation of the plugins layout.</param>
        public void LoadLayout(string layout)
        {
            this.m_layout.RestoreLayoutFromString(layout);
            this.m_propertyGrid.RefreshRows();
        }

        public void SetCustomizationAllowed(bool allow)
        {
            this.m_layout.AllowCustomization = allow;
		}

        public void ToggleCustomizationForm()
        {
            // EnableCustomizationMode is true while the customization form is open, so each call
            // flips between showing and hiding it.
            if (!((DevExpress.XtraLayout.ILayoutControl)m_layout).EnableCustomizationMode)
            {
                m_layout.ShowCustomizationForm();
            }
            else
            {
                m_layout.HideCustomizationForm();
            }
        }

		/// <summary>
		/// Update the current item being displayed
		/// </summary>
		protected virtual void ApplyDataSource()
		{
			if (this.HighLighting != null)
			{
                // Only the layout's direct child controls, the editors added in
                // InitializeComponent, are highlighted; the grid gets the same highlighter for its
                // rows.
                HighLighting.ApplyToControls((from Control control in this.m_layout.Controls select control).Cast<Control>());
                m_propertyGrid.HighLighting = HighLighting;
			}

			//refresh the bindings
			m_bindingSource.DataSource = m_dataSource;

            // The grid and the bound editors both point at m_dataSource, so an edit in either
            // changes the same instance.
            m_propertyGrid.SelectedObject = m_dataSource;

            //make the ID field read only when editing allready existing entities
            this.m_editAddress.Properties.ReadOnly = !ORMUtilities.IsNew(m_dataSource);

            //make the controller read only when editing allready existing entities
            this.m_editController.Properties.ReadOnly = !ORMUtilities.IsNew(m_dataSource);
        }

		 protected override void Dispose(bool disposing)
		{
			// The container owns the binding source, which was created with it, so disposing the
			// container disposes the binding source.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

     
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource m_bindingSource;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutController;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editName;
        /// <summary>
        /// Labelled "ID" in the layout; it is read-only for objects that aren't new.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit m_editAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutProperties;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editController;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private LiftGroupMapEditor ctlEditLiftGroupMap1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        /// <summary>
        /// Binds each editor to a LiftGroup property and places them in two groups beside
        /// splitterItem1: details on the left, and on the right the floor mappings above the
        /// property grid. The site, actor and date editors start read-only; the controller starts
        /// editable until ApplyDataSource decides.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.ctlEditLiftGroupMap1 = new LiftGroupMapEditor();
            this.m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_editAddress = new DevExpress.XtraEditors.TextEdit();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editController = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutController = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.ctlEditLiftGroupMap1);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_editAddress);
            this.m_layout.Controls.Add(this.m_propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editController);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 331, 499, 479);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(810, 542);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = global::IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // ctlEditLiftGroupMap1
            // 
            this.ctlEditLiftGroupMap1.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.m_bindingSource, "EmsFloorMappings", true));
            this.ctlEditLiftGroupMap1.Location = new System.Drawing.Point(319, 31);
            this.ctlEditLiftGroupMap1.Name = "ctlEditLiftGroupMap1";
            this.ctlEditLiftGroupMap1.Size = new System.Drawing.Size(476, 238);
            this.ctlEditLiftGroupMap1.TabIndex = 17;
            // 
            // m_bindingSource
            // 
            this.m_bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.LiftGroup);
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 163);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(289, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 14;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(161, 203);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Clear)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(143, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 203);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Clear)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(142, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(15, 113);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(289, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            // 
            // m_editAddress
            // 
            this.m_editAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Address", true));
            this.m_editAddress.Location = new System.Drawing.Point(233, 71);
            this.m_editAddress.Name = "m_editAddress";
            this.m_editAddress.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editAddress.Properties.Appearance.Options.UseFont = true;
            this.m_editAddress.Size = new System.Drawing.Size(71, 22);
            this.m_editAddress.StyleController = this.m_layout;
            this.m_editAddress.TabIndex = 10;
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(319, 294);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[] {};
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(476, 233);
            this.m_propertyGrid.TabIndex = 9;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(15, 243);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(289, 284);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // m_editController
            // 
            this.m_editController.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Controller", true));
            this.m_editController.Location = new System.Drawing.Point(15, 71);
            this.m_editController.Name = "m_editController";
            this.m_editController.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editController.Properties.Appearance.Options.UseFont = true;
            this.m_editController.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editController.Properties.ReadOnly = false;
            this.m_editController.Size = new System.Drawing.Size(214, 22);
            this.m_editController.StyleController = this.m_layout;
            this.m_editController.TabIndex = 6;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(15, 31);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = true;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(289, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // Root
            // 
            this.Root.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutControlGroup1,
            this.layoutControlGroup2});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(810, 542);
            this.Root.Text = global::IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(299, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 522);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutController,
            this.layoutAddress,
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.ItemForSite});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(299, 522);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutController
            // 
            this.layoutController.Control = this.m_editController;
            this.layoutController.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Controller");
            this.layoutController.Location = new System.Drawing.Point(0, 40);
            this.layoutController.Name = "layoutController";
            this.layoutController.Size = new System.Drawing.Size(218, 42);
            this.layoutController.Text = global::IXLAVO.Util.TS.Translate("Controller");
            this.layoutController.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutController.TextSize = new System.Drawing.Size(94, 13);
            // 
            // layoutAddress
            // 
            this.layoutAddress.Control = this.m_editAddress;
            this.layoutAddress.CustomizationFormText = global::IXLAVO.Util.TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(218, 40);
            this.layoutAddress.MaxSize = new System.Drawing.Size(75, 42);
            this.layoutAddress.MinSize = new System.Drawing.Size(75, 42);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(75, 42);
            this.layoutAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutAddress.Text = global::IXLAVO.Util.TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutAddress.TextSize = new System.Drawing.Size(94, 13);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 82);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(293, 50);
            this.layoutName.Text = global::IXLAVO.Util.TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(94, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 212);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(293, 304);
            this.layoutNotes.Text = global::IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(94, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 172);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(146, 40);
            this.layoutDateCreated.Text = global::IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(94, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(146, 172);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(147, 40);
            this.layoutDateModified.Text = global::IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(94, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 132);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(293, 40);
            this.layoutActor.Text = global::IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(94, 13);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(293, 40);
            this.ItemForSite.Text = global::IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(94, 13);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = global::IXLAVO.Util.TS.Translate("layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProperties,
            this.layoutControlItem1,
            this.splitterItem2});
            this.layoutControlGroup2.Location = new System.Drawing.Point(304, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(486, 522);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.m_propertyGrid;
            this.layoutProperties.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(0, 263);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(480, 253);
            this.layoutProperties.Text = global::IXLAVO.Util.TS.Translate("Properties");
            this.layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutProperties.TextSize = new System.Drawing.Size(94, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ctlEditLiftGroupMap1;
            this.layoutControlItem1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Ems Floor Mappings");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(480, 258);
            this.layoutControlItem1.Text = global::IXLAVO.Util.TS.Translate("Ems Floor Mappings");
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(94, 13);
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomizationFormText = global::IXLAVO.Util.TS.Translate("splitterItem2");
            this.splitterItem2.Location = new System.Drawing.Point(0, 258);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(480, 5);
            // 
            // EditLiftGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditLiftGroup";
            this.Size = new System.Drawing.Size(810, 542);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
