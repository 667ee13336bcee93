/*
 * Edits one report definition in a two-pane layout. The left pane and the report-type combo are
 * bound to the report through a binding source. The right pane hosts a sub-editor that is picked
 * by report type, created by reflection and given the report's Configuration. Setting DataSource
 * or changing the type combo runs RefreshEditor, which rebinds, picks the sub-editor type and
 * swaps or reuses the panel. Margin, padding, layout and nested-refresh calls go to that
 * sub-editor when it implements IHighlightable; otherwise they return a default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Util;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

using IXLAVO.Integriti.DbObjects.Reports;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Common.Licensing;
using DevExpress.Utils;

namespace App.Schematics
{
    public class EditReportDefinition : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, IHighlightable
    {
        /// <summary>
        /// These three fields hold the same sub-editor instance as Control, IDataSourceEditor and
        /// IHighlightable. RefreshEditor sets and clears them together. m_richTextProvider stays
        /// null when the sub-editor does not implement IHighlightable.
        /// </summary>
        Control m_formDynamicSubType;
        IDataSourceEditor m_reportSubTypeEditor;
        IHighlightable m_richTextProvider;
        ReportDefinition m_dataReport;
        IControlHighlighter m_HighLighting;

        private IContainer components;
        private IRDataLayoutControl m_layout;
        private LayoutControlGroup Root;
        private MemoEdit m_editNotes;
        private BindingSource bindingSource_ReportDefinition;
        private LayoutControlItem layoutNotes;
        private TextEdit m_editName;
        private LayoutControlItem layoutName;
        private IRHyperlinkEdit m_editActor;
        private DateEdit m_editDateModified;
        private DateEdit m_editDateCreated;
        private LayoutControlItem layoutActor;
        private LayoutControlItem layoutDateCreated;
        private LayoutControlItem layoutDateModified;
        private IRHyperlinkEdit SiteIRHyperlinkEdit;
        private LayoutControlItem layoutSite;
        private SplitterItem splitterItem1;
        private ImageComboBoxEdit m_editReportType;
        private LayoutControlItem layoutReportType;
        private LayoutControlGroup layoutControlGroup1;
        private SimpleButton btnEditReport;
        private LayoutControlItem layoutControlItem1;
        private XtraUserControl xtraUserControl1;
        private LayoutControlItem layoutReportEditor;

        public event EventHandler CustomizationShown;
        /// <summary>
        /// Subscribers get the layout's customization form as the sender, not the layout control or
        /// this control.
        /// </summary>
        private void m_layout_ShowCustomization(object sender, EventArgs e)
        {
            if (CustomizationShown != null)
                CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        public EditReportDefinition()
        {
            InitializeComponent();

            // The predicate accepts every value, so the combo lists all ReportTypes members.
            ActionHelpers.PopulateEnumItems<ReportTypes>(m_editReportType.Properties, x => true);
            this.m_layout.ShowCustomization += new System.EventHandler(this.m_layout_ShowCustomization);
        }

        /// <summary>
        /// Any value that is not a ReportDefinition, including null, is stored as null.
        /// RefreshEditor then unbinds the fields, disables the designer button and returns before
        /// touching the sub-editor panel.
        /// </summary>
        public Object DataSource
        {
            get { return m_dataReport; }
            set
            {
                m_dataReport = value as ReportDefinition;
                RefreshEditor();
            }
        }

        public IControlHighlighter HighLighting
        {
            get { return m_HighLighting; }
            set { m_HighLighting = value; }
        }

        /// <summary>
        /// Passing false rereads the current values without signalling a schema change.
        /// </summary>
        public void ResetReportBindings()
        {
            bindingSource_ReportDefinition.ResetBindings(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            this.m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        protected virtual void RefreshEditor()
        {
            bindingSource_ReportDefinition.DataSource = m_dataReport;
            // The null-conditional yields false for a null report, so the designer opens only for
            // a report that has a Configuration.
            btnEditReport.Enabled = (m_dataReport?.Configuration != null);

            if (m_dataReport == null)
                return;

            Type reportSubTypeEditor = GetReportSubTypeEditor();
            // With no matching editor or no configuration, any previous panel is taken out and
            // the editor and rich-text provider fields are cleared, so a later change back to a
            // mapped type builds a fresh panel.
            if (reportSubTypeEditor == null || m_dataReport.Configuration == null)
            {
                if (m_formDynamicSubType != null)
                {
                    layoutReportEditor.Control.Controls.Remove(m_formDynamicSubType);
                    m_formDynamicSubType = null;
                    m_reportSubTypeEditor = null;
                    m_richTextProvider = null;
                }
                return;
            }

            // IsInstanceOfType returns false for a null field, so the first call always builds a
            // panel. A same-type switch reuses the panel. For example, FilteredData to XReference
            // both map to FilteredReportEditor, so only DataSource is reassigned.
            if (!reportSubTypeEditor.IsInstanceOfType(m_reportSubTypeEditor))
            {
                if (m_formDynamicSubType != null)
                    layoutReportEditor.Control.Controls.Remove(m_formDynamicSubType);

                // The mapped type needs a public parameterless constructor and must be both a
                // Control and an IDataSourceEditor. Otherwise the instantiation or the cast
                // throws.
                m_formDynamicSubType = (Control)Activator.CreateInstance(reportSubTypeEditor);
                m_reportSubTypeEditor = (IDataSourceEditor)m_formDynamicSubType;
                m_richTextProvider = m_reportSubTypeEditor as IHighlightable;

                m_formDynamicSubType.Dock = DockStyle.Fill;

                layoutReportEditor.Control.Controls.Add(m_formDynamicSubType);
            }
            // The Configuration is reassigned on every refresh, even when the panel was reused, so
            // the sub-editor always shows the current report.
            m_reportSubTypeEditor.DataSource = m_dataReport.Configuration;
        }

        /// <summary>
        /// Called only after RefreshEditor has checked that m_dataReport is not null. Several
        /// report types share one editor type. Any type not listed returns null, and RefreshEditor
        /// treats that as "no sub-editor".
        /// </summary>
        private Type GetReportSubTypeEditor()
        {
            switch (m_dataReport.ReportType)
            {
                case ReportTypes.FilteredData:
                    return typeof(FilteredReportEditor);
                case ReportTypes.XReference:
                    return typeof(FilteredReportEditor);

                case ReportTypes.TimeOnSite:
                    return typeof(TimeOnSiteReportEditor);

                case ReportTypes.UserAccess:
                    return typeof(UserAccessReportControl);

                case ReportTypes.Muster:
                    return typeof(MusterReportEditor);

                case ReportTypes.UserPermissions:
                    return typeof(PermissionsReportEditor);
                case ReportTypes.EntityPermissions:
                    return typeof(PermissionsReportEditor);
                case ReportTypes.PermissionGroupPermissions:
                    return typeof(PermissionsReportEditor);

                case ReportTypes.Audit:
                    return typeof(AuditReportEditor);

                case ReportTypes.AlarmReporting:
                    return typeof(CommissioningReportEditor);

                case ReportTypes.CardHistory:
                    return typeof(CardHistoryReportEditor);
                case ReportTypes.AdvancedCustomReport:
                    return typeof(AdvancedCustomReportEditor);
                case ReportTypes.ListContentsReport:
                    return typeof(ListContentsReportEditor);
                case ReportTypes.ContactTrace:
                    return typeof(EditGenericIntegritiObject);
            }
            return null;
        }

        /// <summary>
        /// This also fires when the binding pushes a value into the combo. Null reports and
        /// non-ReportTypes values, such as a cleared combo, are ignored. The value is written
        /// straight to the report so GetReportSubTypeEditor sees the new type before the binding
        /// commits it.
        /// </summary>
        private void m_editReportType_EditValueChanged(object sender, EventArgs e)
        {
            if (m_dataReport == null || !(m_editReportType.EditValue is ReportTypes))
                return;

            m_dataReport.ReportType = (ReportTypes)m_editReportType.EditValue;

            RefreshEditor();
        }

        /// <summary>
        /// The wait form stays up until Show returns and the using block disposes the scope. The
        /// designer opens owned by the application's main form.
        /// </summary>
        private void btnEditReport_Click(object sender, EventArgs e)
        {
            using (new WaitFormScope(TS.TranslateFS("Loading Report Designer"), TS.Translate("Initializing Report Designer")))
            {
                IReportDesigner reportDesigner = ReportDesignerLoader.CreateReportDesigner();
                reportDesigner.OpenReport(m_dataReport);
                reportDesigner.Show(ClientMetadataHolder.Instance.MainForm);
            }
        }

        /// <summary>
        /// The licence check only warns. It does not stop the call, and the sub-editor's result is
        /// still returned. With no sub-editor that implements IHighlightable, the result is
        /// Completed.
        /// </summary>
        public SaveResult GetMarginOptions()
        {
            if (!global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.AdvancedReports))
                MessageBox.Show("Advanced Reports is a separately licensed feature. Report Definitions can be saved and viewed, but you will not be able to execute them.",
                    TS.Translate("Unlicensed Feature"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

            if (m_richTextProvider == null)
                return SaveResult.Completed;
            return m_richTextProvider.GetMarginOptions();
        }

        public void RefreshNested()
        {
            if (m_richTextProvider != null)
                m_richTextProvider.RefreshNested();
        }

        /// <summary>
        /// Returns Clean when there is no IHighlightable sub-editor; otherwise passes the
        /// sub-editor's result through unchanged.
        /// </summary>
        public ValidationOutcome GetLayoutOptions()
        {
            if (m_richTextProvider == null)
                return ValidationOutcome.Clean;
            return m_richTextProvider.GetLayoutOptions();
        }

        /// <summary>
        /// Same pattern as GetMarginOptions, without the licence warning: Completed when there is
        /// no provider.
        /// </summary>
        public SaveResult GetPaddingOptions()
        {
            if (m_richTextProvider == null)
                return SaveResult.Completed;
            return m_richTextProvider.GetPaddingOptions();
        }

        /// <summary>
        /// Only the designer components container is disposed here. The hosted sub-editor is a
        /// child control and goes with the control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The binding source starts with the ReportDefinition type, which gives the bindings a
        /// schema before any report is assigned. The report-type combo is bound to ReportType and
        /// also wired to m_editReportType_EditValueChanged. The sub-editor is placed inside
        /// xtraUserControl1, the control held by layoutReportEditor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingSource_ReportDefinition = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IRDataLayoutControl();
            this.xtraUserControl1 = new DevExpress.XtraEditors.XtraUserControl();
            this.m_editReportType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.SiteIRHyperlinkEdit = new IRHyperlinkEdit();
            this.m_editActor = new IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.btnEditReport = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutReportType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutReportEditor = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource_ReportDefinition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editReportType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutReportType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutReportEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource_ReportDefinition
            // 
            this.bindingSource_ReportDefinition.DataSource = typeof(ReportDefinition);
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomization = false;
            this.m_layout.Controls.Add(this.xtraUserControl1);
            this.m_layout.Controls.Add(this.m_editReportType);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.btnEditReport);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(626, 398, 250, 350);
            this.m_layout.OptionsCustomizationForm.ShowLoadButton = false;
            this.m_layout.OptionsCustomizationForm.ShowSaveButton = false;
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(1054, 556);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // xtraUserControl1
            // 
            this.xtraUserControl1.Location = new System.Drawing.Point(336, 38);
            this.xtraUserControl1.Name = "xtraUserControl1";
            this.xtraUserControl1.Size = new System.Drawing.Size(706, 506);
            this.xtraUserControl1.TabIndex = 26;
            // 
            // m_editReportType
            // 
            this.m_editReportType.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource_ReportDefinition, "ReportType", true));
            this.m_editReportType.Location = new System.Drawing.Point(420, 12);
            this.m_editReportType.Name = "m_editReportType";
            this.m_editReportType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editReportType.Size = new System.Drawing.Size(500, 20);
            this.m_editReportType.StyleController = this.m_layout;
            this.m_editReportType.TabIndex = 24;
            this.m_editReportType.EditValueChanged += new System.EventHandler(this.m_editReportType_EditValueChanged);
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource_ReportDefinition, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(15, 31);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(309, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 23;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource_ReportDefinition, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 121);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(309, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 17;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource_ReportDefinition, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(169, 161);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(155, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 16;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource_ReportDefinition, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 161);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(150, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 15;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource_ReportDefinition, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(15, 201);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(309, 340);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 2;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource_ReportDefinition, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(15, 71);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(309, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 1;
            // 
            // btnEditReport
            // 
            this.btnEditReport.Location = new System.Drawing.Point(924, 12);
            this.btnEditReport.Name = "btnEditReport";
            this.btnEditReport.Size = new System.Drawing.Size(118, 22);
            this.btnEditReport.StyleController = this.m_layout;
            this.btnEditReport.TabIndex = 25;
            this.btnEditReport.Text = TS.Translate("Edit Report Layout");
            this.btnEditReport.Click += new System.EventHandler(this.btnEditReport_Click);
            // 
            // Root
            // 
            this.Root.CustomizationFormText = TS.Translate("Main Layout Group");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.splitterItem1,
                this.layoutControlGroup1,
                this.layoutReportType,
                this.layoutControlItem1,
                this.layoutReportEditor});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1054, 556);
            this.Root.Text = TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(319, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 536);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.layoutSite,
                this.layoutName,
                this.layoutActor,
                this.layoutDateCreated,
                this.layoutDateModified,
                this.layoutNotes});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(319, 536);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutSite
            // 
            this.layoutSite.Control = this.SiteIRHyperlinkEdit;
            this.layoutSite.CustomizationFormText = TS.Translate("Site");
            this.layoutSite.Location = new System.Drawing.Point(0, 0);
            this.layoutSite.Name = "layoutSite";
            this.layoutSite.Size = new System.Drawing.Size(313, 40);
            this.layoutSite.Text = TS.Translate("Site");
            this.layoutSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 40);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(313, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 90);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(313, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 130);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(154, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(154, 130);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(159, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 170);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(313, 360);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutReportType
            // 
            this.layoutReportType.Control = this.m_editReportType;
            this.layoutReportType.CustomizationFormText = TS.Translate("Report Type");
            this.layoutReportType.Location = new System.Drawing.Point(324, 0);
            this.layoutReportType.Name = "layoutReportType";
            this.layoutReportType.Size = new System.Drawing.Size(588, 26);
            this.layoutReportType.Text = TS.Translate("Report Type");
            this.layoutReportType.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnEditReport;
            this.layoutControlItem1.CustomizationFormText = TS.Translate("layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(912, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(122, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutReportEditor
            // 
            this.layoutReportEditor.Control = this.xtraUserControl1;
            this.layoutReportEditor.CustomizationFormText = TS.Translate("Report Editor");
            this.layoutReportEditor.Location = new System.Drawing.Point(324, 26);
            this.layoutReportEditor.Name = "layoutReportEditor";
            this.layoutReportEditor.Size = new System.Drawing.Size(710, 510);
            this.layoutReportEditor.Text = TS.Translate("Report Editor");
            this.layoutReportEditor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutReportEditor.TextSize = new System.Drawing.Size(0, 0);
            this.layoutReportEditor.TextVisible = false;
            // 
            // EditReportDefinition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditReportDefinition";
            this.Size = new System.Drawing.Size(1054, 556);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource_ReportDefinition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editReportType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutReportType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutReportEditor)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
