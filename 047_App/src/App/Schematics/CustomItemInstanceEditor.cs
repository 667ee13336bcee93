/*
 * Edits one CustomItemInstance in a left-hand form of bound editors and a right-hand property
 * grid. Every editor binds through bindingSource1 to a property such as Site, Name, ExternalID,
 * CustomType or Notes. Setting DataSource stores the object and calls ApplyDataSource, which
 * rebinds the editors and shows the object in the grid only if it has a CustomType. Leaving the
 * name field can fill ExternalID from the name text, and leaving the type field reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.UI;
using IXLAVO.Util;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;

namespace App.Schematics
{
    public class CustomItemInstanceEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor
    {
        #region Constructors and Destructors

        public CustomItemInstanceEditor()
        {
            this.InitializeComponent();
            // This must run after InitializeComponent, because the layout, grid and binding source
            // it takes are created there.
            this.m_openEntityCommand = new LayoutBinder(this.m_layout, this.propertyGrid, this.bindingSource1);
        }

        #endregion

        protected virtual void ApplyDataSource()
        {
            // Highlighting is only applied here, and the HighLighting setter just stores the
            // value, so set it before DataSource for it to take effect.
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
                propertyGrid.HighLighting = HighLighting;
            }

            // The grid is bound only when a type is set; an item with no type clears the grid.
            this.bindingSource1.DataSource = this.m_DataSource;

            // A null source, or one that is not a CustomItemInstance, fails this cast and leaves
            // the grid empty.
            CustomItemInstance tempCustomItem = m_DataSource as CustomItemInstance;
            if (tempCustomItem != null && tempCustomItem.CustomType != null)
            {
                propertyGrid.SelectedObject = m_DataSource;
            }
            else
            {
                propertyGrid.SelectedObject = null;
            }
        }

        public void RefreshBindings()
        {
            // Passing false re-reads every bound value but keeps the property list, so editors
            // show changes made to the object outside the bindings.
            bindingSource1.ResetBindings(false);
        }

        object m_DataSource;
        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public object DataSource
        {
            get
            {
                return this.m_DataSource;
            }
            set
            {
                // The field is assigned first because ApplyDataSource reads m_DataSource.
                this.m_DataSource = value;
                this.ApplyDataSource();
            }
        }

        LayoutBinder m_openEntityCommand;

        private IControlHighlighter highLighting;
        public IControlHighlighter HighLighting
        {
            get
            {
                return highLighting;
            }
            set
            {
                highLighting = value;
            }
        }

        /// <summary>
        /// Runs on m_editName.Validated and assumes the source is a CustomItemInstance. It sets
        /// ExternalID from the name text after StripNonAlphaNumericCharacters, but only for a new
        /// item or an empty ExternalID, so a saved item's existing ID is kept.
        /// </summary>
        private void m_ViewMediator_DataObjectChanged(object sender, EventArgs e)
        {
            if (ORMUtilities.IsNew(m_DataSource) || string.IsNullOrEmpty(((CustomItemInstance)m_DataSource).ExternalID))
            {
                ((CustomItemInstance)m_DataSource).ExternalID = IXLAVO.Util.Misc.StripNonAlphaNumericCharacters(this.m_editName.Text);
                // ExternalID was set directly on the object, so the bindings are reset to show it
                // in EditKeyIdentifier.
                bindingSource1.ResetBindings(false);
            }
        }

        /// <summary>
        /// Wired to the type editor's Validated event. Clearing the selection before assigning the
        /// same object makes the grid load it again and show the properties of the new type.
        /// </summary>
        private void editTypes_EditValueChanged(object sender, EventArgs e)
        {
            CustomItemInstance tempCustomItem = m_DataSource as CustomItemInstance;
            if (tempCustomItem != null && tempCustomItem.CustomType != null)
            {
                propertyGrid.SelectedObject = null;
                propertyGrid.SelectedObject = m_DataSource;
            }
        }

        protected override void Dispose(bool disposing)
        {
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_layout = new IRDataLayoutControl();
            this.IRHyperlinkEdit_Type = new IRHyperlinkEdit();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.EditKeyIdentifier = new DevExpress.XtraEditors.TextEdit();
            this.m_editActor = new IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.SiteIRHyperlinkEdit = new IRHyperlinkEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForItemType = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForKeyIdentifier = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IRHyperlinkEdit_Type.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditKeyIdentifier.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForItemType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForKeyIdentifier)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomization = false;
            this.m_layout.Controls.Add(this.IRHyperlinkEdit_Type);
            this.m_layout.Controls.Add(this.EditKeyIdentifier);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 331, 499, 479);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(810, 542);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // IRHyperlinkEdit_Type
            // 
            this.IRHyperlinkEdit_Type.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "CustomType", true));
            this.IRHyperlinkEdit_Type.Location = new System.Drawing.Point(12, 158);
            this.IRHyperlinkEdit_Type.Name = "EditItemType";
            this.IRHyperlinkEdit_Type.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.IRHyperlinkEdit_Type.Properties.ReadOnly = false;
            this.IRHyperlinkEdit_Type.Size = new System.Drawing.Size(338, 20);
            this.IRHyperlinkEdit_Type.StyleController = this.m_layout;
            this.IRHyperlinkEdit_Type.TabIndex = 18;
            this.IRHyperlinkEdit_Type.Validated += new System.EventHandler(this.editTypes_EditValueChanged);
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(IXLAVO.Integriti.DbObjects.CustomItemInstance);
            // 
            // EditKeyIdentifier
            // 
            this.EditKeyIdentifier.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "ExternalID", true));
            this.EditKeyIdentifier.Location = new System.Drawing.Point(12, 118);
            this.EditKeyIdentifier.Name = "EditKeyIdentifier";
            this.EditKeyIdentifier.Size = new System.Drawing.Size(338, 20);
            this.EditKeyIdentifier.StyleController = this.m_layout;
            this.EditKeyIdentifier.TabIndex = 17;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(12, 198);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(338, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 14;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(174, 238);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(176, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(12, 238);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(158, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(12, 68);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F);
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(338, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            this.m_editName.Validated += new System.EventHandler(this.m_ViewMediator_DataObjectChanged);
            // 
            // propertyGrid
            // 
            this.propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Standard;
            this.propertyGrid.EnableContextMenu = false;
            this.propertyGrid.HighLighting = null;
            this.propertyGrid.Location = new System.Drawing.Point(359, 28);
            this.propertyGrid.MultiSelectEditMode = false;
            this.propertyGrid.Name = "m_propertyGrid";
            this.propertyGrid.SelectedObject = null;
            this.propertyGrid.SelectedObjects = new object[0];
            this.propertyGrid.ShowRootCategories = true;
            this.propertyGrid.Size = new System.Drawing.Size(439, 502);
            this.propertyGrid.TabIndex = 9;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(12, 278);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(338, 252);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(12, 28);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(338, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // Root
            // 
            this.Root.CustomizationFormText = TS.Translate("Main Layout Group");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.ItemForSite,
            this.layoutProperties,
            this.ItemForItemType,
            this.ItemForKeyIdentifier});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(810, 542);
            this.Root.Text = TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(342, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 522);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 40);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(342, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 250);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(342, 272);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 210);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(162, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(162, 210);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(180, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 170);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(342, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(342, 40);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.propertyGrid;
            this.layoutProperties.CustomizationFormText = TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(347, 0);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(443, 522);
            this.layoutProperties.Text = TS.Translate("Properties");
            this.layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutProperties.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForItemType
            // 
            this.ItemForItemType.Control = this.IRHyperlinkEdit_Type;
            this.ItemForItemType.CustomizationFormText = TS.Translate("Item Type");
            this.ItemForItemType.Location = new System.Drawing.Point(0, 130);
            this.ItemForItemType.Name = "ItemForItemType";
            this.ItemForItemType.Size = new System.Drawing.Size(342, 40);
            this.ItemForItemType.Text = TS.Translate("Item Type");
            this.ItemForItemType.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForItemType.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForKeyIdentifier
            // 
            this.ItemForKeyIdentifier.Control = this.EditKeyIdentifier;
            this.ItemForKeyIdentifier.CustomizationFormText = TS.Translate("ItemForKeyIdentifier");
            this.ItemForKeyIdentifier.Location = new System.Drawing.Point(0, 90);
            this.ItemForKeyIdentifier.Name = "ItemForKeyIdentifier";
            this.ItemForKeyIdentifier.Size = new System.Drawing.Size(342, 40);
            this.ItemForKeyIdentifier.Text = TS.Translate("External ID");
            this.ItemForKeyIdentifier.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForKeyIdentifier.TextSize = new System.Drawing.Size(81, 13);
            // 
            // CustomItemInstanceEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditCustomItemInstance";
            this.Size = new System.Drawing.Size(810, 542);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.IRHyperlinkEdit_Type.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditKeyIdentifier.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForItemType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForKeyIdentifier)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The designer sets this source's DataSource to the CustomItemInstance type, so the
        /// bindings resolve before any object is assigned.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;
        private IRDataLayoutControl m_layout;
        private MemoEdit m_editNotes;
        private LayoutControlGroup Root;
        private SplitterItem splitterItem1;
        private TextEdit m_editName;
        private IRHyperlinkEdit m_editActor;
        private DateEdit m_editDateModified;
        private DateEdit m_editDateCreated;
        private LayoutControlItem layoutName;
        private LayoutControlItem layoutNotes;
        private LayoutControlItem layoutDateCreated;
        private LayoutControlItem layoutDateModified;
        private LayoutControlItem layoutActor;
        protected SearchablePropertyGrid propertyGrid;
        private LayoutControlItem layoutProperties;
        private IRHyperlinkEdit SiteIRHyperlinkEdit;
        private LayoutControlItem ItemForSite;
        private TextEdit EditKeyIdentifier;
        private LayoutControlItem ItemForItemType;
        private IRHyperlinkEdit IRHyperlinkEdit_Type;
        private LayoutControlItem ItemForKeyIdentifier;
    }
}
