/*
 * A user control that edits one schematic map group. Its bindingSource feeds the group's Site,
 * Name, Notes, ModifiedBy, CreationDate and ModifiedDate to the editors on the left, and the
 * nested map editor on the right receives the same group. RefreshNested gathers the group's maps
 * that have pending changes, GetLayoutOptions reports Dirty while any remain, and GetMarginOptions
 * saves them. For those two calls to reflect current edits, RefreshNested must run first. The
 * remaining public methods pass layout save, restore and customization through to the layout
 * control.
 */
namespace App.Schematics
{
    public class SchematicMapGroupEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// Filled only by RefreshNested. It is emptied there and after a successful save, and its
        /// count alone decides between Dirty and Clean.
        /// </summary>
        private System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.SchematicMap> m_modifiedMaps = new System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.SchematicMap>();

        public SchematicMapGroupEditor()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the layout, the nested editor's
            // property grid and bindingSource are created there.
            m_layoutBinder = new LayoutBinder(m_layout, m_ctlSchematicsMapGroupEditor.PropertyGrid, bindingSource);
            ((DevExpress.XtraLayout.LayoutControl)m_layout).ShowCustomization += new System.EventHandler(OnLayoutShowCustomization);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            ((DevExpress.XtraLayout.LayoutControl)m_layout).SetDefaultLayout();
            base.OnLoad(e);
        }

        public DevExpress.XtraLayout.LayoutControl LayoutControl { get => m_layout; }

        public event System.EventHandler CustomizationShown;

        private void OnLayoutShowCustomization(object sender, System.EventArgs e)
        {
            // Subscribers receive the customization form as sender, not this control.
            CustomizationShown?.Invoke(((DevExpress.XtraLayout.LayoutControl)sender).CustomizationForm, new System.EventArgs());
        }

        public void RestoreDefaultLayout2()
        {
            ((DevExpress.XtraLayout.LayoutControl)m_layout).RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
        }

        public void SetCustomizationAllowed(bool allow)
        {
            ((DevExpress.XtraLayout.LayoutControl)m_layout).AllowCustomization = allow;
        }

        public void ToggleCustomizationForm()
        {
            // Shows the form when customization mode is off and hides it when it is on, so
            // repeated calls alternate.
            if (!((DevExpress.XtraLayout.ILayoutControl)m_layout).EnableCustomizationMode)
            {
                ((DevExpress.XtraLayout.LayoutControl)m_layout).ShowCustomizationForm();
            }
            else
            {
                ((DevExpress.XtraLayout.LayoutControl)m_layout).HideCustomizationForm();
            }
        }

        private IXLAVO.Integriti.DbObjects.SchematicMapGroup m_mapGroup;

        public object DataSource
        {
            get
            {
                return m_mapGroup;
            }
            set
            {
                // The as cast turns a value of any other type into null, and that null is then
                // bound and passed to the nested editor.
                m_mapGroup = value as IXLAVO.Integriti.DbObjects.SchematicMapGroup;
                BindDataSource();
            }
        }

        private LayoutBinder m_layoutBinder;
        private IControlHighlighter m_highlighting;
        public IControlHighlighter HighLighting
        {
            get => m_highlighting;
            set => m_highlighting = value;
        }

        public void RefreshBindings()
        {
            // Passing false tells the binding source that only values changed, so bound editors
            // re-read the current group without rebuilding their property metadata.
            bindingSource.ResetBindings(false);
        }

        private void BindDataSource()
        {
            bindingSource.DataSource = m_mapGroup;
            m_ctlSchematicsMapGroupEditor.SetMapGroup(m_mapGroup);
        }

        public void RefreshNested()
        {
            m_ctlSchematicsMapGroupEditor.RefreshWorkspace();
            m_modifiedMaps.Clear();
            // Requires DataSource to hold a group first. For example, three refs with one pending
            // map leave one entry, so GetLayoutOptions returns Dirty.
            foreach (var groupRef in m_mapGroup.SchematicMapGroupRefs)
            {
                if (ClientContext.ClientSession.DataServices.HasPendingChanges(groupRef.SchematicMap))
                {
                    m_modifiedMaps.Add(groupRef.SchematicMap);
                }
            }
        }

        public ValidationOutcome GetLayoutOptions()
        {
            if (m_modifiedMaps.Count > 0)
            {
                return ValidationOutcome.Dirty;
            }
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            if (m_modifiedMaps.Count > 0)
            {
                using (new WaitFormScope(IXLAVO.Util.TS.Translate("Saving Schematic Maps"), IXLAVO.Util.TS.Translate("Saving Schematic Map Coordinates, Please Wait")))
                {
                    // The nested editor then reloads the just-saved maps while the wait form is
                    // still shown.
                    ClientContext.ClientSession.DataServices.SaveObjects(m_modifiedMaps, true);
                    m_ctlSchematicsMapGroupEditor.LoadMaps(m_modifiedMaps);
                }
                // Cleared only after the save returns. If SaveObjects throws, the list is kept and
                // the control still reports Dirty.
                m_modifiedMaps.Clear();
            }
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            // Nothing is held here to save, so this always reports Completed.
            return SaveResult.Completed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bindingSource;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;

        /// <summary>
        /// The designer-built layout stacks Site, Name, Last Changed By, Created beside Modified,
        /// and Notes in a left column. A collapsible splitter separates that column from the nested
        /// map editor. The date and actor editors are read-only.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            m_ctlSchematicsMapGroupEditor = new MapGroupEditor();
            m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            bindingSource = new System.Windows.Forms.BindingSource(components);
            m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            NameTextEdit = new DevExpress.XtraEditors.TextEdit();
            NotesMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            autoGeneratedGroup0 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            ItemForNotes = new DevExpress.XtraLayout.LayoutControlItem();
            ItemForName = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)m_layout).BeginInit();
            ((System.Windows.Forms.Control)m_layout).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editActor.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)SiteIRHyperlinkEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)NameTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)NotesMemoEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)autoGeneratedGroup0).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ItemForNotes).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ItemForName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).BeginInit();
            base.SuspendLayout();
            ((DevExpress.XtraLayout.LayoutControl)m_layout).AllowCustomization = false;
            ((System.Windows.Forms.Control)m_layout).Controls.Add(m_ctlSchematicsMapGroupEditor);
            ((System.Windows.Forms.Control)m_layout).Controls.Add(m_editDateModified);
            ((System.Windows.Forms.Control)m_layout).Controls.Add(m_editDateCreated);
            ((System.Windows.Forms.Control)m_layout).Controls.Add(m_editActor);
            ((System.Windows.Forms.Control)m_layout).Controls.Add(SiteIRHyperlinkEdit);
            ((System.Windows.Forms.Control)m_layout).Controls.Add(NameTextEdit);
            ((System.Windows.Forms.Control)m_layout).Controls.Add(NotesMemoEdit);
            ((System.Windows.Forms.Control)m_layout).Dock = System.Windows.Forms.DockStyle.Fill;
            m_layout.IsPerformingLayoutOperation = false;
            ((System.Windows.Forms.Control)m_layout).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)m_layout).Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            ((System.Windows.Forms.Control)m_layout).Name = "m_layout";
            ((DevExpress.XtraLayout.LayoutControl)m_layout).OptionsView.UseParentAutoScaleFactor = true;
            ((DevExpress.XtraLayout.LayoutControl)m_layout).Root = layoutControlGroup1;
            ((System.Windows.Forms.Control)m_layout).Size = new System.Drawing.Size(1850, 1063);
            ((System.Windows.Forms.Control)m_layout).TabIndex = 0;
            ((System.Windows.Forms.Control)m_layout).Text = IXLAVO.Util.TS.Translate("irDataLayoutControl1");
            ((System.Windows.Forms.Control)m_ctlSchematicsMapGroupEditor).Location = new System.Drawing.Point(387, 25);
            ((System.Windows.Forms.Control)m_ctlSchematicsMapGroupEditor).Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            ((System.Windows.Forms.Control)m_ctlSchematicsMapGroupEditor).Name = "m_ctlSchematicsMapGroupEditor";
            ((System.Windows.Forms.Control)m_ctlSchematicsMapGroupEditor).Size = new System.Drawing.Size(1438, 1013);
            ((System.Windows.Forms.Control)m_ctlSchematicsMapGroupEditor).TabIndex = 13;
            ((System.Windows.Forms.Control)m_editDateModified).DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSource, "ModifiedDate", true));
            ((DevExpress.XtraEditors.BaseEdit)m_editDateModified).EditValue = null;
            ((System.Windows.Forms.Control)m_editDateModified).Location = new System.Drawing.Point(195, 235);
            ((System.Windows.Forms.Control)m_editDateModified).Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            ((System.Windows.Forms.Control)m_editDateModified).Name = "m_editDateModified";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)m_editDateModified.Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)m_editDateModified.Properties.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            ((DevExpress.XtraEditors.Repository.RepositoryItem)m_editDateModified.Properties).ReadOnly = true;
            ((System.Windows.Forms.Control)m_editDateModified).Size = new System.Drawing.Size(171, 28);
            ((DevExpress.XtraEditors.BaseControl)m_editDateModified).StyleController = m_layout;
            ((System.Windows.Forms.Control)m_editDateModified).TabIndex = 11;
            bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.SchematicMapGroup);
            ((System.Windows.Forms.Control)m_editDateCreated).DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSource, "CreationDate", true));
            ((DevExpress.XtraEditors.BaseEdit)m_editDateCreated).EditValue = null;
            ((System.Windows.Forms.Control)m_editDateCreated).Location = new System.Drawing.Point(25, 235);
            ((System.Windows.Forms.Control)m_editDateCreated).Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            ((System.Windows.Forms.Control)m_editDateCreated).Name = "m_editDateCreated";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)m_editDateCreated.Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)m_editDateCreated.Properties.CalendarTimeProperties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            ((DevExpress.XtraEditors.Repository.RepositoryItem)m_editDateCreated.Properties).ReadOnly = true;
            ((System.Windows.Forms.Control)m_editDateCreated).Size = new System.Drawing.Size(164, 28);
            ((DevExpress.XtraEditors.BaseControl)m_editDateCreated).StyleController = m_layout;
            ((System.Windows.Forms.Control)m_editDateCreated).TabIndex = 10;
            ((System.Windows.Forms.Control)m_editActor).DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSource, "ModifiedBy", true));
            ((System.Windows.Forms.Control)m_editActor).Location = new System.Drawing.Point(25, 178);
            ((System.Windows.Forms.Control)m_editActor).Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            ((System.Windows.Forms.Control)m_editActor).Name = "m_editActor";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)m_editActor.Properties).ReadOnly = true;
            ((System.Windows.Forms.Control)m_editActor).Size = new System.Drawing.Size(341, 28);
            ((DevExpress.XtraEditors.BaseControl)m_editActor).StyleController = m_layout;
            ((System.Windows.Forms.Control)m_editActor).TabIndex = 9;
            ((System.Windows.Forms.Control)SiteIRHyperlinkEdit).DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSource, "Site", true));
            ((System.Windows.Forms.Control)SiteIRHyperlinkEdit).Location = new System.Drawing.Point(25, 48);
            ((System.Windows.Forms.Control)SiteIRHyperlinkEdit).Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            ((System.Windows.Forms.Control)SiteIRHyperlinkEdit).Name = "SiteIRHyperlinkEdit";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)SiteIRHyperlinkEdit.Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            ((DevExpress.XtraEditors.Repository.RepositoryItem)SiteIRHyperlinkEdit.Properties).ReadOnly = false;
            ((System.Windows.Forms.Control)SiteIRHyperlinkEdit).Size = new System.Drawing.Size(341, 28);
            ((DevExpress.XtraEditors.BaseControl)SiteIRHyperlinkEdit).StyleController = m_layout;
            ((System.Windows.Forms.Control)SiteIRHyperlinkEdit).TabIndex = 8;
            ((System.Windows.Forms.Control)NameTextEdit).DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSource, "Name", true));
            ((System.Windows.Forms.Control)NameTextEdit).Location = new System.Drawing.Point(25, 105);
            ((System.Windows.Forms.Control)NameTextEdit).Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            ((System.Windows.Forms.Control)NameTextEdit).Name = "NameTextEdit";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)NameTextEdit.Properties).Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F);
            ((DevExpress.XtraEditors.Repository.RepositoryItem)NameTextEdit.Properties).Appearance.Options.UseFont = true;
            ((System.Windows.Forms.Control)NameTextEdit).Size = new System.Drawing.Size(341, 44);
            ((DevExpress.XtraEditors.BaseControl)NameTextEdit).StyleController = m_layout;
            ((System.Windows.Forms.Control)NameTextEdit).TabIndex = 5;
            ((System.Windows.Forms.Control)NotesMemoEdit).DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSource, "Notes", true));
            ((System.Windows.Forms.Control)NotesMemoEdit).Location = new System.Drawing.Point(25, 292);
            ((System.Windows.Forms.Control)NotesMemoEdit).Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            ((System.Windows.Forms.Control)NotesMemoEdit).Name = "NotesMemoEdit";
            ((System.Windows.Forms.Control)NotesMemoEdit).Size = new System.Drawing.Size(341, 746);
            ((DevExpress.XtraEditors.BaseControl)NotesMemoEdit).StyleController = m_layout;
            ((System.Windows.Forms.Control)NotesMemoEdit).TabIndex = 6;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup1).CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup1");
            ((DevExpress.XtraLayout.LayoutGroup)layoutControlGroup1).EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            ((DevExpress.XtraLayout.Utils.BaseItemCollection)layoutControlGroup1.Items).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            autoGeneratedGroup0});
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup1).Name = "layoutControlGroup1";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup1).Size = new System.Drawing.Size(1850, 1063);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup1).TextVisible = false;
            ((DevExpress.XtraLayout.LayoutGroup)autoGeneratedGroup0).AllowDrawBackground = false;
            ((DevExpress.XtraLayout.BaseLayoutItem)autoGeneratedGroup0).CustomizationFormText = IXLAVO.Util.TS.Translate("autoGeneratedGroup0");
            ((DevExpress.XtraLayout.Utils.BaseItemCollection)autoGeneratedGroup0.Items).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlGroup3});
            ((DevExpress.XtraLayout.BaseLayoutItem)autoGeneratedGroup0).Location = new System.Drawing.Point(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)autoGeneratedGroup0).Name = "autoGeneratedGroup0";
            ((DevExpress.XtraLayout.BaseLayoutItem)autoGeneratedGroup0).Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)autoGeneratedGroup0).Size = new System.Drawing.Size(1822, 1035);
            ((DevExpress.XtraLayout.BaseLayoutItem)autoGeneratedGroup0).TextVisible = false;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup3).CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup3");
            ((DevExpress.XtraLayout.Utils.BaseItemCollection)layoutControlGroup3.Items).AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            ItemForNotes,
            ItemForName,
            layoutControlItem2,
            layoutControlItem3,
            layoutControlItem4,
            layoutControlItem5,
            layoutControlItem1,
            splitterItem1});
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup3).Location = new System.Drawing.Point(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup3).Name = "layoutControlGroup3";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup3).Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup3).Size = new System.Drawing.Size(1814, 1027);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlGroup3).TextVisible = false;
            ItemForNotes.Control = NotesMemoEdit;
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForNotes).CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForNotes).Location = new System.Drawing.Point(0, 244);
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForNotes).MinSize = new System.Drawing.Size(123, 53);
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForNotes).Name = "ItemForNotes";
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForNotes).Size = new System.Drawing.Size(347, 775);
            ItemForNotes.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForNotes).Text = IXLAVO.Util.TS.Translate("Notes");
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForNotes).TextLocation = DevExpress.Utils.Locations.Top;
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForNotes).TextSize = new System.Drawing.Size(117, 19);
            ItemForName.Control = NameTextEdit;
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForName).CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForName).Location = new System.Drawing.Point(0, 57);
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForName).MaxSize = new System.Drawing.Size(0, 107);
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForName).MinSize = new System.Drawing.Size(123, 73);
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForName).Name = "ItemForName";
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForName).Size = new System.Drawing.Size(347, 73);
            ItemForName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForName).Text = IXLAVO.Util.TS.Translate("Name");
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForName).TextLocation = DevExpress.Utils.Locations.Top;
            ((DevExpress.XtraLayout.BaseLayoutItem)ItemForName).TextSize = new System.Drawing.Size(117, 19);
            layoutControlItem2.Control = SiteIRHyperlinkEdit;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem2).CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem2).Location = new System.Drawing.Point(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem2).Name = "layoutControlItem2";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem2).Size = new System.Drawing.Size(347, 57);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem2).Text = IXLAVO.Util.TS.Translate("Site");
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem2).TextLocation = DevExpress.Utils.Locations.Top;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem2).TextSize = new System.Drawing.Size(117, 19);
            layoutControlItem3.Control = m_editActor;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).Location = new System.Drawing.Point(0, 130);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).Name = "layoutControlItem3";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).Size = new System.Drawing.Size(347, 57);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).Text = IXLAVO.Util.TS.Translate("Last Changed By");
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).TextLocation = DevExpress.Utils.Locations.Top;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem3).TextSize = new System.Drawing.Size(117, 19);
            layoutControlItem4.Control = m_editDateCreated;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).Location = new System.Drawing.Point(0, 187);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).Name = "layoutControlItem4";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).Size = new System.Drawing.Size(170, 57);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).Text = IXLAVO.Util.TS.Translate("Created");
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).TextLocation = DevExpress.Utils.Locations.Top;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem4).TextSize = new System.Drawing.Size(117, 19);
            layoutControlItem5.Control = m_editDateModified;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).Location = new System.Drawing.Point(170, 187);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).Name = "layoutControlItem5";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).Size = new System.Drawing.Size(177, 57);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).Text = IXLAVO.Util.TS.Translate("Modified");
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).TextLocation = DevExpress.Utils.Locations.Top;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem5).TextSize = new System.Drawing.Size(117, 19);
            layoutControlItem1.Control = m_ctlSchematicsMapGroupEditor;
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem1).Location = new System.Drawing.Point(362, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem1).Name = "layoutControlItem1";
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem1).Size = new System.Drawing.Size(1444, 1019);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem1).TextSize = new System.Drawing.Size(0, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)layoutControlItem1).TextVisible = false;
            ((DevExpress.XtraLayout.LayoutControlItem)splitterItem1).AllowHotTrack = true;
            splitterItem1.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            ((DevExpress.XtraLayout.BaseLayoutItem)splitterItem1).Location = new System.Drawing.Point(347, 0);
            ((DevExpress.XtraLayout.BaseLayoutItem)splitterItem1).Name = "splitterItem1";
            ((DevExpress.XtraLayout.BaseLayoutItem)splitterItem1).Size = new System.Drawing.Size(15, 1019);
            base.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(m_layout);
            base.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            base.Name = "EditSchematicMapGroup";
            base.Size = new System.Drawing.Size(1850, 1063);
            ((System.ComponentModel.ISupportInitialize)m_layout).EndInit();
            ((System.Windows.Forms.Control)m_layout).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateModified.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editDateCreated.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editActor.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)SiteIRHyperlinkEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)NameTextEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)NotesMemoEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)autoGeneratedGroup0).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
            ((System.ComponentModel.ISupportInitialize)ItemForNotes).EndInit();
            ((System.ComponentModel.ISupportInitialize)ItemForName).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).EndInit();
            base.ResumeLayout(false);
        }

        private MapGroupEditor m_ctlSchematicsMapGroupEditor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraEditors.TextEdit NameTextEdit;
        private DevExpress.XtraEditors.MemoEdit NotesMemoEdit;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup autoGeneratedGroup0;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem ItemForNotes;
        private DevExpress.XtraLayout.LayoutControlItem ItemForName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
    }
}
