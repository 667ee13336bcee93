/*
 * Edits one entity through a shared BindingSource. The left group holds field editors for site, ID
 * (bound to Address), name, last changed by, the created and modified dates, and notes. The right
 * group holds a QPair editor above a property grid. Setting DataSource feeds the object to the
 * binding source and the property grid, makes the ID read-only unless the entity is new, and sets
 * the QPair editor's element type and caption from a "QPairs" property. The layout members pass
 * through to the layout control, and opening its customization is re-raised as CustomizationShown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraRichEdit.Services;
using IXLAVO.ORM;
using IXLAVO.UI;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// User control to edit the common properties of an entity that exist on all entities in the DBMS.
    /// It has the same basic layout and is split into two sections, the fields and the property grid.  Box on
    /// the right contained the property grid, and the box on the left contains the fields.  The CreationDate and ModifiedDate
    /// should always be disabled/read only, because they cannot be modified.
    /// </summary>
    public class EditGlobalEntityWithQPairs : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor
    {
        /// <summary>
        /// Created once in the constructor from the layout, property grid and binding source.
        /// </summary>
        private LayoutBinder m_layoutBinder;
        private object m_dataSource;
        /// <summary>
        /// Initializes the user control.
        /// </summary>
        public EditGlobalEntityWithQPairs()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Must follow InitializeComponent, because the three controls passed here are still
            // null before it runs.
            m_layoutBinder = new LayoutBinder(m_layout, m_propertyGrid, m_bindingSource);

            // The original sender and args are dropped, so subscribers receive the customization
            // form as the sender instead.
            m_layout.ShowCustomization += (o, s) => this.OnLayoutCustomize(m_layout.CustomizationForm, EventArgs.Empty);
        }

        public event EventHandler CustomizationShown;
        private void OnLayoutCustomize(object sender, EventArgs e)
        {
            // With no subscribers the delegate is null, so nothing is raised.
            if (CustomizationShown != null)
            {
                CustomizationShown(m_layout.CustomizationForm, new EventArgs());
            }
        }

        public IControlHighlighter HighLighting { get; set; }
        //@doxybrief Command will notify that the underlying object has had its properties change so we can update the control.
        public void ResetDataBindings()
        {
            // Passing false re-reads the values only, since the bound object's property list is
            // unchanged.
            m_bindingSource.ResetBindings(false);
        }
        /// <summary>
        /// The entity that will be used to populate the controls.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                // Runs on every assignment, including a repeat of the same object, so the editors
                // and grid are always re-pointed.
                ApplyDataSource();
            }
        }

        /// <summary>
        /// Layout the controls and fill the data.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Records the designed arrangement as the default before base.OnLoad raises Load, so
            // RestoreDefaultLayout2 can return to it.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        /// <summary>
        /// Gets the actual layout control to directly manipulate.
        /// </summary>
        public DevExpress.XtraLayout.LayoutControl LayoutControl
        {
            get { return m_layout; }
        }

        /// <summary>
        /// Restores layout back to default.
        /// </summary>
        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        /// <summary>
        /// Saves the current layout to a string.
        /// </summary>
        /// <returns></returns>
        public string SaveLayout()
        {
            // The returned string is the input LoadLayout expects.
            return m_layout.SaveLayoutToString();
        }

        /// <summary>
        /// Reloads layout from a saved string.
        /// </summary>
        /// <param name="layout"></param>
        public void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
            // Refreshes the grid's rows after the layout is restored from the string.
            m_propertyGrid.RefreshRows();
        }

        /// <summary>
        /// Toggles customization on/off.
        /// </summary>
        /// <param name="allowCustomization"></param>
        public void SetCustomizationAllowed(bool allowCustomization)
        {
            // Only permits customization; ToggleCustomizationForm opens or closes the form.
            m_layout.AllowCustomization = allowCustomization;
        }

        public void ToggleCustomizationForm()
        {
            // Reads the mode through the interface cast; it is true while customization is active,
            // so one call closes the form and the next reopens it.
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
        /// Used to do the actual updating of the data source in to all the controls.
        /// </summary>
        protected virtual void ApplyDataSource()
        {
            //Set the data source of the editing BindSource
            m_bindingSource.DataSource = m_dataSource;

            //Set the object of the properties.
            m_propertyGrid.SelectedObject = m_dataSource;

            //Do not allow changing the ID.
            m_editId.Properties.ReadOnly = !ORMUtilities.IsNew(m_dataSource);

            //Get the Iextensibleobject type from the QPair.
            var desc = m_bindingSource.GetItemProperties(null).Find("QPairs", true);
            // If the bound object has no QPairs property, the QPair editor keeps its previous type
            // and caption.
            if(desc != null)
            {
                // The property's DisplayName becomes both the item label and its name in the
                // customization list.
                m_layoutQpairs.Text = m_layoutQpairs.CustomizationFormText = desc.DisplayName;
                // The QPairs property type must be generic, and its first type argument is used;
                // for example, a List<Foo> property gives Foo.
                m_editQpairs.QpairType = desc.PropertyType.GetGenericArguments()[0];
            }
            

        }

        /// <summary>
        /// Disposes all controls and properties associated with this control.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the container is left alone and only the base class is
            // called.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editQpairs = new QPairEditor();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_editId = new DevExpress.XtraEditors.TextEdit();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.siteIRHyperlinkEdit1 = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutQpairs = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.siteIRHyperlinkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutQpairs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editQpairs);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_editId);
            this.m_layout.Controls.Add(this.m_propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.siteIRHyperlinkEdit1);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(656, 346, 463, 495);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(864, 555);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 163);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(314, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 17;
            // 
            // m_bindingSource
            // 
            this.m_bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.QualifiedDoorType);
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(167, 203);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(162, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 16;
            // 
            // m_editQpairs
            // 
            this.m_editQpairs.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.m_bindingSource, "QPairs", true));
            this.m_editQpairs.HighLighting = null;
            this.m_editQpairs.Location = new System.Drawing.Point(344, 31);
            this.m_editQpairs.Name = "m_editQpairs";
            this.m_editQpairs.ParentEntity = null;
            this.m_editQpairs.QpairType = null;
            this.m_editQpairs.Size = new System.Drawing.Size(505, 200);
            this.m_editQpairs.TabIndex = 12;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 203);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(148, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 15;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(15, 113);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(314, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            // 
            // m_editId
            // 
            this.m_editId.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Address", true));
            this.m_editId.Location = new System.Drawing.Point(15, 71);
            this.m_editId.Name = "m_editAddress";
            this.m_editId.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editId.Properties.Appearance.Options.UseFont = true;
            this.m_editId.Size = new System.Drawing.Size(314, 22);
            this.m_editId.StyleController = this.m_layout;
            this.m_editId.TabIndex = 10;
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.TopLevelProperties;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(344, 256);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(505, 284);
            this.m_propertyGrid.TabIndex = 9;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(15, 243);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(314, 297);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // siteIRHyperlinkEdit1
            // 
            this.siteIRHyperlinkEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Site", true));
            this.siteIRHyperlinkEdit1.Location = new System.Drawing.Point(15, 31);
            this.siteIRHyperlinkEdit1.Name = "SiteIRHyperlinkEdit";
            this.siteIRHyperlinkEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.siteIRHyperlinkEdit1.Properties.ReadOnly = false;
            this.siteIRHyperlinkEdit1.Size = new System.Drawing.Size(314, 20);
            this.siteIRHyperlinkEdit1.StyleController = this.m_layout;
            this.siteIRHyperlinkEdit1.TabIndex = 20;
            // 
            // Root
            // 
            this.Root.CustomizationFormText = TS.Translate("Main Layout Group");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutControlGroup1,
            this.layoutControlGroup2});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(864, 555);
            this.Root.Text = TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(324, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 535);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutAddress,
            this.layoutName,
            this.layoutNotes,
            this.layoutActor,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.ItemForSite});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(324, 535);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutAddress
            // 
            this.layoutAddress.Control = this.m_editId;
            this.layoutAddress.CustomizationFormText = TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(0, 40);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(318, 42);
            this.layoutAddress.Text = TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutAddress.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 82);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(318, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 212);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(318, 317);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 132);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(318, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("layoutCreateDate");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 172);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(152, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(152, 172);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(166, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.siteIRHyperlinkEdit1;
            this.ItemForSite.CustomizationFormText = TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(318, 40);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Left;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = TS.Translate("layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProperties,
            this.m_layoutQpairs,
            this.splitterItem2});
            this.layoutControlGroup2.Location = new System.Drawing.Point(329, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(515, 535);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.m_propertyGrid;
            this.layoutProperties.CustomizationFormText = TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(0, 225);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(509, 304);
            this.layoutProperties.Text = TS.Translate("Properties");
            this.layoutProperties.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutProperties.TextSize = new System.Drawing.Size(81, 13);
            // 
            // m_layoutQpairs
            // 
            this.m_layoutQpairs.Control = this.m_editQpairs;
            this.m_layoutQpairs.CustomizationFormText = TS.Translate("QPairs");
            this.m_layoutQpairs.Location = new System.Drawing.Point(0, 0);
            this.m_layoutQpairs.Name = "layoutQpairs";
            this.m_layoutQpairs.Size = new System.Drawing.Size(509, 220);
            this.m_layoutQpairs.Text = TS.Translate("QPairs");
            this.m_layoutQpairs.TextLocation = DevExpress.Utils.Locations.Left;
            this.m_layoutQpairs.TextSize = new System.Drawing.Size(81, 13);
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.CustomizationFormText = TS.Translate("splitterItem2");
            this.splitterItem2.Location = new System.Drawing.Point(0, 220);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(509, 5);
            // 
            // EditGlobalEntityWithQPairs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditGlobalEntityWithQPairs";
            this.Size = new System.Drawing.Size(864, 555);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.siteIRHyperlinkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutQpairs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared by all bound editors and the LayoutBinder; the design-time type is replaced when
        /// ApplyDataSource assigns the real object.
        /// </summary>
        private System.Windows.Forms.BindingSource m_bindingSource;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editName;
        /// <summary>
        /// Bound to Address and named "m_editAddress" in the designer; made read-only by
        /// ApplyDataSource unless the entity is new.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit m_editId;
        private DevExpress.XtraLayout.LayoutControlItem layoutAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutProperties;
        /// <summary>
        /// Its DataSource is bound to the entity's QPairs property, and its element type is set in
        /// ApplyDataSource.
        /// </summary>
        private QPairEditor m_editQpairs;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutQpairs;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        /// <summary>
        /// Shows ModifiedBy and is read-only.
        /// </summary>
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        /// <summary>
        /// Bound to ModifiedDate and read-only, like the created-date editor.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        /// <summary>
        /// Bound to Site and left editable, unlike the ModifiedBy editor.
        /// </summary>
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit siteIRHyperlinkEdit1;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
    }

}
