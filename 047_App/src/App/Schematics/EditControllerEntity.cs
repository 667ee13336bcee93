using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;

using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.UI.ctlIRSearchablePropertyGrid;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Editor control for the Inputs.
    /// </summary>
    public class EditControllerEntity : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        private LayoutBinder m_visibilityController;
        private IControlHighlighter m_highlighting;
        /// <summary>
        /// The bound object; null when DataSource was set to null or to any value that is not an
        /// Input.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Input m_layoutController;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource m_layoutControllerBindingSource;
        private IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutController;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editID;
        private DevExpress.XtraLayout.LayoutControlItem layoutAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraEditors.ButtonEdit m_btnEditName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutProperties;
        private IRHyperlinkEdit m_editActor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private IRHyperlinkEdit m_editController;
        private IRHyperlinkEdit m_SiteIRHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        protected SearchablePropertyGrid propertyGrid;

        #region Constructor
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public EditControllerEntity()
        {
            // Must run first, because the binder and the event hookup below use the layout, grid
            // and binding source that it creates.
            this.InitializeComponent();

            this.m_visibilityController = new LayoutBinder(this.m_layout, this.propertyGrid,
                this.m_layoutControllerBindingSource);
            this.m_layout.ShowCustomization += this.OnLayoutShowCustomization;
        }

        #endregion
        #region Helper Methods
        /// <summary>
        /// Raised with the customization form when the layout shows it.
        /// </summary>
        public event EventHandler CustomizationShown;

        /// <summary>
        /// Forwards the customization form of the layout to our listeners.
        /// </summary>
        protected void OnLayoutShowCustomization(object sender, EventArgs e)
        {
            // The sender is cast to LayoutControl, and the customization form, not the layout, is
            // passed as the sender; with no listeners nothing is raised.
            this.CustomizationShown?.Invoke(((LayoutControl) sender).CustomizationForm, new EventArgs());
        }
        #endregion
        #region Properties

        /// <summary>
        /// Property to decide whether ot use highlighting or not.
        /// </summary>
        public IControlHighlighter HighLighting
        { 
            get
            {
                return this.m_highlighting;
            }
            set
            {
                this.m_highlighting = value;
            }
        }

        /// <summary>
        /// Method to refresh the bindings
        /// </summary>
        public void RefreshBindings()
        {
            // Makes every bound editor reread its value; false means only values changed, not the
            // property list.
            this.m_layoutControllerBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Data source for the datalayoutcontrol.
        /// </summary>
        public Object DataSource
        {
            get
            {
                return this.m_layoutController;
            }
            set
            {
                // The "as" cast turns a value of another type into null instead of throwing, so
                // the editors end up showing empty values.
                this.m_layoutController = value as IXLAVO.Integriti.DbObjects.Input;
                this.BindInput();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Takes the default snapshot that RestoreDefaultLayout2 returns to, and does it before
            // base.OnLoad raises Load.
            this.m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        /// <summary>
        /// Method to trigger when the data source is changed.
        /// </summary>
        protected virtual void BindInput()
        {
            // Highlighting is optional; when none is set, the controls and the grid keep their
            // current look.
            if (HighLighting != null)
            {
                this.HighLighting.ApplyToControls(this.m_layout.Controls.Cast<Control>());
                propertyGrid.HighLighting = HighLighting;
            }

            // Name
            this.m_btnEditName.Properties.Buttons.First().Visible = !string.IsNullOrEmpty(this.m_layoutController?.AutoGeneratedName) &&
                                                                    !this.m_layoutController.AutoGeneratedName.Equals(this.m_layoutController.Name);
            // Replacing the DataSource rebinds every editor wired in InitializeComponent to this
            // object.
            this.m_layoutControllerBindingSource.DataSource = m_layoutController;

            this.propertyGrid.SelectedObject = m_layoutController;

            // Editable only for an object that has not been saved yet; a null or saved object
            // gives a read-only ID.
            this.m_editID.Properties.ReadOnly = this.m_layoutController == null || !IXLAVO.ORM.ORMUtilities.IsNew(this.m_layoutController);

            // Uses the same rule as the ID, so once the object is saved both editors are locked
            // together.
            this.m_editController.Properties.ReadOnly = this.m_layoutController == null || !IXLAVO.ORM.ORMUtilities.IsNew(this.m_layoutController);

        }

        #endregion
        #region Methods

        #region Layout customization
        
        /// <summary>
        /// The LayoutControl.
        /// </summary>
        public LayoutControl LayoutControl
        {
            get {
                return this.m_layout;
            }
        }

        /// <summary>
        /// Restore the layout to its default settings
        /// </summary>
        public void RestoreDefaultLayout2()
        {
            // Returns to the layout captured by SetDefaultLayout in OnLoad.
            this.m_layout.RestoreDefaultLayout();
        }

        /// <summary>
        /// Save the layout to a string
        /// </summary>
        public String SaveLayout()
        {
            // The returned string is the form that LoadLayout accepts.
            return this.m_layout.SaveLayoutToString();
        }
        
        /// <summary>
        /// Restore the layout from a string
        /// </summary>
        public void LoadLayout(String layoutString)
        {
            this.m_layout.RestoreLayoutFromString(layoutString);
            // The grid rows are refreshed here but not in RestoreDefaultLayout2.
            this.propertyGrid.RefreshRows();
        }

        /// <summary>
        /// Enable disable customization of the layout
        /// </summary>
        public void SetCustomizationAllowed(Boolean enable)
        {
            this.m_layout.AllowCustomization = enable;
        }

        /// <summary>
        /// Show or Hide the customization form that is part of the layout
        /// </summary>
        public void ToggleCustomizationForm()
        {
            // Chooses by the current mode, so two calls show the form and then hide it.
            if (!((ILayoutControl)this.m_layout).EnableCustomizationMode)
            {
                this.m_layout.ShowCustomizationForm();
            }
            else
            {
                this.m_layout.HideCustomizationForm();
            }
        }

        #endregion

        #region Button Events

        void btnEditName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the Plus button acts; clicks on any other button are ignored.
            if (e.Button.Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
                return;

            // Does nothing when no generated name exists or it already matches Name; for example,
            // Name "B" with generated name "A" becomes "A".
            if (string.IsNullOrEmpty(this.m_layoutController.AutoGeneratedName) ||
                this.m_layoutController.AutoGeneratedName.Equals(this.m_layoutController.Name))
                return;

            this.m_layoutController.Name = this.m_layoutController.AutoGeneratedName;
            // Name was set on the object directly, not through an editor, so the bindings are
            // reset to show it. The button's visibility is left to BindInput and GetMarginOptions.
            this.m_layoutControllerBindingSource.ResetBindings(false);
        }

        #endregion
        
        #region IHighlightable Implementation

        public void RefreshNested()
        {
        }

        public ValidationOutcome GetLayoutOptions()
        {
            // Returns a fixed outcome and checks nothing.
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            this.m_btnEditName.Properties.Buttons.First().Visible = !string.IsNullOrEmpty(this.m_layoutController.AutoGeneratedName) &&
                                                                    !this.m_layoutController.AutoGeneratedName.Equals(this.m_layoutController.Name);
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            // Returns a fixed Completed result and does no work.
            return SaveResult.Completed;
        }
        #endregion

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // components owns the binding source; it is disposed only on an explicit Dispose, not
            // from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// At design time the binding source is typed as ControllerEntity; BindInput replaces that
        /// with the runtime object. Each editor binds EditValue to a property by its string name
        /// (ModifiedBy, ModifiedDate, CreationDate, Address, Notes, Controller, Site, Name), so
        /// renaming one of those properties breaks its binding without a compile error. The actor,
        /// date and site editors are read-only. The left group is 498 wide, the splitter sits at
        /// 498 and is 11 wide, and the right group therefore starts at 509.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.m_layoutControllerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IRDataLayoutControl();
            this.m_editActor = new IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editID = new DevExpress.XtraEditors.TextEdit();
            this.propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editController = new IRHyperlinkEdit();
            this.m_SiteIRHyperlinkEdit = new IRHyperlinkEdit();
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.m_btnEditName = new DevExpress.XtraEditors.ButtonEdit();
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
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControllerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnEditName.Properties)).BeginInit();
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
            this.SuspendLayout();
            // 
            // m_layoutControllerBindingSource
            // 
            this.m_layoutControllerBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.ControllerEntity);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editID);
            this.m_layout.Controls.Add(this.propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editController);
            this.m_layout.Controls.Add(this.m_SiteIRHyperlinkEdit);
            this.m_layout.Controls.Add(this.m_btnEditName);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 331, 499, 479);
            this.m_layout.OptionsView.UseParentAutoScaleFactor = true;
            this.m_layout.Root = this.layoutRoot;
            this.m_layout.Size = new System.Drawing.Size(1350, 959);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_layoutControllerBindingSource, "ModifiedBy", true));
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
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_layoutControllerBindingSource, "ModifiedDate", true));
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
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_layoutControllerBindingSource, "CreationDate", true));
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
            // m_editID
            // 
            this.m_editID.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_layoutControllerBindingSource, "Address", true));
            this.m_editID.Location = new System.Drawing.Point(388, 122);
            this.m_editID.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_editID.Name = "m_editAddress";
            this.m_editID.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editID.Properties.Appearance.Options.UseFont = true;
            this.m_editID.Size = new System.Drawing.Size(119, 34);
            this.m_editID.StyleController = this.m_layout;
            this.m_editID.TabIndex = 10;
            // 
            // propertyGrid
            // 
            this.propertyGrid.DisplayMode = PropertyGridDisplayMode.Categorized;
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
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_layoutControllerBindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(25, 412);
            this.m_editNotes.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(482, 519);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // m_editController
            // 
            this.m_editController.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_layoutControllerBindingSource, "Controller", true));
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
            // m_SiteIRHyperlinkEdit
            // 
            this.m_SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_layoutControllerBindingSource, "Site", true));
            this.m_SiteIRHyperlinkEdit.Location = new System.Drawing.Point(25, 56);
            this.m_SiteIRHyperlinkEdit.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.m_SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.m_SiteIRHyperlinkEdit.Properties.ReadOnly = true;
            this.m_SiteIRHyperlinkEdit.Size = new System.Drawing.Size(482, 30);
            this.m_SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.m_SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // layoutRoot
            // 
            this.layoutRoot.CustomizationFormText = TS.Translate("Main Layout Group");
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutControlGroup1,
            this.layoutControlGroup2});
            this.layoutRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutRoot.Name = "Root";
            this.layoutRoot.Size = new System.Drawing.Size(1350, 959);
            this.layoutRoot.Text = TS.Translate("Main Layout Group");
            this.layoutRoot.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(498, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(11, 923);
            // 
            // m_btnEditName
            // 
            this.m_btnEditName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_layoutControllerBindingSource, "Name", true));
            this.m_btnEditName.Location = new System.Drawing.Point(15, 111);
            this.m_btnEditName.Margin = new System.Windows.Forms.Padding(2);
            this.m_btnEditName.Name = "btnEditName";
            this.m_btnEditName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnEditName.Properties.Appearance.Options.UseFont = true;
            this.m_btnEditName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "Revert to Name From External System", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.m_btnEditName.Size = new System.Drawing.Size(458, 30);
            this.m_btnEditName.StyleController = this.m_layout;
            this.m_btnEditName.TabIndex = 13;
            this.m_btnEditName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnEditName_ButtonClick);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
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
            this.layoutControlGroup1.Size = new System.Drawing.Size(498, 923);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutController
            // 
            this.layoutController.Control = this.m_editController;
            this.layoutController.CustomizationFormText = TS.Translate("Controller");
            this.layoutController.Location = new System.Drawing.Point(0, 66);
            this.layoutController.Name = "layoutController";
            this.layoutController.Size = new System.Drawing.Size(363, 74);
            this.layoutController.Text = TS.Translate("Controller");
            this.layoutController.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutController.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutAddress
            // 
            this.layoutAddress.Control = this.m_editID;
            this.layoutAddress.CustomizationFormText = TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(363, 66);
            this.layoutAddress.MaxSize = new System.Drawing.Size(125, 74);
            this.layoutAddress.MinSize = new System.Drawing.Size(125, 74);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(125, 74);
            this.layoutAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutAddress.Text = TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutAddress.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_btnEditName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 140);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(488, 82);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 356);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(488, 555);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 288);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(243, 68);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(243, 288);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(245, 68);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 222);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(488, 66);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(140, 23);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.m_SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(488, 66);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(140, 23);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = TS.Translate("layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProperties});
            this.layoutControlGroup2.Location = new System.Drawing.Point(509, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(807, 923);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.propertyGrid;
            this.layoutProperties.CustomizationFormText = TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(797, 911);
            this.layoutProperties.Text = TS.Translate("Properties");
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
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControllerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnEditName.Properties)).EndInit();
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
            this.ResumeLayout(false);

        }

        #endregion
    }
}
