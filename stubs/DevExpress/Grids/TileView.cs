// Stand-in for the DevExpress library (XtraGrid tile, layout and other views): these views show their rows
// through the grid like a GridView; the tile template's colours come from the ItemCustomize handlers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class TileViewColumn : GridColumn { }
    public class LayoutViewColumn : GridColumn { }
}

namespace DevExpress.XtraGrid.Views.Tile
{
    public enum HighlightFocusedTileStyle { Default, None, Border, Content }
    public enum TileViewEditingMode { Default, None, Inplace, EditForm }

    public class TileItemAppearances { public DevExpress.Utils.AppearanceObject Normal { get; } = new DevExpress.Utils.AppearanceObject(); public DevExpress.Utils.AppearanceObject Selected { get; } = new DevExpress.Utils.AppearanceObject(); public DevExpress.Utils.AppearanceObject Hovered { get; } = new DevExpress.Utils.AppearanceObject(); public DevExpress.Utils.AppearanceObject Pressed { get; } = new DevExpress.Utils.AppearanceObject(); }
    public class TileViewAppearances { public DevExpress.Utils.AppearanceObject Group { get; } = new DevExpress.Utils.AppearanceObject(); public DevExpress.Utils.AppearanceObject ItemNormal { get; } = new DevExpress.Utils.AppearanceObject(); public DevExpress.Utils.AppearanceObject EmptySpace { get; } = new DevExpress.Utils.AppearanceObject(); }
    public class TileItemElementImageOptions
    {
        public DevExpress.XtraEditors.TileItemContentAlignment ImageAlignment { get; set; }
        public DevExpress.XtraEditors.TileItemImageScaleMode ImageScaleMode { get; set; }
        public Image Image { get; set; }
    }
    public class TileViewItemElement
    {
        public string Name { get; set; }
        public TileItemAppearances Appearance { get; } = new TileItemAppearances();
        public GridColumn Column { get; set; }
        public TileItemElementImageOptions ImageOptions { get; } = new TileItemElementImageOptions();
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public string Text { get; set; }
        public DevExpress.XtraEditors.TileItemContentAlignment TextAlignment { get; set; }
    }
    public class TileViewOptionsTiles
    {
        public bool AllowPressAnimation { get; set; } = true;
        public HighlightFocusedTileStyle HighlightFocusedTileStyle { get; set; }
        public DevExpress.Utils.HorzAlignment HorizontalContentAlignment { get; set; }
        public DevExpress.Utils.VertAlignment VerticalContentAlignment { get; set; }
        public int IndentBetweenItems { get; set; }
        public int IndentBetweenGroups { get; set; }
        public int RowCount { get; set; }
        public Padding ItemPadding { get; set; }
        public Padding Padding { get; set; }
        public Padding GroupTextPadding { get; set; }
        public Size ItemSize { get; set; }
        public bool StretchItems { get; set; }
    }
    public class TileViewItem { public TileViewItemElement GetElementByName(string name) => Elements.FirstOrDefault(e => e.Name == name); public DevExpress.XtraEditors.TileItemBorderVisibility BorderVisibility { get; set; } public TileItemAppearances AppearanceItem { get; } = new TileItemAppearances(); public string Name { get; set; } public object Tag { get; set; } public List<TileViewItemElement> Elements { get; } = new List<TileViewItemElement>(); }
    public class TileViewColumns { public GridColumn GroupColumn { get; set; } public GridColumn BackgroundImageColumn { get; set; } public GridColumn CheckedColumn { get; set; } public GridColumn EnabledColumn { get; set; } }
    public delegate void TileViewItemCustomizeEventHandler(object sender, TileViewItemCustomizeEventArgs e);
    public class TileViewItemCustomizeEventArgs : EventArgs
    {
        public TileViewItemCustomizeEventArgs(int rowHandle, TileViewItem item) { RowHandle = rowHandle; Item = item; }
        public int RowHandle { get; }
        public TileViewItem Item { get; }
    }

