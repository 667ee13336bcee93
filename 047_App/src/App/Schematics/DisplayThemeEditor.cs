/*
 * Edits one DisplayTheme inside a DevExpress layout. A binding source feeds the name, site, notes,
 * dates, target type and enabled flag to bound editors. Setting DataSource also hands the same
 * theme object to the rule editor and the property grid. Choosing a target type passes that Type
 * to the rule editor. GetLayoutOptions reports whether the theme has real unsaved changes, and a
 * rule value that differs only as an enum versus its underlying number counts as unchanged. Before
 * that check, and in GetMarginOptions, every managed dock panel is told to refresh its active
 * display theme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;

namespace App.Schematics
{
    public class DisplayThemeEditor : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// Theme being edited. It starts null, so DataSource must be assigned before
        /// GetLayoutOptions runs. Once assigned it is never null, because the setter substitutes a
        /// new DisplayTheme.
        /// </summary>
        private DisplayTheme m_theme = null;
        private LayoutBinder m_layoutBinder;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource baseBindingSource;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboTargetType;
        private DevExpress.XtraLayout.LayoutControlItem LayoutTargetType;
        private DisplayThemeRuleEditor ctlEditDisplayThemeRule1;
        private DevExpress.XtraLayout.LayoutControlItem LayoutThemeRules;
        private DevExpress.XtraEditors.MemoEdit memoDescription;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private SearchablePropertyGrid propertyGrid;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.CheckEdit chkEnabled;
        private DevExpress.XtraLayout.LayoutControlItem ItemEnabled;

        public DisplayThemeEditor()
        {
            InitializeComponent();
            // Links the layout, property grid and binding source; it must follow
            // InitializeComponent because those controls exist only after it.
            m_layoutBinder = new LayoutBinder(m_layout, propertyGrid, baseBindingSource);
            // ShowCustomization is routed to a handler that re-raises it as CustomizationShown.
            m_layout.ShowCustomization += new EventHandler(LayoutControlCloseCustomization);
            ActionHelpers.PopulateEntityItems(cboTargetType.Properties, ModifyItemEnum.All, new List<Type>() { typeof(ReviewJoinEntities) }, true);
            memoDescription.Text = TS.Translate("Enter Rules above to set the colour theme for rows of the selected type that match the rule.\r\nIf multiple rules match a row, the first matching rule will be used.\r\nIf no rules match the row then the default colour scheme will be used.\r\nThe Display Theme with the lowest preference value for each Type will be used by default.");
        }

        public IControlHighlighter HighLighting { get; set; }

        public void RefreshBindings()
        {
            baseBindingSource.ResetBindings(false);
        }

        public object DataSource
        {
            get
            {
                return m_theme;
            }
            set
            {
                // Any value that is not a DisplayTheme, null included, leaves the editor on a
                // fresh DisplayTheme rather than an empty binding.
                m_theme = value as DisplayTheme;
                if (m_theme == null)
                    m_theme = new DisplayTheme();
                ApplyDisplayTheme();
            }
        }

        /// <summary>
        /// Pushes m_theme to each part of the editor: highlighting (only when HighLighting is set),
        /// the binding source, the property grid and the rule editor. The target type can be
        /// changed only while ORMUtilities.IsNew reports the theme as new, and a theme with no
        /// target type is given Review.
        /// </summary>
        protected virtual void ApplyDisplayTheme()
        {
            var controls = m_layout.Controls.Cast<Control>();

            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(controls);
                propertyGrid.HighLighting = HighLighting;
            }
                

            baseBindingSource.DataSource = m_theme;

            propertyGrid.SelectedObject = m_theme;
            ctlEditDisplayThemeRule1.DisplayTheme = m_theme;
            cboTargetType.ReadOnly = !ORMUtilities.IsNew(m_theme);
            if(m_theme.TargetType == null)
            {
                m_theme.TargetType = typeof(Review);
            }
        }


        public event EventHandler CustomizationShown;
        private void LayoutControlCloseCustomization(object sender, EventArgs e)
        {
            // The customization form of the sending layout control is passed as the sender, so
            // subscribers receive the form rather than the layout.
            if (CustomizationShown != null)
                CustomizationShown((sender as DevExpress.XtraLayout.LayoutControl).CustomizationForm, new EventArgs());
        }
        protected override void OnLoad(EventArgs e)
        {
            // Records the designer layout as the default before the base load, so
            // RestoreDefaultLayout2 can return to it after the user customizes.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }
        public DevExpress.XtraLayout.LayoutControl LayoutControl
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
        public void LoadLayout(string layoutXml)
        {
            m_layout.RestoreLayoutFromString(layoutXml);
        }

        public void SetCustomizationAllowed(bool enabled)
        {
            m_layout.AllowCustomization = enabled;
        }

        public void ToggleCustomizationForm()
        {
            // Shows the form while customization mode is off and hides it while on, so repeated
            // calls alternate.
            if (!((DevExpress.XtraLayout.ILayoutControl)m_layout).EnableCustomizationMode)
                m_layout.ShowCustomizationForm();
            else
                m_layout.HideCustomizationForm();
        }

        private void cboTargetType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = cboTargetType.SelectedItem as ImageComboBoxItem;
            // The rule editor is given the selected type so its rules are written against that
            // type. With no item selected, or a Value that is not a Type, it is given null.
            ctlEditDisplayThemeRule1.EntityType = (item?.Value as Type);
        }

        public void RefreshNested()
        {
        }

        /// <summary>
        /// Returns Dirty or NoChanges for the bound theme, settling the broad cases before
        /// inspecting individual rules.
        /// </summary>
        public ValidationOutcome GetLayoutOptions()
        {
            // Dock panels refresh their active theme before the change check, whatever the
            // outcome.
            UpdateDockPanels();
            EntityChange mc = (this.DataSource as DBObject).GetChanges() as EntityChange;
            if (mc == null || !mc.HasChanges)
            {
                return ValidationOutcome.NoChanges;
            }
            // A change to any property other than the rule collection makes the theme dirty at
            // once.
            if (mc.Changes.Any(x => !x.PropertyName.Equals(nameof(DisplayTheme.DisplayRules))))
                return ValidationOutcome.Dirty;
            
            // Adding or removing a rule is dirty; edits inside existing rules fall through to the
            // per-rule loop.
            if (mc.Changes.Any(x => x.PropertyName.Equals("DisplayRules") && x.Value is CollectionChange && (x.Value as CollectionChange).Changes.Any(cc => cc.ChangeType == CollectionChangeType.Add|| cc.ChangeType == CollectionChangeType.Removed)))
                return ValidationOutcome.Dirty;

            foreach (DisplayThemeRule r in m_theme.DisplayRules.Where(x => x.GetChanges().HasChanges)) // if the propertyvalue is an enum, we need to go deeper...
            {
                // A null or non-enum value cannot be normalised, so any recorded change on such a
                // rule counts.
                if (r.PropertyValue == null || !r.PropertyValue.GetType().IsEnum)
                    return ValidationOutcome.Dirty;

                object origEnumValue = r.PropertyValue;

                // Example: the stored value is 2 and the current value is the enum member whose
                // underlying value is 2. Writing the integer 2 back leaves no recorded change, so
                // the rule passes. Any other changed property on the rule still shows up here.
                r.PropertyValue = Convert.ChangeType(origEnumValue, origEnumValue.GetType().GetEnumUnderlyingType());
                bool realChanges = false;
                if (r.GetChanges().HasChanges)
                    realChanges = true;

                // The enum value is restored whatever the result, so the check leaves the rule as
                // the user edited it.
                r.PropertyValue = origEnumValue;

                if (realChanges)
                    return ValidationOutcome.Dirty;

            }
            // Reached when every changed rule differed only as enum versus its numeric form.
            return ValidationOutcome.NoChanges;

        }

        /// <summary>
        /// Refreshes dock panels, then reports completion; GetPaddingOptions completes without that
        /// refresh.
        /// </summary>
        public SaveResult GetMarginOptions()
        {
            UpdateDockPanels();
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }

        public void UpdateDockPanels()
        {
            // Each ManagedDockPanel under the shared client manager re-reads its active display
            // theme, so open panels reflect the edited theme.
            var managedPanels = DockManagerExtensions.EnumeratePanels<ManagedDockPanel>(ClientMetadataHolder.Instance.Manager, null);
            foreach (var panel in managedPanels)
            {
                panel.UpdateActiveDisplayTheme();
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

        #region Component Designer generated code

        /// <summary>
        /// Each field editor binds to a DisplayTheme property through baseBindingSource, and the
        /// rule editor binds its DataSource to DisplayRulesOrdered. The created, modified,
        /// last-changed-by and description editors are read-only, and cboTargetType's
        /// SelectedIndexChanged feeds the rule editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.baseBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.chkEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.propertyGrid = new SearchablePropertyGrid();
            this.memoDescription = new DevExpress.XtraEditors.MemoEdit();
            this.ctlEditDisplayThemeRule1 = new DisplayThemeRuleEditor();
            this.cboTargetType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutTargetType = new DevExpress.XtraLayout.LayoutControlItem();
            this.LayoutThemeRules = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemEnabled = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.baseBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTargetType.Properties)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.LayoutTargetType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutThemeRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemEnabled)).BeginInit();
            this.SuspendLayout();
            // 
            // baseBindingSource
            // 
            this.baseBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.DisplayTheme);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.chkEnabled);
            this.m_layout.Controls.Add(this.propertyGrid);
            this.m_layout.Controls.Add(this.memoDescription);
            this.m_layout.Controls.Add(this.ctlEditDisplayThemeRule1);
            this.m_layout.Controls.Add(this.cboTargetType);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 331, 499, 479);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(1071, 576);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // chkEnabled
            // 
            this.chkEnabled.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.baseBindingSource, "Enabled", true));
            this.chkEnabled.Location = new System.Drawing.Point(12, 182);
            this.chkEnabled.Margin = new System.Windows.Forms.Padding(2);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Properties.Caption = TS.Translate("Enabled");
            this.chkEnabled.Size = new System.Drawing.Size(233, 20);
            this.chkEnabled.StyleController = this.m_layout;
            this.chkEnabled.TabIndex = 23;
            // 
            // propertyGrid
            // 
            this.propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Default;
            this.propertyGrid.EditingValue = null;
            this.propertyGrid.EnableContextMenu = true;
            this.propertyGrid.HighLighting = null;
            this.propertyGrid.Location = new System.Drawing.Point(249, 350);
            this.propertyGrid.Margin = new System.Windows.Forms.Padding(4);
            this.propertyGrid.MultiSelectEditMode = false;
            this.propertyGrid.Name = "m_propertyGrid";
            this.propertyGrid.SelectedObject = null;
            this.propertyGrid.SelectedObjects = new object[0];
            this.propertyGrid.ShowRootCategories = true;
            this.propertyGrid.Size = new System.Drawing.Size(810, 214);
            this.propertyGrid.TabIndex = 22;
            // 
            // memoDescription
            // 
            this.memoDescription.Location = new System.Drawing.Point(249, 290);
            this.memoDescription.Name = "memoDescription";
            this.memoDescription.Properties.ReadOnly = true;
            this.memoDescription.Size = new System.Drawing.Size(810, 56);
            this.memoDescription.StyleController = this.m_layout;
            this.memoDescription.TabIndex = 21;
            // 
            // ctlEditDisplayThemeRule1
            // 
            this.ctlEditDisplayThemeRule1.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.baseBindingSource, "DisplayRulesOrdered", true));
            this.ctlEditDisplayThemeRule1.DisplayTheme = null;
            this.ctlEditDisplayThemeRule1.Location = new System.Drawing.Point(259, 28);
            this.ctlEditDisplayThemeRule1.Margin = new System.Windows.Forms.Padding(4);
            this.ctlEditDisplayThemeRule1.Name = "ctlEditDisplayThemeRule1";
            this.ctlEditDisplayThemeRule1.Size = new System.Drawing.Size(800, 248);
            this.ctlEditDisplayThemeRule1.TabIndex = 19;
            // 
            // cboTargetType
            // 
            this.cboTargetType.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.baseBindingSource, "TargetType", true));
            this.cboTargetType.Location = new System.Drawing.Point(12, 222);
            this.cboTargetType.Name = "cboTargetType";
            this.cboTargetType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboTargetType.Size = new System.Drawing.Size(233, 20);
            this.cboTargetType.StyleController = this.m_layout;
            this.cboTargetType.TabIndex = 17;
            this.cboTargetType.SelectedIndexChanged += new System.EventHandler(this.cboTargetType_SelectedIndexChanged);
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.baseBindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(12, 118);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(233, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 14;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.baseBindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(126, 158);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(119, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.baseBindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(12, 158);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(110, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.baseBindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(12, 68);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(233, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.baseBindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(12, 262);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(233, 302);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.baseBindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(12, 28);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(233, 20);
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
            this.LayoutTargetType,
            this.LayoutThemeRules,
            this.layoutControlItem1,
            this.splitterItem2,
            this.layoutControlItem2,
            this.ItemEnabled});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1071, 576);
            this.Root.Text = TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(237, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 268);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 40);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(237, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 234);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(237, 322);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 130);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(114, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(114, 130);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(123, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 90);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(237, 40);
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
            this.ItemForSite.Size = new System.Drawing.Size(237, 40);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // LayoutTargetType
            // 
            this.LayoutTargetType.Control = this.cboTargetType;
            this.LayoutTargetType.Location = new System.Drawing.Point(0, 194);
            this.LayoutTargetType.Name = "LayoutTargetType";
            this.LayoutTargetType.Size = new System.Drawing.Size(237, 40);
            this.LayoutTargetType.Text = TS.Translate("Target Type");
            this.LayoutTargetType.TextLocation = DevExpress.Utils.Locations.Top;
            this.LayoutTargetType.TextSize = new System.Drawing.Size(81, 13);
            // 
            // LayoutThemeRules
            // 
            this.LayoutThemeRules.Control = this.ctlEditDisplayThemeRule1;
            this.LayoutThemeRules.Location = new System.Drawing.Point(247, 0);
            this.LayoutThemeRules.Name = "LayoutThemeRules";
            this.LayoutThemeRules.Size = new System.Drawing.Size(804, 268);
            this.LayoutThemeRules.Text = TS.Translate("Rules");
            this.LayoutThemeRules.TextLocation = DevExpress.Utils.Locations.Top;
            this.LayoutThemeRules.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.memoDescription;
            this.layoutControlItem1.Location = new System.Drawing.Point(237, 278);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(814, 60);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Location = new System.Drawing.Point(237, 268);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(814, 10);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.propertyGrid;
            this.layoutControlItem2.Location = new System.Drawing.Point(237, 338);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(814, 218);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // ItemEnabled
            // 
            this.ItemEnabled.Control = this.chkEnabled;
            this.ItemEnabled.Location = new System.Drawing.Point(0, 170);
            this.ItemEnabled.Name = "ItemEnabled";
            this.ItemEnabled.Size = new System.Drawing.Size(237, 24);
            this.ItemEnabled.Text = TS.Translate("Enabled");
            this.ItemEnabled.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemEnabled.TextSize = new System.Drawing.Size(0, 0);
            this.ItemEnabled.TextVisible = false;
            // 
            // EditDisplayTheme
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditDisplayTheme";
            this.Size = new System.Drawing.Size(1071, 576);
            ((System.ComponentModel.ISupportInitialize)(this.baseBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTargetType.Properties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.LayoutTargetType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutThemeRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemEnabled)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
