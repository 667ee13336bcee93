using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>The licensed quantity of each feature, as the server's licence information gives it.</summary>
    public class FeatureLicenseTotalsControl : XtraUserControl
    {
        readonly GridControl m_grid = new GridControl { Dock = DockStyle.Fill };
        readonly GridView m_view = new GridView();

        public FeatureLicenseTotalsControl()
        {
            m_grid.MainView = m_view;
            m_view.GridControl = m_grid;
            m_view.OptionsView.ShowGroupPanel = false;
            m_view.OptionsBehavior.Editable = false;
            m_view.Columns.AddRange(new[]
            {
                new GridColumn { FieldName = nameof(FeatureDimensionSummary.FeatureName), Caption = TS.Translate("Feature"), Visible = true, VisibleIndex = 0 },
                new GridColumn { FieldName = nameof(FeatureDimensionSummary.Quantity), Caption = TS.Translate("Quantity"), Visible = true, VisibleIndex = 1 }
            });
            Controls.Add(m_grid);
        }

        public void UpdateLicense(SoftwareLicenseInfo licenseInfo)
        {
            m_grid.DataSource = licenseInfo?.FeatureDimensions;
        }
    }
}
