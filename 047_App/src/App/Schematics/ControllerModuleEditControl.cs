/*
 * Edits a controller together with its module number 1 in one DevExpress layout. Assigning
 * DataSource accepts either a Controller, whose module is loaded or created, or an existing
 * ControlModule. The module then feeds a binding source and a property grid, and a nested
 * EditController is bound to the module's Controller. GetLayoutOptions reports whether either
 * object is dirty, and GetMarginOptions saves the controller, then the module, and accepts all
 * changes. The layout members pass straight through to m_layout, and the encryption-key row of the
 * grid gets a custom button editor.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.UI;
using IXLAVO.Util;

namespace App.Schematics
{
    public class ControllerModuleEditControl : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, IHighlightable, ILayoutEditor
    {
        private LayoutBinder editChangeTracker;
        private IXLAVO.Integriti.DbObjects.Controller controller;
        private IXLAVO.Integriti.DbObjects.ControlModule controlModule;

        private IControlHighlighter highlighting;
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts true. Only assigning a ControlModule sets it to false, which makes the DataSource
        /// getter return the module instead of the controller.
        /// </summary>
        private bool isNewController = true;

        public ControllerModuleEditControl()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because it needs the layout, grid and binding source
            // that the designer code creates.
            this.editChangeTracker = new LayoutBinder(m_layout, m_propertyGrid, bindingSource);
            
            // Attach callback for layout customization
            this.m_layout.ShowCustomization += this.LayoutShowing;

            // Keeps the name box in step with name edits made inside the nested controller editor.
            this.m_ctlEditController.NameChanged += EditController_NameChanged;
            this.m_propertyGrid.CustomRepositoryEditor += PropertiesGrid_CustomRepositoryEditor;
        }

        public object DataSource
        {
            get { return this.isNewController ? this.controller : this.controlModule; }

            set
            {
                if (value is IXLAVO.Integriti.DbObjects.Controller)
                {
                    this.controller = (Controller)value;
                    // Builds the key of module 1 of this controller from the controller ID cast to
                    // ushort. The same index 1 is passed to the ControlModule constructor in the
                    // fallback below.
                    long id = NaturalKey.Create((ushort)((ControllerBase)(Controller)value).ID, EntityType.ControlModule, 1);

                    this.controlModule = null;
                    // A new controller is not looked up in storage, so it always falls through to
                    // the newly built module.
                    if (!this.controller.IsNew())
                        this.controlModule = ClientContext.ClientSession.DataServices.GetObjectById<ControlModule>(id);

                    if (this.controlModule == null)
                        this.controlModule = new ControlModule((Controller)value, 1) { PeerToPeerID = (ushort)((ControllerBase)(Controller)value).ID };
                }
                else if (value is IXLAVO.Integriti.DbObjects.ControlModule)
                {
                    this.controlModule = (IXLAVO.Integriti.DbObjects.ControlModule)value;
                    this.controller = (IXLAVO.Integriti.DbObjects.Controller)controlModule.Controller;
                    this.isNewController = false;
                }

                // The module shown in the editor always takes the controller's name at the moment
                // of assignment.
                this.controlModule.Name = this.controller.Name;
                SetDataSource();
            }
        }

        public void RefreshBindings()
        {
            this.bindingSource.ResetBindings(false);
        }

        public IControlHighlighter HighLighting
        {
            get { return this.highlighting; }
            set { this.highlighting = value; }
        }

        /// <summary>
        /// Highlighting is applied before the data is bound. With no highlighter, this step is
        /// skipped and only the binding happens.
        /// </summary>
        private void SetDataSource()
        {
            if (this.HighLighting != null)
            {
                this.HighLighting.ApplyToControls(this.m_layout.Controls.Cast<Control>());
                this.m_propertyGrid.HighLighting = HighLighting;
                this.m_ctlEditController.HighLighting = HighLighting;
            }

            // Every bound editor reads from this source, including the nested controller editor
            // through the module's Controller property.
            this.bindingSource.DataSource = this.controlModule;
            this.m_propertyGrid.SelectedObject = this.controlModule;
        }

        /// <summary>
        /// Copies the module name back to the module's Controller and to the controller field
        /// before refreshing the nested editor, so that editor sees the current name.
        /// </summary>
        public void RefreshNested()
        {
            if (!IXLAVO.Util.Misc.NullSafeEquals(this.controlModule.Name, this.controlModule.Controller.Name))
                ((ControllerEntity)this.controlModule).Controller.Name = this.controlModule.Name;
            this.controller.Name = this.controlModule.Name;
            this.m_ctlEditController.RefreshNested();
        }

        public ValidationOutcome GetLayoutOptions()
        {
            // Dirty if either the controller or the module has pending changes. For example, an
            // edited name on the module alone still returns Dirty.
            if (((DBObject)this.controlModule.Controller).GetChanges().HasChanges || this.controlModule.GetChanges().HasChanges)
                return ValidationOutcome.Dirty;
            return ValidationOutcome.NoChanges;
        }

        public SaveResult GetMarginOptions()
        {
            // Read before the save, so the test reflects the state the controller had before it
            // was stored.
            bool isNewCtrl = this.controlModule.Controller.IsNew();
            // The controller is saved first and the module after it.
            ClientContext.ClientSession.DataServices.SaveEntity(this.controlModule.Controller);

            if (isNewCtrl)
                this.controlModule.Controller = this.controlModule.Controller;

            ClientContext.ClientSession.DataServices.SaveEntity(this.controlModule);

            //AcceptChanges
            this.controller.AcceptChanges();
            // After AcceptChanges on all three objects, GetLayoutOptions returns NoChanges until
            // the next edit.
            this.controlModule.AcceptChanges();
            ((DBObject)this.controlModule.Controller).AcceptChanges();

            return SaveResult.Saved;
        }

        public SaveResult GetPaddingOptions()
        {
            // Returns Completed without doing any work.
            return SaveResult.Completed;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Records the designer arrangement as the default before loading, which is the layout
            // RestoreDefaultLayout2 returns to.
            this.LayoutControl.SetDefaultLayout();
            base.OnLoad(e);
        }

        public LayoutControl LayoutControl
        {
            get { return this.m_layout; }
        }

        public void RestoreDefaultLayout2()
        {
            this.m_layout.RestoreDefaultLayout();
        }

        public void ToggleCustomizationForm()
        {
            // Opens or closes the customization form depending on whether customization mode is
            // already on.
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
                this.m_layout.ShowCustomizationForm();
            else
                this.m_layout.HideCustomizationForm();
        }

        public void SetCustomizationAllowed(bool allow)
        {
            this.m_layout.AllowCustomization = allow;
        }

        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
        }

        public event EventHandler CustomizationShown;
        /// <summary>
        /// Passes the layout's customization form to subscribers as the sender, not the layout
        /// control.
        /// </summary>
        void LayoutShowing(object sender, EventArgs e)
        {
            if (CustomizationShown != null)
                this.CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        void EditController_NameChanged(object sender, EditController.NameChangedEventArgs e)
        {
            // Writes only when the text differs, so an unchanged name does not push another update
            // through the name binding.
            if (!IXLAVO.Util.Misc.NullSafeEquals(this.m_editName.Text, e.Name))
                this.m_editName.EditValue = e.Name;
        }

        void PropertiesGrid_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            // Only the EthernetLANEncryptionKey row is replaced; other rows keep the grid's
            // editors because Handled stays false for them.
            if (e.RowProperties.FieldName.Equals("EthernetLANEncryptionKey"))
            {
                RepositoryItemButtonEdit ButtonEdit = new RepositoryItemButtonEdit();
                // Adds a Delete button next to the editor's default button. The click handler
                // tells the two apart by Kind.
                ButtonEdit.Buttons.Add(new EditorButton { Kind = ButtonPredefines.Delete });
                ButtonEdit.ButtonClick += ButtonEdit_ButtonClick;

                PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(typeof(ControlModule))[e.RowProperties.FieldName];
                // Applies the settings from the attributes on the ControlModule property to the
                // new editor.
                RepositoryItemFactory.ApplyAttributeSettings(ButtonEdit, propertyDescriptor);

                ButtonEdit.UseReadOnlyAppearance = false;

                e.RepositoryItem = ButtonEdit;
                e.Handled = true;
            }
        }

        void ButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit buttonEdit = sender as ButtonEdit;
            // Delete clears the key bytes. Any other button opens the key dialog, and the key is
            // stored only when the dialog returns OK.
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                this.controlModule.EthernetLANKeyHexBytes = null;
            }
            else
            {
                using (SetEncryptionKeyForm frm = new SetEncryptionKeyForm())
                {
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        this.controlModule.EthernetLANEncryptionKey = frm.EncryptionKey;
                    }
                }
            }

            // Shows the module's current hex bytes after either path, so a cancelled dialog
            // redisplays the unchanged value.
            buttonEdit.EditValue = this.controlModule.EthernetLANKeyHexBytes;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing the container also disposes the components registered with it, such as
                // bindingSource.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Designer-built layout: site, name, audit fields and notes on the left, then a splitter,
        /// then tabs holding the property grid and the nested controller editor. Name and
        /// Controller bindings update on property change, and the ID item starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.txtAddress = new DevExpress.XtraEditors.TextEdit();
            this.m_ctlEditController = new EditController();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.ControlModule);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.txtAddress);
            this.m_layout.Controls.Add(this.m_ctlEditController);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(908, 656);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = global::IXLAVO.Util.TS.Translate("irDataLayoutControl1");
            // 
            // txtAddress
            // 
            this.txtAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Address", true));
            this.txtAddress.Location = new System.Drawing.Point(12, 624);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Properties.ReadOnly = true;
            this.txtAddress.Size = new System.Drawing.Size(884, 20);
            this.txtAddress.StyleController = this.m_layout;
            this.txtAddress.TabIndex = 25;
            // 
            // m_ctlEditController
            // 
            this.m_ctlEditController.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.bindingSource, "Controller", true, DataSourceUpdateMode.OnPropertyChanged));
            this.m_ctlEditController.HighLighting = null;
            this.m_ctlEditController.Location = new System.Drawing.Point(362, 47);
            this.m_ctlEditController.Name = "m_ctlEditController";
            this.m_ctlEditController.Size = new System.Drawing.Size(522, 585);
            this.m_ctlEditController.TabIndex = 24;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 121);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(318, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 22;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(176, 161);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(157, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 21;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 161);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(157, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 20;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Name", true, DataSourceUpdateMode.OnPropertyChanged));
            this.m_editName.Location = new System.Drawing.Point(15, 71);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(318, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 19;
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.AlwaysCollapse;
            this.m_propertyGrid.EditingValue = null;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(362, 47);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(522, 585);
            this.m_propertyGrid.TabIndex = 4;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(15, 201);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(318, 440);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 18;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(15, 31);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(318, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 23;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.txtAddress;
            this.layoutControlItem3.CustomizationFormText = global::IXLAVO.Util.TS.Translate("ID");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 595);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(888, 41);
            this.layoutControlItem3.Text = global::IXLAVO.Util.TS.Translate("ID");
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(50, 20);
            // 
            // Root
            // 
            this.Root.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup1,
            this.splitterItem1,
            this.tabbedControlGroup1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(908, 656);
            this.Root.Text = global::IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.ItemForSite});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(328, 636);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 40);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(322, 50);
            this.layoutName.Text = global::IXLAVO.Util.TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 170);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(322, 460);
            this.layoutNotes.Text = global::IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 130);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(161, 40);
            this.layoutDateCreated.Text = global::IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(161, 130);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(161, 40);
            this.layoutDateModified.Text = global::IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 90);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(322, 40);
            this.layoutActor.Text = global::IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(322, 40);
            this.ItemForSite.Text = global::IXLAVO.Util.TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(328, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 636);
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("tabbedControlGroup1");
            this.tabbedControlGroup1.Location = new System.Drawing.Point(338, 0);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup2;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(550, 636);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3});
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Connection Details");
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(526, 589);
            this.layoutControlGroup3.Text = global::IXLAVO.Util.TS.Translate("Connection Details");
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.m_ctlEditController;
            this.layoutControlItem2.CustomizationFormText = global::IXLAVO.Util.TS.Translate("layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(526, 589);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = global::IXLAVO.Util.TS.Translate("layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(526, 589);
            this.layoutControlGroup2.Text = global::IXLAVO.Util.TS.Translate("Module Details");
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.m_propertyGrid;
            this.layoutControlItem1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Properties");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(526, 589);
            this.layoutControlItem1.Text = global::IXLAVO.Util.TS.Translate("Properties");
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // ControllerModuleEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditControllerControlModule";
            this.Size = new System.Drawing.Size(908, 656);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Typed to ControlModule at design time; SetDataSource replaces this with the actual
        /// module.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private SearchablePropertyGrid m_propertyGrid;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Bound to the module's Controller property; its NameChanged event updates m_editName.
        /// </summary>
        private EditController m_ctlEditController;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.TextEdit txtAddress;
        /// <summary>
        /// Listed in HiddenItems, so the read-only Address box is hidden until the layout is
        /// customized.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    }
}
