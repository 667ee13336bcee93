/*
 * A DevExpress editor panel for a ServerInstance object: fixed editors for site, name,
 * last-changed-by, created and modified dates and notes, plus a searchable property grid for the
 * rest. Setting DataSource runs OnDataSourceChanged, which applies highlighting, makes sure the
 * entity's ServerLanguage has an entry in the language combo, and then points both the
 * BindingSource and the grid at the same object. The grid draws its ServerLanguage row with that
 * shared combo item. The arrangement sits in a customizable layout control that can be saved to a
 * string, restored, and toggled into customization mode.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.UI;
using DevExpress.XtraEditors.Repository;

namespace App.Schematics {
    public class ServerInstanceEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor {
        private ServerInstance m_entity;
        private LayoutBinder m_gridHelper;
        private System.ComponentModel.IContainer components;
        private BindingSource bindingSource;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        protected SearchablePropertyGrid propertyGrid;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private DevExpress.XtraLayout.LayoutControlItem layoutProperties;

        private RepositoryItemImageComboBox m_repItemServerLanguage = new RepositoryItemImageComboBox();

        public ServerInstanceEditor() {
            InitializeComponent();
            m_gridHelper = new LayoutBinder(m_layout, propertyGrid, bindingSource);
            m_layout.ShowCustomization += new EventHandler(m_layout_ShowCustomization);

            SetupServerLanguageRepositoryItem();
        }

        /// <summary>
        /// Puts the current UI culture first, then the other supported translations. The Equals
        /// check keeps the current culture from being listed twice. Each item shows the NativeName
        /// and stores the culture Name, which is matched against ServerLanguage.
        /// </summary>
        private void SetupServerLanguageRepositoryItem() {
            m_repItemServerLanguage.BeginUpdate();
            m_repItemServerLanguage.Items.Add(IXLAVO.Util.TS.GetCultureInfo().NativeName, IXLAVO.Util.TS.GetCultureInfo().Name, -1);
            foreach (var culture in IXLAVO.Util.TS.SupportedTranslations) {
                if (!culture.Equals(IXLAVO.Util.TS.GetCultureInfo())) {
                    m_repItemServerLanguage.Items.Add(culture.NativeName, culture.Name, -1);
                }
            }
            m_repItemServerLanguage.EndUpdate();
        }
        public IControlHighlighter HighLighting { get; set; }

        public void RefreshBindings() {
            bindingSource.ResetBindings(false);
        }

        public object DataSource {
            get { return m_entity; }
            set {
                // A value that is not a ServerInstance becomes null here. The language check in
                // OnDataSourceChanged then throws, the empty catch absorbs it, and binding
                // continues with null.
                m_entity = value as ServerInstance;
                OnDataSourceChanged();
            }
        }

        protected virtual void OnDataSourceChanged() {
            if (HighLighting != null) {
                HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
                propertyGrid.HighLighting = HighLighting;
            }
            try {
                // Appends a stored language that no supported translation covers, so the combo can
                // still display it. Items persist across entity changes, so the Any check stops a
                // second copy. GetCultureInfo throws on an unknown name, and the catch then skips
                // the add.
                if (!string.IsNullOrWhiteSpace(m_entity.ServerLanguage) && !m_repItemServerLanguage.Items.Any(a => a.Value.ToString() == m_entity.ServerLanguage)) {
                    var ddd = System.Globalization.CultureInfo.GetCultureInfo(m_entity.ServerLanguage);
                    m_repItemServerLanguage.Items.Add(ddd.NativeName, ddd.Name, -1);
                }
            } catch (Exception) {
            }
            // Both views edit the same instance, so a change made in one view reaches the other
            // through that object.
            bindingSource.DataSource = m_entity;
            propertyGrid.SelectedObject = m_entity;
        }

        private void m_propertyGrid_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e) {
            // The grid raises this for its rows; only ServerLanguage gets the combo, and every
            // other row keeps its default editor.
            if (e.RowProperties.FieldName == "ServerLanguage") {
                e.RepositoryItem = m_repItemServerLanguage;
                e.Handled = true;
            }
        }

        public event EventHandler CustomizationShown;

        private void m_layout_ShowCustomization(object sender, EventArgs e) {
            if (CustomizationShown != null) {
                // Subscribers receive the customization form as sender, not the layout control.
                CustomizationShown(((DevExpress.XtraLayout.LayoutControl)sender).CustomizationForm, new EventArgs());
            }
        }

        protected override void OnLoad(EventArgs e) {
            // Runs before base.OnLoad, so it finishes before any Load event handlers run.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        public DevExpress.XtraLayout.LayoutControl LayoutControl {
            get { return m_layout; }
        }
        public void RestoreDefaultLayout2() {
            m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout() {
            return m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout) {
            m_layout.RestoreLayoutFromString(layout);
            // The grid is hosted inside the layout, so its rows are refreshed after the layout is
            // rebuilt.
            propertyGrid.RefreshRows();
        }

        public void SetCustomizationAllowed(bool allow) {
            m_layout.AllowCustomization = allow;
        }

        public void ToggleCustomizationForm() {
            // EnableCustomizationMode is read through the interface to decide whether to show or
            // hide the form.
            if (!((DevExpress.XtraLayout.ILayoutControl)m_layout).EnableCustomizationMode) {
                m_layout.ShowCustomizationForm();
            } else {
                m_layout.HideCustomizationForm();
            }
            propertyGrid.RefreshRows();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The BindingSource starts out typed as IntegritiObject, so the Binding property names
        /// resolve before a real entity is assigned.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            bindingSource = new BindingSource(components);
            m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            m_editName = new DevExpress.XtraEditors.TextEdit();
            propertyGrid = new SearchablePropertyGrid();
            m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)m_layout).BeginInit();
            m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_editActor.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editNotes.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)SiteIRHyperlinkEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutNotes).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutDateCreated).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutDateModified).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutActor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ItemForSite).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutProperties).BeginInit();
            SuspendLayout();
            // 
            // m_layout
            // 
            m_layout.Controls.Add(m_editActor);
            m_layout.Controls.Add(m_editDateModified);
            m_layout.Controls.Add(m_editDateCreated);
            m_layout.Controls.Add(m_editName);
            m_layout.Controls.Add(propertyGrid);
            m_layout.Controls.Add(m_editNotes);
            m_layout.Controls.Add(SiteIRHyperlinkEdit);
            m_layout.Dock = DockStyle.Fill;
            m_layout.IsPerformingLayoutOperation = false;
            m_layout.Location = new System.Drawing.Point(0, 0);
            m_layout.Margin = new Padding(4, 4, 4, 4);
            m_layout.Name = "m_layout";
            m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 331, 499, 479);
            m_layout.Root = layoutControlGroup1;
            m_layout.Size = new System.Drawing.Size(1215, 792);
            m_layout.TabIndex = 0;
            m_layout.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // m_editActor
            // 
            m_editActor.DataBindings.Add(new Binding("EditValue", bindingSource, "ModifiedBy", true));
            m_editActor.Location = new System.Drawing.Point(17, 166);
            m_editActor.Margin = new Padding(4, 4, 4, 4);
            m_editActor.Name = "m_editActor";
            m_editActor.Properties.ReadOnly = true;
            m_editActor.Size = new System.Drawing.Size(500, 26);
            m_editActor.StyleController = m_layout;
            m_editActor.TabIndex = 14;
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(IntegritiObject);
            // 
            // m_editDateModified
            // 
            m_editDateModified.DataBindings.Add(new Binding("EditValue", bindingSource, "ModifiedDate", true));
            m_editDateModified.EditValue = null;
            m_editDateModified.Location = new System.Drawing.Point(257, 221);
            m_editDateModified.Margin = new Padding(4, 4, 4, 4);
            m_editDateModified.Name = "m_editDateModified";
            m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            m_editDateModified.Properties.ReadOnly = true;
            m_editDateModified.Size = new System.Drawing.Size(260, 26);
            m_editDateModified.StyleController = m_layout;
            m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            m_editDateCreated.DataBindings.Add(new Binding("EditValue", bindingSource, "CreationDate", true));
            m_editDateCreated.EditValue = null;
            m_editDateCreated.Location = new System.Drawing.Point(17, 221);
            m_editDateCreated.Margin = new Padding(4, 4, 4, 4);
            m_editDateCreated.Name = "m_editDateCreated";
            m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            m_editDateCreated.Properties.ReadOnly = true;
            m_editDateCreated.Size = new System.Drawing.Size(234, 26);
            m_editDateCreated.StyleController = m_layout;
            m_editDateCreated.TabIndex = 12;
            // 
            // m_editName
            // 
            m_editName.DataBindings.Add(new Binding("EditValue", bindingSource, "Name", true));
            m_editName.Location = new System.Drawing.Point(17, 95);
            m_editName.Margin = new Padding(4, 4, 4, 4);
            m_editName.Name = "m_editName";
            m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_editName.Properties.Appearance.Options.UseFont = true;
            m_editName.Size = new System.Drawing.Size(500, 42);
            m_editName.StyleController = m_layout;
            m_editName.TabIndex = 11;
            // 
            // propertyGrid
            // 
            propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            propertyGrid.EnableContextMenu = false;
            propertyGrid.Location = new System.Drawing.Point(538, 40);
            propertyGrid.Margin = new Padding(6, 7, 6, 7);
            propertyGrid.MultiSelectEditMode = false;
            propertyGrid.Name = "m_propertyGrid";
            propertyGrid.ShowRootCategories = true;
            propertyGrid.Size = new System.Drawing.Size(660, 735);
            propertyGrid.TabIndex = 9;
            propertyGrid.CustomRepositoryEditor += new EventHandler<CustomRepositoryEditorEventArgs>(m_propertyGrid_CustomRepositoryEditor);
            // 
            // m_editNotes
            // 
            m_editNotes.DataBindings.Add(new Binding("EditValue", bindingSource, "Notes", true));
            m_editNotes.Location = new System.Drawing.Point(17, 276);
            m_editNotes.Margin = new Padding(4, 4, 4, 4);
            m_editNotes.Name = "m_editNotes";
            m_editNotes.Size = new System.Drawing.Size(500, 499);
            m_editNotes.StyleController = m_layout;
            m_editNotes.TabIndex = 8;
            // 
            // SiteIRHyperlinkEdit
            // 
            SiteIRHyperlinkEdit.DataBindings.Add(new Binding("EditValue", bindingSource, "Site", true));
            SiteIRHyperlinkEdit.Location = new System.Drawing.Point(17, 40);
            SiteIRHyperlinkEdit.Margin = new Padding(4, 4, 4, 4);
            SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            SiteIRHyperlinkEdit.Size = new System.Drawing.Size(500, 26);
            SiteIRHyperlinkEdit.StyleController = m_layout;
            SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.CustomizationFormText = IXLAVO.Util.TS.Translate("Main Layout Group");
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                splitterItem1,
                layoutName,
                layoutNotes,
                layoutDateCreated,
                layoutDateModified,
                layoutActor,
                ItemForSite,
                layoutProperties});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(1215, 792);
            layoutControlGroup1.Text = IXLAVO.Util.TS.Translate("Main Layout Group");
            layoutControlGroup1.TextVisible = false;
            // 
            // splitterItem1
            // 
            splitterItem1.AllowHotTrack = true;
            splitterItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem1");
            splitterItem1.Location = new System.Drawing.Point(506, 0);
            splitterItem1.Name = "splitterItem1";
            splitterItem1.Size = new System.Drawing.Size(15, 764);
            // 
            // layoutName
            // 
            layoutName.Control = m_editName;
            layoutName.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            layoutName.Location = new System.Drawing.Point(0, 55);
            layoutName.Name = "layoutName";
            layoutName.Size = new System.Drawing.Size(506, 71);
            layoutName.Text = IXLAVO.Util.TS.Translate("Name");
            layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            layoutName.TextSize = new System.Drawing.Size(117, 19);
            // 
            // layoutNotes
            // 
            layoutNotes.Control = m_editNotes;
            layoutNotes.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            layoutNotes.Location = new System.Drawing.Point(0, 236);
            layoutNotes.Name = "layoutNotes";
            layoutNotes.Size = new System.Drawing.Size(506, 528);
            layoutNotes.Text = IXLAVO.Util.TS.Translate("Notes");
            layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            layoutNotes.TextSize = new System.Drawing.Size(117, 19);
            // 
            // layoutDateCreated
            // 
            layoutDateCreated.Control = m_editDateCreated;
            layoutDateCreated.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            layoutDateCreated.Location = new System.Drawing.Point(0, 181);
            layoutDateCreated.Name = "layoutDateCreated";
            layoutDateCreated.Size = new System.Drawing.Size(240, 55);
            layoutDateCreated.Text = IXLAVO.Util.TS.Translate("Created");
            layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            layoutDateCreated.TextSize = new System.Drawing.Size(117, 19);
            // 
            // layoutDateModified
            // 
            layoutDateModified.Control = m_editDateModified;
            layoutDateModified.CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
            layoutDateModified.Location = new System.Drawing.Point(240, 181);
            layoutDateModified.Name = "layoutDateModified";
            layoutDateModified.Size = new System.Drawing.Size(266, 55);
            layoutDateModified.Text = IXLAVO.Util.TS.Translate("Modified");
            layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            layoutDateModified.TextSize = new System.Drawing.Size(117, 19);
            // 
            // layoutActor
            // 
            layoutActor.Control = m_editActor;
            layoutActor.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
            layoutActor.Location = new System.Drawing.Point(0, 126);
            layoutActor.Name = "layoutActor";
            layoutActor.Size = new System.Drawing.Size(506, 55);
            layoutActor.Text = IXLAVO.Util.TS.Translate("Last Changed By");
            layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            layoutActor.TextSize = new System.Drawing.Size(117, 19);
            // 
            // ItemForSite
            // 
            ItemForSite.Control = SiteIRHyperlinkEdit;
            ItemForSite.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            ItemForSite.Location = new System.Drawing.Point(0, 0);
            ItemForSite.Name = "ItemForSite";
            ItemForSite.Size = new System.Drawing.Size(506, 55);
            ItemForSite.Text = IXLAVO.Util.TS.Translate("Site");
            ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            ItemForSite.TextSize = new System.Drawing.Size(117, 19);
            // 
            // layoutProperties
            // 
            layoutProperties.Control = propertyGrid;
            layoutProperties.CustomizationFormText = IXLAVO.Util.TS.Translate("Properties");
            layoutProperties.Location = new System.Drawing.Point(521, 0);
            layoutProperties.Name = "layoutProperties";
            layoutProperties.Size = new System.Drawing.Size(666, 764);
            layoutProperties.Text = IXLAVO.Util.TS.Translate("Properties");
            layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
            layoutProperties.TextSize = new System.Drawing.Size(117, 19);
            // 
            // ServerInstanceEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_layout);
            Margin = new Padding(4, 4, 4, 4);
            Name = "EditServerInstance";
            Size = new System.Drawing.Size(1215, 792);
            ((System.ComponentModel.ISupportInitialize)m_layout).EndInit();
            m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_editActor.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editNotes.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)SiteIRHyperlinkEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutName).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutNotes).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutDateCreated).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutDateModified).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutActor).EndInit();
            ((System.ComponentModel.ISupportInitialize)ItemForSite).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutProperties).EndInit();
            ResumeLayout(false);
        }
    }
}
