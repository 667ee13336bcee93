using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// The server's licence keys. A key entered here is handed to the server, which checks it; the
    /// list is then read again and LicenseChanged reports the server's licence information.
    /// </summary>
    public class LicenseKeysControl : XtraUserControl
    {
        readonly GridControl m_grid = new GridControl { Dock = DockStyle.Fill };
        readonly GridView m_view = new GridView();
        readonly SimpleButton m_btnAdd = new SimpleButton { Text = TS.Translate("Add License Key..."), Dock = DockStyle.Bottom };

        public event EventHandler<SoftwareLicenseInfo> LicenseChanged;

        public LicenseKeysControl()
        {
            m_grid.MainView = m_view;
            m_view.GridControl = m_grid;
            m_view.OptionsView.ShowGroupPanel = false;
            m_view.OptionsBehavior.Editable = false;
            m_view.Columns.AddRange(new[]
            {
                new GridColumn { FieldName = nameof(LicenseKeyInfo.LicenseKey), Caption = TS.Translate("License Key"), Visible = true, VisibleIndex = 0 },
                new GridColumn { FieldName = nameof(LicenseKeyInfo.Description), Caption = TS.Translate("Description"), Visible = true, VisibleIndex = 1 },
                new GridColumn { FieldName = nameof(LicenseKeyInfo.ExpiryText), Caption = TS.Translate("Expiry"), Visible = true, VisibleIndex = 2 },
                new GridColumn { FieldName = nameof(LicenseKeyInfo.Disabled), Caption = TS.Translate("Disabled"), Visible = true, VisibleIndex = 3 }
            });
            Controls.Add(m_grid);
            Controls.Add(m_btnAdd);
            m_btnAdd.Click += OnAddKey;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode && ClientContext.ClientSession != null)
                LoadKeys();
        }

        void LoadKeys()
        {
            SoftwareLicenseInfo info = ClientContext.ClientSession.Services.LicensingServices.GetSoftwareLicenseInfo();
            m_grid.DataSource = info.LicenseKeys;
            LicenseChanged?.Invoke(this, info);
        }

        void OnAddKey(object sender, EventArgs e)
        {
            string key = XtraInputBox.Show(this, TS.Translate("License key:"), TS.Translate("Add License Key"), "");
            if (string.IsNullOrWhiteSpace(key))
                return;
            ClientContext.ClientSession.Services.LicensingServices.ApplySoftwareLicenseKey(key.Trim());
            LoadKeys();
        }
    }
}
