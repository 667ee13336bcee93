// Stand-in for the DevExpress library: the smallest versions of types that other parts of the
// DevExpress stand-in own (XtraEditors, Utils, Data, Drawing), declared here until those reach main.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component { }
    public class RepositoryItemCollection : CollectionBase
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) List.Add(i); }
        public int Add(RepositoryItem item) => List.Add(item);
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public class AppearanceOptions { public bool UseBackColor { get; set; } public bool UseForeColor { get; set; } public bool UseFont { get; set; } public bool UseTextOptions { get; set; } }
    public class AppearanceObject
    {
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public Color BackColor2 { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
    }
    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache { public GraphicsCache(Graphics graphics) { Graphics = graphics; } public Graphics Graphics { get; } }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem { public string Caption { get; set; } public event EventHandler Click; }
}

namespace DevExpress.Data
{
    public class RowDeletedEventArgs : EventArgs { public RowDeletedEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; } public int RowHandle { get; } public object Row { get; } }
    public delegate void RowDeletedEventHandler(object sender, RowDeletedEventArgs e);
    public class RowDeletingEventArgs : CancelEventArgs { public RowDeletingEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; } public int RowHandle { get; } public object Row { get; } }
    public delegate void RowDeletingEventHandler(object sender, RowDeletingEventArgs e);
    public class DataColumnInfo { public DataColumnInfo(PropertyDescriptor descriptor) { PropertyDescriptor = descriptor; } public PropertyDescriptor PropertyDescriptor { get; } public string Name => PropertyDescriptor?.Name; }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum FindPanelBehavior { Default, Filter, Search }
}

namespace DevExpress.Utils.Menu
{
    public class DXPopupMenu { public System.Collections.Generic.List<DXMenuItem> Items { get; } = new System.Collections.Generic.List<DXMenuItem>(); }
}

namespace DevExpress.Drawing
{
    [Flags] public enum DXFontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }
    public class DXFont
    {
        public DXFont(string name, float size, DXFontStyle style = DXFontStyle.Regular) { Name = name; Size = size; Style = style; }
        public string Name { get; }
        public float Size { get; }
        public DXFontStyle Style { get; }
    }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind { Custom = 0, Letter = 1, A4 = 9 }
    public class DXMargins
    {
        public DXMargins() { }
        public DXMargins(float left, float right, float top, float bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel { public UserLookAndFeel(object owner) { } public static UserLookAndFeel Default { get; } = new UserLookAndFeel(null); }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, NoBorder }
}

namespace DevExpress.XtraEditors
{
    public enum TileItemContentAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Manual }
    public enum TileItemBorderVisibility { Auto, Always, Never }
    public enum TileItemImageScaleMode { Default, NoScale, Stretch, StretchHorizontal, StretchVertical, ZoomInside, ZoomOutside, Squeeze }
}

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
}

namespace DevExpress.XtraEditors.Filtering
{
    public abstract class FilterColumn
    {
        public abstract string FieldName { get; }
        public abstract string ColumnCaption { get; }
        public abstract Type ColumnType { get; }
        public abstract DevExpress.XtraEditors.Repository.RepositoryItem ColumnEditor { get; }
        public virtual DevExpress.Data.Filtering.Helpers.FilterColumnClauseClass ClauseClass => DevExpress.Data.Filtering.Helpers.FilterColumnClauseClass.Generic;
    }
    public class FilterColumnCollection : System.Collections.Generic.List<FilterColumn> { }
}

namespace DevExpress.Data.Filtering.Helpers
{
    public enum FilterColumnClauseClass { Generic, String, Lookup, Blob, DateTime }
}

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs { }
    public class BarItem : Component { public event ItemClickEventHandler ItemClick; }
    public class BarButtonItem : BarItem { }
    public class BarStaticItem : BarItem { }
    public class BarEditItem : BarItem { }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage : Component { }
    public class RibbonPageGroup : Component { }
}

namespace DevExpress.Utils
{
    public class DXMouseEventArgs : System.Windows.Forms.MouseEventArgs
    {
        public DXMouseEventArgs(System.Windows.Forms.MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta) { }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.Utils
{
    public struct PointFloat { public PointFloat(float x, float y) { X = x; Y = y; } public float X { get; set; } public float Y { get; set; } }
}
