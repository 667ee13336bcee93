using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class DashboardList : ActionListControl
    {
        public DashboardList()
        {
            InitializeComponent();
            AllowFilter = false;
            xColumnView1.RowCellStyle += xColumnView1_RowCellStyle;
        }

        /// <summary>
        /// Colours only cells whose column Tag is GridColumnOptions with AllowCustomColors, on
        /// rows that supply a status hint.
        /// </summary>
        private void xColumnView1_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (e.RowHandle < 0)
                return;

            // Read before the early returns because it drives both the alpha and the fallback
            // colours below.
            bool selected = xColumnView1.IsRowSelected(e.RowHandle);

            if (!(e.Column.Tag is GridColumnOptions))
                return;
            GridColumnOptions options = (GridColumnOptions)e.Column.Tag;
            if (!options.AllowCustomColors)
                return;

            // Get the row, needs to be an entity or at least have the DisplayHint provider interface
            IProvideDisplayHint entity = xColumnView1.GetRow(e.RowHandle) as IProvideDisplayHint;
            if (entity == null)
                return;

            // Get the hint, need something back
            StatusDisplayHint hint = entity.DisplayHint(e.Column.FieldName);
            if (hint == null)
                return;

            // Get the colour from the hint
            System.Drawing.Color? back = RowColors.GetStatusColor(hint.Intensity, e.Appearance.ForeColor);
            if (!back.HasValue)
                return;

            // Selected rows or hints with progress above zero get alpha 120 instead of 255, so the
            // status colour is drawn translucent.
            bool isHighlighted = selected || hint.PercentComplete > 0;
            e.Appearance.BackColor = System.Drawing.Color.FromArgb(isHighlighted ? 120 : 255, back.Value);

            // Unselected cells get fallback colours; selected ones keep the grid's selection text
            // colours.
            if (!selected)
                RowColors.SetFallBackColours(e.Appearance);
        }
    }
}
