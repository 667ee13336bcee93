namespace App.Schematics
{
	partial class CsvImportConfigurationControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_csvConfig = new CsvParserSettingsControl();
			this.m_fieldMappings = new CsvFieldMappingView();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.ButtonBrowse = new DevExpress.XtraEditors.SimpleButton();
			this.textEditFileName = new DevExpress.XtraEditors.TextEdit();
			this.importCSVSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.m_synchronizationOptions = new CsvSynchronizationOptionsControl();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.pageFileSettings = new DevExpress.XtraTab.XtraTabPage();
			this.memoFileSnippet = new DevExpress.XtraEditors.MemoEdit();
			this.pageMappings = new DevExpress.XtraTab.XtraTabPage();
			this.pageSettings = new DevExpress.XtraTab.XtraTabPage();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEditFileName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.importCSVSettingsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.pageFileSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoFileSnippet.Properties)).BeginInit();
			this.pageMappings.SuspendLayout();
			this.pageSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_csvConfig
			// 
			this.m_csvConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_csvConfig.Location = new System.Drawing.Point(0, 185);
			this.m_csvConfig.Margin = new System.Windows.Forms.Padding(20, 20, 20, 20);
			this.m_csvConfig.MinimumSize = new System.Drawing.Size(1425, 508);
			this.m_csvConfig.Name = "m_csvConfig";
			this.m_csvConfig.Size = new System.Drawing.Size(1436, 769);
			this.m_csvConfig.TabIndex = 0;
			this.m_csvConfig.SettingsChanged += new System.EventHandler(this.OnCsvConfigSettingsChanged);
			// 
			// m_fieldMappings
			// 
			this.m_fieldMappings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_fieldMappings.Location = new System.Drawing.Point(0, 0);
			this.m_fieldMappings.Margin = new System.Windows.Forms.Padding(18, 18, 18, 18);
			this.m_fieldMappings.Name = "m_fieldMappings";
			this.m_fieldMappings.Size = new System.Drawing.Size(1436, 954);
			this.m_fieldMappings.TabIndex = 0;
			this.m_fieldMappings.SettingsChanged += new System.EventHandler(this.KeyColumnUpdated);
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.labelControl1);
			this.panelControl1.Controls.Add(this.ButtonBrowse);
			this.panelControl1.Controls.Add(this.textEditFileName);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(0, 0);
			this.panelControl1.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(1436, 76);
			this.panelControl1.TabIndex = 1;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(12, 20);
			this.labelControl1.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(236, 33);
			this.labelControl1.TabIndex = 2;
			this.labelControl1.Text = IXLAVO.Util.TS.Translate("Template File Name");
			// 
			// ButtonBrowse
			// 
			this.ButtonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonBrowse.Location = new System.Drawing.Point(1323, 8);
			this.ButtonBrowse.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.ButtonBrowse.Name = "ButtonBrowse";
			this.ButtonBrowse.Size = new System.Drawing.Size(100, 58);
			this.ButtonBrowse.TabIndex = 1;
			this.ButtonBrowse.Text = IXLAVO.Util.TS.Translate("...");
			this.ButtonBrowse.Click += new System.EventHandler(this.OnBrowse);
			// 
			// textEditFileName
			// 
			this.textEditFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textEditFileName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.importCSVSettingsBindingSource, "FilePath", true));
			this.textEditFileName.Location = new System.Drawing.Point(302, 13);
			this.textEditFileName.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.textEditFileName.Name = "textEditFileName";
			this.textEditFileName.Size = new System.Drawing.Size(1006, 48);
			this.textEditFileName.TabIndex = 0;
			this.textEditFileName.EditValueChanged += new System.EventHandler(this.OnFileNamePathUpdated);
			// 
			// importCSVSettingsBindingSource
			// 
			this.importCSVSettingsBindingSource.DataSource = typeof(IXLAVO.Integriti.Common.ImportExport.CSVImportSettings);
			// 
			// m_synchronizationOptions
			// 
			this.m_synchronizationOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_synchronizationOptions.Location = new System.Drawing.Point(0, 0);
			this.m_synchronizationOptions.Margin = new System.Windows.Forms.Padding(18, 18, 18, 18);
			this.m_synchronizationOptions.Name = "m_synchronizationOptions";
			this.m_synchronizationOptions.Size = new System.Drawing.Size(1436, 954);
			this.m_synchronizationOptions.TabIndex = 1;
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
			this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.pageFileSettings;
			this.xtraTabControl1.Size = new System.Drawing.Size(1440, 1015);
			this.xtraTabControl1.TabIndex = 2;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageFileSettings,
            this.pageMappings,
            this.pageSettings});
			// 
			// pageFileSettings
			// 
			this.pageFileSettings.Controls.Add(this.m_csvConfig);
			this.pageFileSettings.Controls.Add(this.memoFileSnippet);
			this.pageFileSettings.Controls.Add(this.panelControl1);
			this.pageFileSettings.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.pageFileSettings.Name = "pageFileSettings";
			this.pageFileSettings.Size = new System.Drawing.Size(1436, 954);
			this.pageFileSettings.Text = IXLAVO.Util.TS.Translate("CSV File");
			// 
			// memoFileSnippet
			// 
			this.memoFileSnippet.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.importCSVSettingsBindingSource, "FileSnippet", true));
			this.memoFileSnippet.Dock = System.Windows.Forms.DockStyle.Top;
			this.memoFileSnippet.Location = new System.Drawing.Point(0, 188);
			this.memoFileSnippet.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.memoFileSnippet.Name = "memoFileSnippet";
			this.memoFileSnippet.Size = new System.Drawing.Size(3590, 275);
			this.memoFileSnippet.TabIndex = 2;
			this.memoFileSnippet.Visible = false;
			this.memoFileSnippet.EditValueChanged += new System.EventHandler(this.OnMemoFileSnippetEditValueChanged);
			// 
			// pageMappings
			// 
			this.pageMappings.Controls.Add(this.m_fieldMappings);
			this.pageMappings.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.pageMappings.Name = "pageMappings";
			this.pageMappings.Size = new System.Drawing.Size(1436, 954);
			this.pageMappings.Text = IXLAVO.Util.TS.Translate("Mappings");
			// 
			// pageSettings
			// 
			this.pageSettings.Controls.Add(this.m_synchronizationOptions);
			this.pageSettings.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.pageSettings.Name = "pageSettings";
			this.pageSettings.Size = new System.Drawing.Size(1436, 954);
			this.pageSettings.Text = IXLAVO.Util.TS.Translate("Settings");
			// 
			// CsvImportConfigurationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(15F, 33F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.xtraTabControl1);
			this.Margin = new System.Windows.Forms.Padding(8, 8, 8, 8);
			this.MinimumSize = new System.Drawing.Size(1438, 0);
			this.Name = "ctlCSVImportConfiguration";
			this.Size = new System.Drawing.Size(1440, 1015);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEditFileName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.importCSVSettingsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.pageFileSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoFileSnippet.Properties)).EndInit();
			this.pageMappings.ResumeLayout(false);
			this.pageSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private CsvParserSettingsControl m_csvConfig;
		private CsvFieldMappingView m_fieldMappings;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SimpleButton ButtonBrowse;
		private DevExpress.XtraEditors.TextEdit textEditFileName;
		private System.Windows.Forms.BindingSource importCSVSettingsBindingSource;
		private CsvSynchronizationOptionsControl m_synchronizationOptions;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage pageFileSettings;
		private DevExpress.XtraEditors.MemoEdit memoFileSnippet;
		private DevExpress.XtraTab.XtraTabPage pageMappings;
		private DevExpress.XtraTab.XtraTabPage pageSettings;
	}
}
