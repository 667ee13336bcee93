/*
 * Edits an IntegrationAlertSourceConfig assigned through DataSource. Devices, grouping type and
 * group format string are data-bound to bindingSource1, while review categories are copied by hand
 * between the config and reviewTransitionsEditor1. Setting DataSource rebinds the binding source
 * and reloads the category editor. The format string box is shown only when the grouping type is
 * GroupFormatString.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using IXLAVO.Integriti.Client.UI;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Util;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System.ComponentModel;

namespace App.Schematics
{
    public class IntegrationAlertSourceEditor : AlertSourceView
    {
        /// <summary>
        /// Config being edited; null when nothing or a non-matching object was assigned.
        /// </summary>
        private IntegrationAlertSourceConfig m_source;
        private IContainer components;
        private BindingSource bindingSource1;
        private EntityCollectionEdit m_editFilterDevices;
        private ReviewTransitionsEdit reviewTransitionsEditor1;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlGroup layoutGroupFilters;
        private LayoutControlItem layoutItemDevices;
        private LayoutControlItem layoutItemCategories;
        private LayoutControlGroup layoutGroupGrouping;
        private ImageComboBoxEdit cboGrouping;
        private LayoutControlItem layoutItemGrouping;
        private ButtonEdit btnEditGroupFormatString;
        private LayoutControlItem layoutItemGroupFormatString;

        public IntegrationAlertSourceEditor()
        {
            InitializeComponent();
            // Limits the category editor to alert categories; InitializeComponent sets Criteria to
            // null, so this must run after it.
            reviewTransitionsEditor1.EditorSettings.Criteria = IXLAVO.ORM.Filter.Equal("Categories", IXLAVO.Integriti.DbObjects.ReviewBase.Categories.Alerts);
            // Gives the bindings an instance before any DataSource is set; DataSource still
            // returns null, so edits to it are not returned.
            bindingSource1.DataSource = new IntegrationAlertSourceConfig();
            // The predicate accepts every enum value, so all grouping types are listed.
            ActionHelpers.PopulateEnumItems<IntegrationAlertSourceConfig.IntegrationAlertGroupType>(cboGrouping.Properties, o => true);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object DataSource
        {
            get
            {
                return m_source;
            }
            set
            {
                // A value that is not an IntegrationAlertSourceConfig becomes null here, and
                // DataSourceChanged then shows a blank config with no categories.
                m_source = value as IntegrationAlertSourceConfig;
                DataSourceChanged();
            }
        }

        private void DataSourceChanged()
        {
            // The blank fallback keeps the bound controls working when there is no config.
            bindingSource1.DataSource = m_source ?? new IntegrationAlertSourceConfig();
            // Categories are not data-bound, so they are pushed here; null clears the editor.
            reviewTransitionsEditor1.EditValue = m_source != null ? m_source.ValidReviewCategories : null;
        }

        private void reviewTransitionsEditor1_EditValueChanged(object sender, EventArgs e)
        {
            // With no config, category edits are dropped; an EditValue of another type stores
            // null.
            if (m_source != null)
                m_source.ValidReviewCategories = reviewTransitionsEditor1.EditValue as List<IXLAVO.Integriti.DbObjects.ReviewBase.Transitions>;
        }

        private void btnEditGroupFormatString_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Writing EditValue lets the binding push the result to GroupingFormatString.
            btnEditGroupFormatString.EditValue = FormatStringEditorForm.EditFormatString(btnEditGroupFormatString.Text, typeof(IXLAVO.Integriti.DbObjects.Review));
        }

        private void cboGrouping_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboGrouping.SelectedItem == null)
                return;

            // For example, choosing GroupFormatString shows the format string box, and any other
            // type hides it.
            bool isGroupByFields = (IntegrationAlertSourceConfig.IntegrationAlertGroupType)((DevExpress.XtraEditors.Controls.ImageComboBoxItem)cboGrouping.SelectedItem).Value == IntegrationAlertSourceConfig.IntegrationAlertGroupType.GroupFormatString;

            layoutItemGroupFormatString.Visibility = isGroupByFields ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            layoutControl1 = new LayoutControl();
            btnEditGroupFormatString = new ButtonEdit();
            bindingSource1 = new BindingSource(components);
            cboGrouping = new ImageComboBoxEdit();
            reviewTransitionsEditor1 = new ReviewTransitionsEdit();
            m_editFilterDevices = new EntityCollectionEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutGroupFilters = new LayoutControlGroup();
            layoutItemDevices = new LayoutControlItem();
            layoutItemCategories = new LayoutControlItem();
            layoutGroupGrouping = new LayoutControlGroup();
            layoutItemGrouping = new LayoutControlItem();
            layoutItemGroupFormatString = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)btnEditGroupFormatString.Properties).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)cboGrouping.Properties).BeginInit();
            ((ISupportInitialize)reviewTransitionsEditor1.EditorSettings).BeginInit();
            ((ISupportInitialize)m_editFilterDevices.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)layoutGroupFilters).BeginInit();
            ((ISupportInitialize)layoutItemDevices).BeginInit();
            ((ISupportInitialize)layoutItemCategories).BeginInit();
            ((ISupportInitialize)layoutGroupGrouping).BeginInit();
            ((ISupportInitialize)layoutItemGrouping).BeginInit();
            ((ISupportInitialize)layoutItemGroupFormatString).BeginInit();
            SuspendLayout();

            // layoutControl1
            layoutControl1.Controls.Add(btnEditGroupFormatString);
            layoutControl1.Controls.Add(cboGrouping);
            layoutControl1.Controls.Add(reviewTransitionsEditor1);
            layoutControl1.Controls.Add(m_editFilterDevices);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Margin = new System.Windows.Forms.Padding(2);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(4265, -42, 650, 400);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(537, 206);
            layoutControl1.TabIndex = 3;
            layoutControl1.Text = TS.Translate("layoutControl1");

            // btnEditGroupFormatString
            btnEditGroupFormatString.DataBindings.Add(new Binding("EditValue", bindingSource1, "GroupingFormatString", true));
            btnEditGroupFormatString.Location = new System.Drawing.Point(270, 103);
            btnEditGroupFormatString.Name = "btnEditGroupFormatString";
            btnEditGroupFormatString.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            btnEditGroupFormatString.Size = new System.Drawing.Size(260, 20);
            btnEditGroupFormatString.StyleController = layoutControl1;
            btnEditGroupFormatString.TabIndex = 4;
            btnEditGroupFormatString.ButtonClick += new ButtonPressedEventHandler(btnEditGroupFormatString_ButtonClick);

            // bindingSource1
            bindingSource1.DataSource = typeof(IntegrationAlertSourceConfig);

            // cboGrouping
            cboGrouping.DataBindings.Add(new Binding("EditValue", bindingSource1, "GroupType", true));
            cboGrouping.Location = new System.Drawing.Point(7, 103);
            cboGrouping.Margin = new System.Windows.Forms.Padding(2);
            cboGrouping.Name = "cboGrouping";
            cboGrouping.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cboGrouping.Size = new System.Drawing.Size(259, 20);
            cboGrouping.StyleController = layoutControl1;
            cboGrouping.TabIndex = 10;
            cboGrouping.SelectedIndexChanged += new EventHandler(cboGrouping_SelectedIndexChanged);

            // reviewTransitionsEditor1
            reviewTransitionsEditor1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            reviewTransitionsEditor1.Location = new System.Drawing.Point(64, 52);
            reviewTransitionsEditor1.Margin = new System.Windows.Forms.Padding(2);
            reviewTransitionsEditor1.Name = "reviewTransitionsEditor1";
            reviewTransitionsEditor1.EditorSettings.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            reviewTransitionsEditor1.EditorSettings.ShowPopupCloseButton = false;
            reviewTransitionsEditor1.EditorSettings.Criteria = null;
            reviewTransitionsEditor1.Transitions = null;
            reviewTransitionsEditor1.Size = new System.Drawing.Size(466, 20);
            reviewTransitionsEditor1.StyleController = layoutControl1;
            reviewTransitionsEditor1.TabIndex = 9;
            reviewTransitionsEditor1.EditValueChanged += new EventHandler(reviewTransitionsEditor1_EditValueChanged);

            // m_editFilterDevices
            m_editFilterDevices.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_editFilterDevices.DataBindings.Add(new Binding("EditValue", bindingSource1, "IntegratedDevices", true));
            m_editFilterDevices.Location = new System.Drawing.Point(64, 28);
            m_editFilterDevices.Name = "m_editFilterDevices";
            m_editFilterDevices.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Delete), new EditorButton() });
            m_editFilterDevices.Properties.ReadOnly = false;
            m_editFilterDevices.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            m_editFilterDevices.Size = new System.Drawing.Size(466, 20);
            m_editFilterDevices.StyleController = layoutControl1;
            m_editFilterDevices.TabIndex = 0;

            // layoutControlGroup1
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { emptySpaceItem1, layoutGroupFilters, layoutGroupGrouping });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup1.Size = new System.Drawing.Size(537, 206);
            layoutControlGroup1.TextVisible = false;

            // emptySpaceItem1
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 126);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(533, 76);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);

            // layoutGroupFilters
            layoutGroupFilters.Items.AddRange(new BaseLayoutItem[] { layoutItemDevices, layoutItemCategories });
            layoutGroupFilters.Location = new System.Drawing.Point(0, 0);
            layoutGroupFilters.Name = "layoutGroupFilters";
            layoutGroupFilters.OptionsItemText.TextToControlDistance = 5;
            layoutGroupFilters.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutGroupFilters.Size = new System.Drawing.Size(533, 75);
            layoutGroupFilters.Text = TS.Translate("Filters");

            // layoutItemDevices
            layoutItemDevices.Control = m_editFilterDevices;
            layoutItemDevices.Location = new System.Drawing.Point(0, 0);
            layoutItemDevices.Name = "layoutItemDevices";
            layoutItemDevices.Size = new System.Drawing.Size(527, 24);
            layoutItemDevices.Text = TS.Translate("Devices");
            layoutItemDevices.TextSize = new System.Drawing.Size(52, 13);

            // layoutItemCategories
            layoutItemCategories.Control = reviewTransitionsEditor1;
            layoutItemCategories.Location = new System.Drawing.Point(0, 24);
            layoutItemCategories.Name = "layoutItemCategories";
            layoutItemCategories.Size = new System.Drawing.Size(527, 24);
            layoutItemCategories.Text = TS.Translate("Categories");
            layoutItemCategories.TextSize = new System.Drawing.Size(52, 13);

            // layoutGroupGrouping
            layoutGroupGrouping.Items.AddRange(new BaseLayoutItem[] { layoutItemGrouping, layoutItemGroupFormatString });
            layoutGroupGrouping.Location = new System.Drawing.Point(0, 75);
            layoutGroupGrouping.Name = "layoutGroupGrouping";
            layoutGroupGrouping.OptionsItemText.TextToControlDistance = 5;
            layoutGroupGrouping.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutGroupGrouping.Size = new System.Drawing.Size(533, 51);
            layoutGroupGrouping.Text = TS.Translate("Grouping");

            // layoutItemGrouping
            layoutItemGrouping.Control = cboGrouping;
            layoutItemGrouping.CustomizationFormText = TS.Translate("layoutItemGroupType");
            layoutItemGrouping.Location = new System.Drawing.Point(0, 0);
            layoutItemGrouping.Name = "layoutItemGrouping";
            layoutItemGrouping.Size = new System.Drawing.Size(263, 24);
            layoutItemGrouping.Text = TS.Translate("Group Alerts By:");
            layoutItemGrouping.TextSize = new System.Drawing.Size(0, 0);
            layoutItemGrouping.TextVisible = false;

            // layoutItemGroupFormatString
            layoutItemGroupFormatString.Control = btnEditGroupFormatString;
            layoutItemGroupFormatString.CustomizationFormText = TS.Translate("layoutItemGroupFormatString");
            layoutItemGroupFormatString.Location = new System.Drawing.Point(263, 0);
            layoutItemGroupFormatString.Name = "layoutControlItem1";
            layoutItemGroupFormatString.Size = new System.Drawing.Size(264, 24);
            layoutItemGroupFormatString.Text = TS.Translate("layoutItemGroupFormatString");
            layoutItemGroupFormatString.TextSize = new System.Drawing.Size(0, 0);
            layoutItemGroupFormatString.TextVisible = false;

            // IntegrationAlertSourceEditor
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            MinimumSize = new System.Drawing.Size(250, 155);
            Name = "ctlEditIntegrationAlertSource";
            Size = new System.Drawing.Size(537, 206);
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)btnEditGroupFormatString.Properties).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)cboGrouping.Properties).EndInit();
            ((ISupportInitialize)reviewTransitionsEditor1.EditorSettings).EndInit();
            ((ISupportInitialize)m_editFilterDevices.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)layoutGroupFilters).EndInit();
            ((ISupportInitialize)layoutItemDevices).EndInit();
            ((ISupportInitialize)layoutItemCategories).EndInit();
            ((ISupportInitialize)layoutGroupGrouping).EndInit();
            ((ISupportInitialize)layoutItemGrouping).EndInit();
            ((ISupportInitialize)layoutItemGroupFormatString).EndInit();
            ResumeLayout(false);
        }
    }
}
