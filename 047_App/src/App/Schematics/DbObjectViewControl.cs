using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace App.Schematics
{
    /// <summary>
    /// Shows a set of records (an integrated system's child devices) read-only in a grid;
    /// a double-click opens the record's editor.
    /// </summary>
    public class DbObjectViewControl : XtraUserControl
    {
        private GridControl m_grid;
        private GridView m_view;

        public DbObjectViewControl()
        {
            InitializeComponent();
        }

        /// <summary>Replaces the rows shown with <paramref name="items"/>.</summary>
        public void ReplaceItems(IEnumerable items)
        {
            m_grid.DataSource = items?.Cast<object>().ToList();
        }

        private void m_view_DoubleClick(object sender, System.EventArgs e)
        {
            object row = m_view.GetRow(m_view.FocusedRowHandle);
            if (row != null)
                ClientMetadataHolder.Instance.EditEntityItem(row.GetType(), IXLAVO.ORM.ORMUtilities.GetEntityIdentity(row), false);
        }

        private void InitializeComponent()
        {
            this.m_grid = new GridControl();
            this.m_view = new GridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view)).BeginInit();
            this.SuspendLayout();
            this.m_grid.Dock = DockStyle.Fill;
            this.m_grid.MainView = this.m_view;
            this.m_grid.Name = "m_grid";
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.m_view });
            this.m_view.GridControl = this.m_grid;
            this.m_view.Name = "m_view";
            this.m_view.OptionsBehavior.Editable = false;
            this.m_view.DoubleClick += new System.EventHandler(this.m_view_DoubleClick);
            this.Controls.Add(this.m_grid);
            this.Name = "DbObjectViewControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_view)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
