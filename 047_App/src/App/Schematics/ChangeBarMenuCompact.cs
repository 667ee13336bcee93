/*
 * Sets up a compact entity list view whose visible toolbar holds only open, display-theme and
 * live-refresh items, with no context-menu entries.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;

namespace App.Schematics
{
    public class ChangeBarMenuCompact : EntityListView
    {
        public ChangeBarMenuCompact()
        {
            InitializeComponent();
            InitializeMenuStructure();
        }

        private void InitializeComponent()
        {
            this.ToolsBar.Visible = true;
            this.ToolsBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.OpenItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.CurrentDisplayThemeItem, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard),
new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.LiveRefreshItem, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard)});
        }

        private void InitializeMenuStructure()
        { }
    }
}
