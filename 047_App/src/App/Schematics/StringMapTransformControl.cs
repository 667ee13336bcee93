using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>Edits the From/To pairs of a MapStringToString transform.</summary>
    public class StringMapTransformControl : XtraUserControl, IDataSourceEditor
    {
        readonly GridControl m_grid = new GridControl { Dock = DockStyle.Fill };
        readonly GridView m_view = new GridView();
        readonly BindingSource m_bindingSource = new BindingSource();
        object m_dataSource;

        public StringMapTransformControl()
        {
            m_grid.MainView = m_view;
            m_view.GridControl = m_grid;
            m_view.OptionsView.ShowGroupPanel = false;
            m_view.Columns.AddRange(new[]
            {
                new GridColumn { FieldName = "From", Caption = TS.Translate("From"), Visible = true, VisibleIndex = 0 },
                new GridColumn { FieldName = "To", Caption = TS.Translate("To"), Visible = true, VisibleIndex = 1 }
            });
            m_grid.DataSource = m_bindingSource;
            Controls.Add(m_grid);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                m_bindingSource.DataSource = (value as CSVTransformMapStringToString)?.Entries ?? (object)typeof(CSVTransformMapStringToString.StringMapping);
            }
        }
    }
}
