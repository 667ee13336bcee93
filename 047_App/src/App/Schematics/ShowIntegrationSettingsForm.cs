using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Shows the global settings stored for one integration plug-in (the editable ones, as the
    /// plug-in defines them) and saves the values changed here. Encrypted values are not edited.
    /// </summary>
    public class ShowIntegrationSettingsForm : XtraForm
    {
        private GridControl m_grid;
        private GridView m_view;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private List<GlobalIntegrationSettings> m_settings;

        public ShowIntegrationSettingsForm()
        {
            InitializeComponent();
        }

        public static void ShowForPlugin(Guid pluginGuid)
        {
            List<GlobalIntegrationSettings> settings = ClientContext.ClientSession.DataServices.Query<GlobalIntegrationSettings>()
                .Where(s => s.PluginID == pluginGuid && s.IsEditable).ToList();
            using (ShowIntegrationSettingsForm frm = new ShowIntegrationSettingsForm())
            {
                frm.LoadSettings(settings);
                if (frm.ShowDialog(ClientMetadataHolder.Instance.MainForm) == DialogResult.OK)
                    frm.SaveSettings();
            }
        }

        public void LoadSettings(List<GlobalIntegrationSettings> settings)
        {
            m_settings = settings;
            m_grid.DataSource = settings.Select(s => new SettingRow { Name = s.PropertyName, Value = s.IsEncrypted ? "********" : s.PropertyValue, Setting = s }).ToList();
        }

        private void SaveSettings()
        {
            m_view.CloseEditor();
            foreach (SettingRow row in (List<SettingRow>)m_grid.DataSource)
            {
                if (row.Setting.IsEncrypted || row.Value == row.Setting.PropertyValue)
                    continue;
                row.Setting.PropertyValue = row.Value;
                ClientContext.ClientSession.DataServices.SaveEntity(row.Setting);
            }
        }

        public class SettingRow
        {
            public string Name { get; set; }
            public string Value { get; set; }
            internal GlobalIntegrationSettings Setting;
        }

        private void m_view_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only the value of a plain (not encrypted) setting can be typed in.
            SettingRow row = m_view.GetRow(m_view.FocusedRowHandle) as SettingRow;
            e.Cancel = row == null || row.Setting.IsEncrypted || m_view.FocusedColumn?.FieldName != nameof(SettingRow.Value);
        }

        private void InitializeComponent()
        {
            this.m_grid = new GridControl();
            this.m_view = new GridView();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grid
            // 
            this.m_grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grid.Location = new System.Drawing.Point(12, 12);
            this.m_grid.MainView = this.m_view;
            this.m_grid.Name = "m_grid";
            this.m_grid.Size = new System.Drawing.Size(460, 300);
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.m_view });
            // 
            // m_view
            // 
            this.m_view.GridControl = this.m_grid;
            this.m_view.Name = "m_view";
            this.m_view.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.m_view_ShowingEditor);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(316, 322);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = TS.Translate("OK");
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 322);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = TS.Translate("Cancel");
            // 
            // ShowIntegrationSettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 357);
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "ShowIntegrationSettingsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Integration Settings");
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
