using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace App.Schematics
{
    /// <summary>
    /// Shows the rows of a table (a test import's result, say) in a grid, with an optional message
    /// above it.
    /// </summary>
    public class DataTableForm : XtraForm
    {
        private readonly GridControl grid = new GridControl { Dock = DockStyle.Fill };
        private readonly LabelControl messageLabel = new LabelControl { Dock = DockStyle.Top, AutoSizeMode = LabelAutoSizeMode.Vertical };

        public DataTableForm(DataTable table, string caption, string message)
        {
            Text = caption;
            Width = 800;
            Height = 500;
            StartPosition = FormStartPosition.CenterParent;
            grid.MainView = new GridView(grid);
            // The caller may dispose its table once the form is shown, so the form keeps a copy.
            grid.DataSource = table.Copy();
            messageLabel.Text = message ?? "";
            messageLabel.Visible = !string.IsNullOrEmpty(message);
            Controls.Add(grid);
            Controls.Add(messageLabel);
        }

        /// <summary>Opens the form without waiting and returns it, so the caller can close it later.</summary>
        public static DataTableForm ShowDataTable(DataTable table, string caption, string message)
        {
            var form = new DataTableForm(table, caption, message);
            form.Show();
            return form;
        }
    }
}
