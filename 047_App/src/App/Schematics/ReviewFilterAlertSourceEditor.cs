/*
 * Provides an editor control for a CustomReviewFilterAlertSource, with two Review filter editors
 * (trigger and restore), a group-type combo and a format-string button edit. Setting DataSource
 * keeps the alert source and binds it to bindingSource, which drives the combo and the button edit
 * through data bindings on GroupType and GroupingFormatString. The same step also pushes the
 * filter expressions and DB filter id lists into the two filter editors. Reading DataSource copies
 * the editors' current contents back onto that same object. The constructor must run
 * InitializeComponent first, because every later step uses the controls it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;

namespace App.Schematics
{
    /// <summary>
    /// Edit Review Filter Alert Source
    /// </summary>
    public class ReviewFilterAlertSourceEditor : AlertSourceView
    {
        /// <summary>
        /// Create the edit.
        /// </summary>
        public ReviewFilterAlertSourceEditor()
        {
            InitializeComponent();

            // Both filter editors start with an empty AggregateExpression and an empty id list, so
            // a control that never receives a DataSource still has something to show and edit.
            m_editFilter.TargetType = typeof(Review);
            m_editFilter.DataSource = new AggregateExpression();
            m_editFilter.DbFilterIds = new List<long>();

            m_editRestoreFilter.TargetType = typeof(Review);
            m_editRestoreFilter.DataSource = new AggregateExpression();
            m_editRestoreFilter.DbFilterIds = new List<long>();

            // Selecting the first enum item runs cboGroupType_SelectedIndexChanged, so the
            // format-string field's visibility matches the default group type before any alert
            // source is bound.
            ActionHelpers.PopulateEnumItems(cboGroupType, typeof(CustomReviewFilterAlertSource.ReviewGroupType));
            cboGroupType.SelectedIndex = 0;

            // Without the DATABASE_ALERTS feature the Restore Events group is only collapsed, not
            // removed; the DataSource getter still reads and writes the restore filter.
            this.layoutGroupRestoreFilter.Expanded = global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.DATABASE_ALERTS);

            // ButtonClick is wired in InitializeComponent, but the display-text handler is
            // attached here.
            btnEditGroupFormatString.CustomDisplayText += btnEditLoggingString_CustomDisplayText;
        }

        /// <summary>
        /// The object being edited; it is null until DataSource is set to a
        /// CustomReviewFilterAlertSource.
        /// </summary>
        CustomReviewFilterAlertSource EditedAlertSource;

        /// <summary>
        /// Get/Set the AlertSource as Object
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object DataSource
        {
            get
            {
                // The filter editors are written back into EditedAlertSource on every read.
                // Reading DataSource therefore changes the edited object; it is null if
                // DataSource was never set or was set to a different type.
                if (EditedAlertSource == null)
                    return null;
                EditedAlertSource.FilterExpression = m_editFilter.DataSource;
                EditedAlertSource.TriggerDBFilterIDs = m_editFilter.DbFilterIds;

                EditedAlertSource.RestoreFilterExpression = m_editRestoreFilter.DataSource;
                EditedAlertSource.RestoreDBFilterIDs = m_editRestoreFilter.DbFilterIds;

                return EditedAlertSource;
            }
            set
            {
                // The "as" cast gives null for any other type, and the controls are then left as
                // they are.
                EditedAlertSource = value as CustomReviewFilterAlertSource;
                if (EditedAlertSource != null)
                    SetUIData();
            }
        }

        void SetUIData()
        {
            // Assigning the object here updates the bound combo and button edit; the filter
            // editors have no bindings, so they are filled by hand below.
            bindingSource.DataSource = EditedAlertSource;
            
            m_editFilter.DataSource                 = EditedAlertSource.FilterExpression;
            m_editFilter.DbFilterIds                = EditedAlertSource.TriggerDBFilterIDs;

            // A null restore expression is replaced by an empty And group so the editor always has
            // a root; the trigger expression is passed through unchanged.
            m_editRestoreFilter.DataSource = EditedAlertSource.RestoreFilterExpression ?? new AggregateExpression { OperatorType = GroupOperator.And };
            m_editRestoreFilter.DbFilterIds = EditedAlertSource.RestoreDBFilterIDs;
        }

        void btnEditLoggingString_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The dialog opens on the current text for the Review type, and its result becomes
            // EditValue, which the binding carries to GroupingFormatString.
            btnEditGroupFormatString.EditValue = FormatStringEditorForm.EditFormatString(btnEditGroupFormatString.Text, typeof(Review));
        }

        void btnEditLoggingString_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Only non-blank values starting with "<" are rewritten for display; for example "Door
            // {0}" is shown as typed, and the stored value is never changed.
            if (!string.IsNullOrWhiteSpace(e?.Value?.ToString()) && e.Value.ToString().StartsWith("<"))
            {
                FormatStringConverter converter = new FormatStringConverter(null, e.Value.ToString());
                var displayText = converter.GetValue();
                e.DisplayText = displayText;
            }
        }

        void cboGroupType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null while nothing is selected, and the cast below would then fail.
            if (cboGroupType.SelectedItem == null)
                return;

            // Only GroupFormatString shows the format-string field; any other type hides it, but
            // the bound GroupingFormatString keeps its value.
            var show = ((CustomReviewFilterAlertSource.ReviewGroupType) ((ImageComboBoxItem) cboGroupType.SelectedItem).Value) == CustomReviewFilterAlertSource.ReviewGroupType.GroupFormatString;
            layoutItemGroupFormatString.Visibility = show ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        private System.ComponentModel.IContainer components;
        private FilterEditorControl m_editFilter;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraEditors.ButtonEdit btnEditGroupFormatString;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboGroupType;
        private FilterEditorControl m_editRestoreFilter;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupGrouping;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemGroupFormatString;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemGroupType;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupReviewFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemReviewFilter;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupRestoreFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRestoreFilter;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds bindingSource, so bindingSource is disposed here along with the
            // control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a tabbed group on top holding the trigger and restore filter pages,
        /// and a Grouping row underneath with the type combo on the left and the format-string edit
        /// on the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_editFilter = new FilterEditorControl();
            this.cboGroupType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnEditGroupFormatString = new DevExpress.XtraEditors.ButtonEdit();
            this.m_editRestoreFilter = new FilterEditorControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupGrouping = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemGroupFormatString = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemGroupType = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutGroupReviewFilter = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemReviewFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRestoreFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupRestoreFilter = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cboGroupType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditGroupFormatString.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupGrouping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGroupFormatString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGroupType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupReviewFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemReviewFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRestoreFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRestoreFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // m_editFilter
            // 
            this.m_editFilter.AutoScroll = true;
            this.m_editFilter.Location = new System.Drawing.Point(8, 39);
            this.m_editFilter.Margin = new System.Windows.Forms.Padding(6);
            this.m_editFilter.Name = "m_editFilter";
            this.m_editFilter.AskAtRuntime = false;
            this.m_editFilter.Size = new System.Drawing.Size(789, 508);
            this.m_editFilter.TabIndex = 0;
            // 
            // cboGroupType
            // 
            this.cboGroupType.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "GroupType", true));
            this.cboGroupType.Location = new System.Drawing.Point(8, 593);
            this.cboGroupType.Margin = new System.Windows.Forms.Padding(4);
            this.cboGroupType.Name = "cboGroupType";
            this.cboGroupType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboGroupType.Size = new System.Drawing.Size(389, 28);
            this.cboGroupType.StyleController = this.layoutControl1;
            this.cboGroupType.TabIndex = 2;
            this.cboGroupType.SelectedIndexChanged += new System.EventHandler(this.cboGroupType_SelectedIndexChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.btnEditGroupFormatString);
            this.layoutControl1.Controls.Add(this.cboGroupType);
            this.layoutControl1.Controls.Add(this.m_editRestoreFilter);
            this.layoutControl1.Controls.Add(this.m_editFilter);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(764, 177, 975, 600);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(805, 629);
            this.layoutControl1.TabIndex = 7;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // btnEditGroupFormatString
            // 
            this.btnEditGroupFormatString.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "GroupingFormatString", true));
            this.btnEditGroupFormatString.Location = new System.Drawing.Point(403, 593);
            this.btnEditGroupFormatString.Margin = new System.Windows.Forms.Padding(4);
            this.btnEditGroupFormatString.Name = "btnEditGroupFormatString";
            this.btnEditGroupFormatString.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnEditGroupFormatString.Size = new System.Drawing.Size(394, 28);
            this.btnEditGroupFormatString.StyleController = this.layoutControl1;
            this.btnEditGroupFormatString.TabIndex = 1;
            this.btnEditGroupFormatString.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnEditLoggingString_ButtonClick);
            // 
            // m_editRestoreFilter
            // 
            this.m_editRestoreFilter.AutoScroll = true;
            this.m_editRestoreFilter.Location = new System.Drawing.Point(8, 64);
            this.m_editRestoreFilter.Margin = new System.Windows.Forms.Padding(6);
            this.m_editRestoreFilter.Name = "m_editRestoreFilter";
            this.m_editRestoreFilter.AskAtRuntime = false;
            this.m_editRestoreFilter.Size = new System.Drawing.Size(789, 483);
            this.m_editRestoreFilter.TabIndex = 0;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupGrouping,
            this.tabbedControlGroup1});
            this.Root.Name = "Root";
            this.Root.OptionsItemText.TextToControlDistance = 5;
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(805, 629);
            this.Root.TextVisible = false;
            // 
            // layoutGroupGrouping
            // 
            this.layoutGroupGrouping.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemGroupFormatString,
            this.layoutItemGroupType});
            this.layoutGroupGrouping.Location = new System.Drawing.Point(0, 555);
            this.layoutGroupGrouping.Name = "layoutGroupGrouping";
            this.layoutGroupGrouping.OptionsItemText.TextToControlDistance = 5;
            this.layoutGroupGrouping.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupGrouping.Size = new System.Drawing.Size(805, 74);
            this.layoutGroupGrouping.Text = TS.Translate("Grouping");
            // 
            // layoutItemGroupFormatString
            // 
            this.layoutItemGroupFormatString.Control = this.btnEditGroupFormatString;
            this.layoutItemGroupFormatString.Location = new System.Drawing.Point(395, 0);
            this.layoutItemGroupFormatString.Name = "layoutItemGroupFormatString";
            this.layoutItemGroupFormatString.Size = new System.Drawing.Size(400, 34);
            this.layoutItemGroupFormatString.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemGroupFormatString.TextVisible = false;
            // 
            // layoutItemGroupType
            // 
            this.layoutItemGroupType.Control = this.cboGroupType;
            this.layoutItemGroupType.Location = new System.Drawing.Point(0, 0);
            this.layoutItemGroupType.Name = "layoutItemGroupType";
            this.layoutItemGroupType.Size = new System.Drawing.Size(395, 34);
            this.layoutItemGroupType.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemGroupType.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabbedControlGroup1.SelectedTabPage = this.layoutGroupReviewFilter;
            this.tabbedControlGroup1.SelectedTabPageIndex = 0;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(805, 555);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupReviewFilter,
            this.layoutGroupRestoreFilter});
            // 
            // layoutGroupReviewFilter
            // 
            this.layoutGroupReviewFilter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemReviewFilter});
            this.layoutGroupReviewFilter.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupReviewFilter.Name = "layoutGroupReviewFilter";
            this.layoutGroupReviewFilter.OptionsItemText.TextToControlDistance = 5;
            this.layoutGroupReviewFilter.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupReviewFilter.Size = new System.Drawing.Size(795, 514);
            this.layoutGroupReviewFilter.Text = TS.Translate("Trigger Events");
            // 
            // layoutItemReviewFilter
            // 
            this.layoutItemReviewFilter.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutItemReviewFilter.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemReviewFilter.Control = this.m_editFilter;
            this.layoutItemReviewFilter.Location = new System.Drawing.Point(0, 0);
            this.layoutItemReviewFilter.Name = "layoutItemReviewFilter";
            this.layoutItemReviewFilter.Size = new System.Drawing.Size(795, 514);
            this.layoutItemReviewFilter.Text = TS.Translate("Review Filter");
            this.layoutItemReviewFilter.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemReviewFilter.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemReviewFilter.TextVisible = false;
            // 
            // layoutItemRestoreFilter
            // 
            this.layoutItemRestoreFilter.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutItemRestoreFilter.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemRestoreFilter.Control = this.m_editRestoreFilter;
            this.layoutItemRestoreFilter.Location = new System.Drawing.Point(0, 25);
            this.layoutItemRestoreFilter.Name = "layoutItemRestoreFilter";
            this.layoutItemRestoreFilter.Size = new System.Drawing.Size(795, 489);
            this.layoutItemRestoreFilter.Text = TS.Translate("Restore Filter (Requires Advanced Alerts License)");
            this.layoutItemRestoreFilter.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemRestoreFilter.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRestoreFilter.TextVisible = false;
            // 
            // layoutGroupRestoreFilter
            // 
            this.layoutGroupRestoreFilter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemRestoreFilter,
            this.simpleLabelItem1});
            this.layoutGroupRestoreFilter.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupRestoreFilter.Name = "layoutGroupRestoreFilter";
            this.layoutGroupRestoreFilter.OptionsItemText.TextToControlDistance = 5;
            this.layoutGroupRestoreFilter.Size = new System.Drawing.Size(795, 514);
            this.layoutGroupRestoreFilter.Text = TS.Translate("Restore Events");
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.simpleLabelItem1.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Size = new System.Drawing.Size(795, 25);
            this.simpleLabelItem1.Text = TS.Translate("NOTE: Requires Advanced Alerts License");
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(331, 19);
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(CustomReviewFilterAlertSource);
            // 
            // ReviewFilterAlertSourceEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlEditReviewFilterAlertSource";
            this.Size = new System.Drawing.Size(805, 629);
            ((System.ComponentModel.ISupportInitialize)(this.cboGroupType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnEditGroupFormatString.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupGrouping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGroupFormatString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGroupType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupReviewFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemReviewFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRestoreFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRestoreFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
