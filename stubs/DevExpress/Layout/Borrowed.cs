// Stand-in for the DevExpress library: the few types of DevExpress.Utils / DevExpress.XtraEditors that the layout,
// bar and docking stand-ins need before the editors' stand-in is merged (to be folded into that one).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum Locations { Default, Left, Top, Right, Bottom }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
    }

    public class AppearanceObject
    {
        Font font; Color foreColor, backColor;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Font Font { get => font ?? Control.DefaultFont; set { font = value; Options.UseFont = value != null; } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = !value.IsEmpty; } }
        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = !value.IsEmpty; } }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Gives editors shared look settings (a layout control is one).</summary>
    public interface IStyleController { }
}

namespace DevExpress.Utils
{
    public enum GroupStyle { Default, Light, Standard, Title, Card }
    public enum SvgImageColorizationMode { Default, None, Full, CommonPalette, CommandBar }
}

namespace DevExpress.Utils.Svg
{
    public class SvgImage { }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItemCollection : System.Collections.Generic.List<DXMenuItem> { }
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public string Caption { get; set; }
        public event EventHandler Click;
        public void GenerateClickEvent() => Click?.Invoke(this, EventArgs.Empty);
    }
    public class DXSubMenuItem : DXMenuItem { public DXMenuItemCollection Items { get; } = new DXMenuItemCollection(); }
    public class DXPopupMenu : DXSubMenuItem { }
}

namespace DevExpress.Utils
{
    public class SuperToolTip { }
}

namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager { void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos); }
}

namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control
    {
        public virtual object EditValue { get; set; }
        public event EventHandler EditValueChanged;
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : System.ComponentModel.Component
    {
        public virtual BaseEdit CreateEditor() => new BaseEdit();
    }
    public class RepositoryItemCollection : System.Collections.Generic.List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) => base.AddRange(items);
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form { }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
}

namespace DevExpress.Data
{
    public class DataColumnInfo
    {
        public DataColumnInfo(System.ComponentModel.PropertyDescriptor descriptor) : this(descriptor, false) { }
        public DataColumnInfo(System.ComponentModel.PropertyDescriptor descriptor, bool unbound) { PropertyDescriptor = descriptor; }
        public System.ComponentModel.PropertyDescriptor PropertyDescriptor { get; }
        public string Name => PropertyDescriptor?.Name;
        public string Caption => PropertyDescriptor?.DisplayName;
        public Type Type => PropertyDescriptor?.PropertyType;
        public bool ReadOnly => PropertyDescriptor?.IsReadOnly ?? true;
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel { public string SkinName { get; set; } }
}

namespace DevExpress.Utils
{
    public class ToolTipController : System.ComponentModel.Component { }
}

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
}