    /// <summary>Shows its rows through the grid; each row's colours come from ItemCustomize.</summary>
    public class TileView : ColumnView
    {
        public TileView()
        {
        }
        public new TileViewAppearances Appearance { get; } = new TileViewAppearances();
        public TileViewOptionsTiles OptionsTiles { get; } = new TileViewOptionsTiles();
        public DevExpress.XtraGrid.Views.Grid.GridOptionsSelection OptionsSelection { get; } = new DevExpress.XtraGrid.Views.Grid.GridOptionsSelection();
        public List<object> TileColumns { get; } = new List<object>();
        public List<object> TileRows { get; } = new List<object>();
        public List<object> TileSpans { get; } = new List<object>();
        public List<TileViewItemElement> TileTemplate { get; } = new List<TileViewItemElement>();
        public TileViewColumns ColumnSet { get; } = new TileViewColumns();
        public event TileViewItemCustomizeEventHandler ItemCustomize;
        public override GridControl GridControl
        {
            get => base.GridControl;
            set
            {
                base.GridControl = value;
                if (value == null) return;
                value.RowPrePaint += (s, e) =>
                {
                    if (ItemCustomize == null || value.MainView != this) return;
                    var item = new TileViewItem();
                    item.Elements.AddRange(TileTemplate.Select(t => new TileViewItemElement { Name = t.Name, Column = t.Column, RowIndex = t.RowIndex, ColumnIndex = t.ColumnIndex, Text = t.Text, TextAlignment = t.TextAlignment }));
                    ItemCustomize(this, new TileViewItemCustomizeEventArgs(e.RowIndex, item));
                    var st = value.Rows[e.RowIndex].DefaultCellStyle;
                    if (!item.AppearanceItem.Normal.BackColor.IsEmpty) st.BackColor = item.AppearanceItem.Normal.BackColor;
                    if (!item.AppearanceItem.Normal.ForeColor.IsEmpty) st.ForeColor = item.AppearanceItem.Normal.ForeColor;
                };
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutView : DevExpress.XtraGrid.Views.Base.ColumnView { }
}
namespace DevExpress.XtraGrid.Views.Card
{
    public class CardView : DevExpress.XtraGrid.Views.Base.ColumnView { }
}
namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : DevExpress.XtraGrid.Views.Grid.GridView { }
}
namespace DevExpress.XtraCharts
{
    public class ChartControl : Control { }
}
namespace DevExpress.XtraPrintingLinks
{
    public class CompositeLink : DevExpress.XtraPrinting.Link { }
}
namespace DevExpress.XtraGrid.Selection { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraGrid.Filter { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraPrinting.Drawing { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraGrid.Blending
{
    /// <summary>Blends the grid's background; this stand-in keeps the grid as drawn.</summary>
    public class XtraGridBlending : System.ComponentModel.Component { public DevExpress.XtraGrid.GridControl GridControl { get; set; } }
}
namespace DevExpress.XtraGrid.FilterEditor
{
    public class GridFilterColumn : DevExpress.XtraEditors.Filtering.FilterColumn
    {
        public GridFilterColumn(GridColumn column) { GridColumn = column; }
        public GridColumn GridColumn { get; }
        public override string FieldName => GridColumn.FieldName;
        public override string ColumnCaption => GridColumn.GetCaption();
        public override Type ColumnType => GridColumn.ColumnType;
        public override DevExpress.XtraEditors.Repository.RepositoryItem ColumnEditor => GridColumn.ColumnEdit;
    }
    public class ViewFilterColumnCollection : DevExpress.XtraEditors.Filtering.FilterColumnCollection
    {
        public ViewFilterColumnCollection(ColumnView view) { foreach (GridColumn c in view.Columns) Add(CreateFilterColumn(c)); }
        protected virtual DevExpress.XtraEditors.Filtering.FilterColumn CreateFilterColumn(GridColumn column) => new GridFilterColumn(column);
    }
}
