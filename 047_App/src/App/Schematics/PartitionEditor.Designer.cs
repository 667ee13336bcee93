namespace App.Schematics
{
    partial class PartitionEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.siteBindingSource = new global::System.Windows.Forms.BindingSource(this.components);
            this.sitePropertiesBindingSource = new global::System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new global::IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.lblPartitionOverview = new global::DevExpress.XtraEditors.LabelControl();
            this.txtShortName = new global::DevExpress.XtraEditors.TextEdit();
            this.m_CardTemplate = new global::IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_CardFormat = new global::IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_MemoEdit = new global::DevExpress.XtraEditors.MemoEdit();
            this.txtSiteName = new global::DevExpress.XtraEditors.TextEdit();
            this.m_propertyGrid = new global::App.Schematics.SearchablePropertyGrid();
            this.Root = new global::DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleSeparator1 = new global::DevExpress.XtraLayout.SimpleSeparator();
            this.splitterItem1 = new global::DevExpress.XtraLayout.SplitterItem();
            this.layoutControlItem1 = new global::DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new global::DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new global::DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new global::DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new global::DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemShortName = new global::DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new global::DevExpress.XtraLayout.LayoutControlItem();
            ((global::System.ComponentModel.ISupportInitialize)(this.siteBindingSource)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.sitePropertiesBindingSource)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtShortName.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_CardTemplate.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_CardFormat.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_MemoEdit.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtSiteName.Properties)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutItemShortName)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            this.SuspendLayout();
            // 
            // siteBindingSource
            // 
            this.siteBindingSource.DataSource = typeof(global::IXLAVO.Integriti.DbObjects.Partition);
            // 
            // sitePropertiesBindingSource
            // 
            this.sitePropertiesBindingSource.DataSource = typeof(global::IXLAVO.Integriti.DbObjects.SiteProperties);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.lblPartitionOverview);
            this.m_layout.Controls.Add(this.txtShortName);
            this.m_layout.Controls.Add(this.m_CardTemplate);
            this.m_layout.Controls.Add(this.m_CardFormat);
            this.m_layout.Controls.Add(this.m_MemoEdit);
            this.m_layout.Controls.Add(this.txtSiteName);
            this.m_layout.Controls.Add(this.m_propertyGrid);
            this.m_layout.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new global::System.Drawing.Point(0, 0);
            this.m_layout.Margin = new global::System.Windows.Forms.Padding(4);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new global::System.Drawing.Rectangle(1061, 289, 250, 350);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new global::System.Drawing.Size(1173, 747);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = global::IXLAVO.Util.TS.Translate("Site Properties");
            // 
            // lblPartitionOverview
            // 
            this.lblPartitionOverview.Appearance.Options.UseTextOptions = true;
            this.lblPartitionOverview.Appearance.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.Wrap;
            this.lblPartitionOverview.AutoSizeMode = global::DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPartitionOverview.Location = new global::System.Drawing.Point(18, 140);
            this.lblPartitionOverview.Name = "lblPartitionOverview";
            this.lblPartitionOverview.Size = new global::System.Drawing.Size(388, 132);
            this.lblPartitionOverview.StyleController = this.m_layout;
            this.lblPartitionOverview.TabIndex = 10;
            this.lblPartitionOverview.Text = global::IXLAVO.Util.TS.Translate("This Site is a Partition\r\n\r\nGlobal Entities created in this Partition (and its sub-" +
                    "sites) are only sent to controllers in this Partition");
            // 
            // txtShortName
            // 
            this.txtShortName.DataBindings.Add(new global::System.Windows.Forms.Binding("EditValue", this.siteBindingSource, "ShortName", true));
            this.txtShortName.Location = new global::System.Drawing.Point(18, 108);
            this.txtShortName.Name = "txtShortName";
            this.txtShortName.Properties.Mask.EditMask = "[a-zA-Z0-9]{0,3}";
            this.txtShortName.Properties.Mask.MaskType = global::DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtShortName.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtShortName.Size = new global::System.Drawing.Size(388, 26);
            this.txtShortName.StyleController = this.m_layout;
            this.txtShortName.TabIndex = 9;
            // 
            // m_CardTemplate
            // 
            this.m_CardTemplate.DataBindings.Add(new global::System.Windows.Forms.Binding("EditValue", this.sitePropertiesBindingSource, "CardTemplate", true));
            this.m_CardTemplate.Location = new global::System.Drawing.Point(18, 354);
            this.m_CardTemplate.Margin = new global::System.Windows.Forms.Padding(4);
            this.m_CardTemplate.Name = "m_CardTemplate";
            this.m_CardTemplate.Properties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(global::DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_CardTemplate.Properties.ReadOnly = false;
            this.m_CardTemplate.Size = new global::System.Drawing.Size(388, 26);
            this.m_CardTemplate.StyleController = this.m_layout;
            this.m_CardTemplate.TabIndex = 8;
            // 
            // m_CardFormat
            // 
            this.m_CardFormat.DataBindings.Add(new global::System.Windows.Forms.Binding("EditValue", this.sitePropertiesBindingSource, "CardFormat", true));
            this.m_CardFormat.Location = new global::System.Drawing.Point(18, 300);
            this.m_CardFormat.Margin = new global::System.Windows.Forms.Padding(4);
            this.m_CardFormat.Name = "m_CardFormat";
            this.m_CardFormat.Properties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(global::DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_CardFormat.Properties.ReadOnly = false;
            this.m_CardFormat.Size = new global::System.Drawing.Size(388, 26);
            this.m_CardFormat.StyleController = this.m_layout;
            this.m_CardFormat.TabIndex = 7;
            // 
            // m_MemoEdit
            // 
            this.m_MemoEdit.DataBindings.Add(new global::System.Windows.Forms.Binding("EditValue", this.sitePropertiesBindingSource, "Notes", true));
            this.m_MemoEdit.Location = new global::System.Drawing.Point(18, 408);
            this.m_MemoEdit.Margin = new global::System.Windows.Forms.Padding(4);
            this.m_MemoEdit.Name = "m_MemoEdit";
            this.m_MemoEdit.Size = new global::System.Drawing.Size(388, 321);
            this.m_MemoEdit.StyleController = this.m_layout;
            this.m_MemoEdit.TabIndex = 6;
            // 
            // txtSiteName
            // 
            this.txtSiteName.DataBindings.Add(new global::System.Windows.Forms.Binding("EditValue", this.siteBindingSource, "Name", true));
            this.txtSiteName.Location = new global::System.Drawing.Point(18, 40);
            this.txtSiteName.Margin = new global::System.Windows.Forms.Padding(4);
            this.txtSiteName.Name = "txtSiteName";
            this.txtSiteName.Properties.Appearance.Font = new global::System.Drawing.Font("Tahoma", 14F);
            this.txtSiteName.Properties.Appearance.Options.UseFont = true;
            this.txtSiteName.Size = new global::System.Drawing.Size(388, 40);
            this.txtSiteName.StyleController = this.m_layout;
            this.txtSiteName.TabIndex = 5;
            this.txtSiteName.Validated += new global::System.EventHandler(this.txtName_Validated);
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = global::IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.CategorizedAlphaSorted;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new global::System.Drawing.Point(427, 40);
            this.m_propertyGrid.Margin = new global::System.Windows.Forms.Padding(9);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new global::System.Drawing.Size(726, 689);
            this.m_propertyGrid.TabIndex = 4;
            // 
            // Root
            // 
            this.Root.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
            this.simpleSeparator1,
            this.splitterItem1,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutItemShortName,
            this.layoutControlItem7});
            this.Root.Name = "Root";
            this.Root.Size = new global::System.Drawing.Size(1173, 747);
            this.Root.Text = global::IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("simpleSeparator1");
            this.simpleSeparator1.Location = new global::System.Drawing.Point(1141, 0);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new global::System.Drawing.Size(2, 717);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new global::System.Drawing.Point(394, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new global::System.Drawing.Size(15, 717);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.m_propertyGrid;
            this.layoutControlItem1.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Properties");
            this.layoutControlItem1.Location = new global::System.Drawing.Point(409, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new global::System.Drawing.Size(732, 717);
            this.layoutControlItem1.Text = global::IXLAVO.Util.TS.Translate("Properties");
            this.layoutControlItem1.TextLocation = global::DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new global::System.Drawing.Size(159, 19);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.txtSiteName;
            this.layoutControlItem2.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Site Name");
            this.layoutControlItem2.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new global::System.Drawing.Size(394, 68);
            this.layoutControlItem2.Text = global::IXLAVO.Util.TS.Translate("Site Name");
            this.layoutControlItem2.TextLocation = global::DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new global::System.Drawing.Size(159, 19);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.m_MemoEdit;
            this.layoutControlItem3.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Notes");
            this.layoutControlItem3.Location = new global::System.Drawing.Point(0, 368);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new global::System.Drawing.Size(394, 349);
            this.layoutControlItem3.Text = global::IXLAVO.Util.TS.Translate("Notes");
            this.layoutControlItem3.TextLocation = global::DevExpress.Utils.Locations.Top;
            this.layoutControlItem3.TextSize = new global::System.Drawing.Size(159, 19);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.m_CardFormat;
            this.layoutControlItem4.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Default Card Format");
            this.layoutControlItem4.Location = new global::System.Drawing.Point(0, 260);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new global::System.Drawing.Size(394, 54);
            this.layoutControlItem4.Text = global::IXLAVO.Util.TS.Translate("Default Card Format");
            this.layoutControlItem4.TextLocation = global::DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new global::System.Drawing.Size(159, 19);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.m_CardTemplate;
            this.layoutControlItem5.CustomizationFormText = global::IXLAVO.Util.TS.Translate("Default Card Template");
            this.layoutControlItem5.Location = new global::System.Drawing.Point(0, 314);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new global::System.Drawing.Size(394, 54);
            this.layoutControlItem5.Text = global::IXLAVO.Util.TS.Translate("Default Card Template");
            this.layoutControlItem5.TextLocation = global::DevExpress.Utils.Locations.Top;
            this.layoutControlItem5.TextSize = new global::System.Drawing.Size(159, 19);
            // 
            // layoutItemShortName
            // 
            this.layoutItemShortName.Control = this.txtShortName;
            this.layoutItemShortName.Location = new global::System.Drawing.Point(0, 68);
            this.layoutItemShortName.Name = "layoutItemShortName";
            this.layoutItemShortName.Size = new global::System.Drawing.Size(394, 54);
            this.layoutItemShortName.Text = global::IXLAVO.Util.TS.Translate("Short Name");
            this.layoutItemShortName.TextLocation = global::DevExpress.Utils.Locations.Top;
            this.layoutItemShortName.TextSize = new global::System.Drawing.Size(159, 19);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.lblPartitionOverview;
            this.layoutControlItem7.Location = new global::System.Drawing.Point(0, 122);
            this.layoutControlItem7.MinSize = new global::System.Drawing.Size(1, 1);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new global::System.Drawing.Size(394, 138);
            this.layoutControlItem7.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // EditPartition
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Margin = new global::System.Windows.Forms.Padding(4);
            this.Name = "EditPartition";
            this.Size = new global::System.Drawing.Size(1173, 747);
            ((global::System.ComponentModel.ISupportInitialize)(this.siteBindingSource)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.sitePropertiesBindingSource)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.txtShortName.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_CardTemplate.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_CardFormat.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_MemoEdit.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.txtSiteName.Properties)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutItemShortName)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private global::System.Windows.Forms.BindingSource siteBindingSource;
        private global::System.Windows.Forms.BindingSource sitePropertiesBindingSource;
        private global::IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private global::App.Schematics.SearchablePropertyGrid m_propertyGrid;
        private global::DevExpress.XtraLayout.LayoutControlGroup Root;
        private global::DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private global::DevExpress.XtraLayout.SplitterItem splitterItem1;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private global::DevExpress.XtraEditors.TextEdit txtSiteName;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private global::DevExpress.XtraEditors.MemoEdit m_MemoEdit;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private global::IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_CardFormat;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private global::IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_CardTemplate;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private global::DevExpress.XtraEditors.TextEdit txtShortName;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutItemShortName;
        private global::DevExpress.XtraEditors.LabelControl lblPartitionOverview;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
    }
}
