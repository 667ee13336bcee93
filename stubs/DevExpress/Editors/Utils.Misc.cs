// Stand-in for the DevExpress library (DevExpress.Utils, .Behaviors, .Design, .Serializing, .Controls,
// DevExpress.XtraEditors.ButtonPanel, .TableLayout, .Camera, DevExpress.Data.Camera, DevExpress.Drawing,
// DevExpress.Portable): flyout panels, panel buttons, table definitions, a camera control without cameras,
// serialization and design attributes, fonts and paper kinds.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.ButtonPanel;

namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IButtonProperties
    {
        string Caption { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        bool Checked { get; set; }
        object Tag { get; set; }
    }
    public interface IBaseButton { IButtonProperties Properties { get; } }
}

namespace DevExpress.Utils
{
    /// <summary>A button of a panel's button bar (flyout panels, peek forms).</summary>
    public class BaseButton : IBaseButton, IButtonProperties
    {
        public BaseButton() { }
        public BaseButton(string caption) { Caption = caption; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool Checked { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public XtraEditors.ButtonsPanelControl.ButtonImageOptions ImageOptions { get; set; } = new XtraEditors.ButtonsPanelControl.ButtonImageOptions();
        public IButtonProperties Properties => this;
    }
    public class PeekFormButton : BaseButton
    {
        public PeekFormButton() { }
        public PeekFormButton(string caption, bool isChecked, XtraEditors.ButtonsPanelControl.ButtonImageOptions imageOptions, object style, string toolTip, int width, bool enabled,
            SuperToolTip superTip, bool useCaption, bool isLeft, bool visible, object tag, int groupIndex, bool useImage)
        { Caption = caption; Checked = isChecked; ImageOptions = imageOptions ?? ImageOptions; ToolTip = toolTip; Enabled = enabled; Visible = visible; Tag = tag; }
    }

    public class FlyoutPanelOptions
    {
        public Win.PopupToolWindowAnchor AnchorType { get; set; }
        public Win.PopupToolWindowAnimation AnimationType { get; set; }
        public Point Location { get; set; }
        public bool CloseOnOuterClick { get; set; } = true;
    }
    public class FlyoutPanelButtonOptions
    {
        public bool ShowButtonPanel { get; set; }
        public int ButtonPanelHeight { get; set; } = 30;
        public FlyoutPanelButtonPanelLocation ButtonPanelLocation { get; set; }
        public ContentAlignment ButtonPanelContentAlignment { get; set; }
        public List<IBaseButton> Buttons { get; } = new List<IBaseButton>();
    }
    public class FlyoutPanelBeakPanelOptions
    {
        public BeakPanelBeakLocation BeakLocation { get; set; }
        public bool CloseOnOuterClick { get; set; } = true;
    }

    /// <summary>A point with float coordinates (report layout units).</summary>
    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
        public static implicit operator PointF(PointFloat p) => new PointF(p.X, p.Y);
        public override string ToString() => $"{X}, {Y}";
    }

    public class FlyoutPanelEventArgs : EventArgs { }
    public delegate void FlyoutPanelEventHandler(object sender, FlyoutPanelEventArgs e);
    public class FlyoutPanelButtonClickEventArgs : EventArgs
    {
        public FlyoutPanelButtonClickEventArgs(BaseButton button) { Button = button; }
        public BaseButton Button { get; }
    }
    public delegate void FlyoutPanelButtonClickEventHandler(object sender, FlyoutPanelButtonClickEventArgs e);

    /// <summary>A panel that pops up over its owner control (ShowPopup / HidePopup), with an optional button bar.</summary>
    public class FlyoutPanel : XtraEditors.XtraUserControl, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        readonly FlowLayoutPanel buttonBar = new FlowLayoutPanel { Height = 30, FlowDirection = FlowDirection.RightToLeft, Visible = false };
        public FlyoutPanel() { Visible = false; Controls.Add(buttonBar); }
        public Control OwnerControl { get; set; }
        public FlyoutPanelOptions Options { get; } = new FlyoutPanelOptions();
        public FlyoutPanelButtonOptions OptionsButtonPanel { get; } = new FlyoutPanelButtonOptions();
        public FlyoutPanelBeakPanelOptions OptionsBeakPanel { get; } = new FlyoutPanelBeakPanelOptions();
        public int AnimationRate { get; set; }
        public bool IsPopupOpen { get; private set; }
        public event FlyoutPanelEventHandler Shown, Hiding, Hidden, Showing;
        public event FlyoutPanelButtonClickEventHandler ButtonClick;
        public object GetCurrentObjectInfo() => IsPopupOpen ? this : null;

        public void ShowPopup() => ShowPopup(false);
        public void ShowPopup(bool immediate)
        {
            if (IsPopupOpen) return;
            Showing?.Invoke(this, new FlyoutPanelEventArgs());
            var owner = OwnerControl ?? Parent;
            if (owner != null && Parent != owner) { Parent?.Controls.Remove(this); owner.Controls.Add(this); }
            BuildButtonBar();
            if (owner != null)
            {
                var anchor = Options.AnchorType;
                int x = anchor == Win.PopupToolWindowAnchor.Left || anchor == Win.PopupToolWindowAnchor.TopLeft ? 0
                    : anchor == Win.PopupToolWindowAnchor.Right || anchor == Win.PopupToolWindowAnchor.TopRight ? owner.ClientSize.Width - Width
                    : (owner.ClientSize.Width - Width) / 2;
                int y = anchor == Win.PopupToolWindowAnchor.Bottom ? owner.ClientSize.Height - Height
                    : anchor == Win.PopupToolWindowAnchor.Center || anchor == Win.PopupToolWindowAnchor.Left || anchor == Win.PopupToolWindowAnchor.Right ? (owner.ClientSize.Height - Height) / 2 : 0;
                Location = anchor == Win.PopupToolWindowAnchor.Manual ? Options.Location : new Point(Math.Max(0, x), Math.Max(0, y));
            }
            Visible = true;
            BringToFront();
            IsPopupOpen = true;
            Shown?.Invoke(this, new FlyoutPanelEventArgs());
        }
        public void HidePopup() => HidePopup(false);
        public void HidePopup(bool immediate)
        {
            if (!IsPopupOpen) return;
            Hiding?.Invoke(this, new FlyoutPanelEventArgs());
            Visible = false;
            IsPopupOpen = false;
            Hidden?.Invoke(this, new FlyoutPanelEventArgs());
        }
        void BuildButtonBar()
        {
            buttonBar.Controls.Clear();
            buttonBar.Visible = OptionsButtonPanel.ShowButtonPanel;
            buttonBar.Height = OptionsButtonPanel.ButtonPanelHeight;
            buttonBar.Dock = OptionsButtonPanel.ButtonPanelLocation == FlyoutPanelButtonPanelLocation.Top ? DockStyle.Top : DockStyle.Bottom;
            foreach (var b in OptionsButtonPanel.Buttons.OfType<BaseButton>().Where(b => b.Visible))
            {
                var btn = new Button { Text = b.Caption, Enabled = b.Enabled, AutoSize = true, Image = b.ImageOptions?.GetImage() };
                var button = b;
                btn.Click += (s, e) => ButtonClick?.Invoke(this, new FlyoutPanelButtonClickEventArgs(button));
                buttonBar.Controls.Add(btn);
            }
        }
    }

    /// <summary>The content area of a FlyoutPanel.</summary>
    public class FlyoutPanelControl : XtraEditors.PanelControl
    {
        public FlyoutPanel FlyoutPanel { get; set; }
    }

}

namespace DevExpress.Utils.Win
{
    public enum PopupToolWindowAnchor { Manual, Left, Top, Right, Bottom, Center, TopLeft, TopRight }
    public enum PopupToolWindowAnimation { Slide, Fade }
}

namespace DevExpress.Utils.Serializing
{
    public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection, Reference, SimpleCollection, NameCollection }
    public enum XtraSerializationFlags { None = 0, DefaultValue = 1, Cloneable = 2 }
    /// <summary>Marks a property for layout saving and restoring.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
        public XtraSerializablePropertyAttribute() : this(XtraSerializationVisibility.Visible) { }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) { Visibility = visibility; }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, bool useCreateItem) : this(visibility) { UseCreateItem = useCreateItem; }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility, XtraSerializationFlags flags) : this(visibility) { Flags = flags; }
        public XtraSerializablePropertyAttribute(int order) : this() { Order = order; }
        public XtraSerializationVisibility Visibility { get; }
        public bool UseCreateItem { get; }
        public XtraSerializationFlags Flags { get; }
        public int Order { get; }
    }
}

namespace DevExpress.Utils.Design
{
    /// <summary>Marks a member with a localized display name (the name given is used as is).</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DXDisplayNameAttribute : DisplayNameAttribute
    {
        public DXDisplayNameAttribute(Type resourceFinder, string resourceName) : base(resourceName) { }
        public DXDisplayNameAttribute(Type resourceFinder, string resourceName, string defaultDisplayName) : base(defaultDisplayName) { }
    }
    [AttributeUsage(AttributeTargets.All)]
    public class DXLocalizedDescriptionAttribute : DescriptionAttribute
    {
        public DXLocalizedDescriptionAttribute(Type resourceFinder, string resourceName) : base(resourceName) { }
    }
    [AttributeUsage(AttributeTargets.All)]
    public class DXHelpExcludeAttribute : Attribute
    {
        public DXHelpExcludeAttribute(bool exclude) { Exclude = exclude; }
        public bool Exclude { get; }
    }

    /// <summary>Shows an image-index property as a plain number list in property grids.</summary>
    public class ImageCollectionImagesConverter : Int32Converter { }
    public class BooleanTypeConverter : BooleanConverter { }
}

namespace DevExpress.Utils.Controls
{
    public static class ImageHelper
    {
        /// <summary>A copy of <paramref name="image"/> whose lower-left pixel colour is transparent.</summary>
        public static Image MakeTransparent(Image image)
        {
            if (image == null) return null;
            var bmp = new Bitmap(image);
            bmp.MakeTransparent(bmp.GetPixel(0, bmp.Height - 1));
            return bmp;
        }
    }
}

namespace DevExpress.Utils.Behaviors
{
    /// <summary>Holds behaviours attached to controls (none are attached here).</summary>
    public class BehaviorManager : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public BehaviorManager() { }
        public BehaviorManager(IContainer container) : this() { container?.Add(this); }
    }
}

namespace DevExpress.XtraEditors.TableLayout
{
    public enum TableDefinitionLengthType { Star, Pixel, Auto }
    public class TableDefinitionLength
    {
        public double Value { get; set; } = 1;
        public TableDefinitionLengthType Type { get; set; }
    }
    public abstract class TableDefinitionBase
    {
        public TableDefinitionLength Length { get; } = new TableDefinitionLength();
        public bool Visible { get; set; } = true;
    }
    public class TableRowDefinition : TableDefinitionBase { }
    public class TableColumnDefinition : TableDefinitionBase { }
}

namespace DevExpress.Data.Camera
{
    /// <summary>A camera known to the system.</summary>
    public class CameraDeviceInfo
    {
        public CameraDeviceInfo(string monikerString, string name) { MonikerString = monikerString; Name = name; }
        public string MonikerString { get; }
        public string Name { get; }
        public override string ToString() => Name;
    }
}

namespace DevExpress.XtraEditors.Camera
{
    using DevExpress.Data.Camera;

    /// <summary>An opened camera.</summary>
    public class CameraDevice
    {
        public CameraDevice(CameraDeviceInfo info) { Info = info; }
        public CameraDeviceInfo Info { get; }
        public Size Resolution { get; set; }
        public Size GetMaxResolution() => Resolution;
    }

    /// <summary>Shows a camera's picture. No camera drivers exist here: the device list is empty and a
    /// snapshot is the control's current picture.</summary>
    public class CameraControl : Control
    {
        public static List<CameraDeviceInfo> GetDevices() => new List<CameraDeviceInfo>();
        public static CameraDevice GetDevice(CameraDeviceInfo info) => info == null ? null : new CameraDevice(info);
        public CameraDevice Device { get; private set; }
        public void Start() { }
        public void Start(CameraDevice device) { Device = device; Invalidate(); }
        public void Stop() { Device = null; Invalidate(); }
        public Bitmap TakeSnapshot()
        {
            var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            return bmp;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Device == null ? "" : Device.Info.Name, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}

namespace DevExpress.Drawing
{
    [Flags]
    public enum DXFontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }
    public enum DXGraphicsUnit { World, Display, Pixel, Point, Inch, Document, Millimeter }

    /// <summary>A font description, convertible to a GDI+ font.</summary>
    public class DXFont
    {
        public DXFont(string name, float size) : this(name, size, DXFontStyle.Regular) { }
        public DXFont(string name, float size, DXFontStyle style) { Name = name; Size = size; Style = style; }
        public DXFont(string name, float size, DXFontStyle style, DXGraphicsUnit unit) : this(name, size, style) { Unit = unit; }
        public string Name { get; }
        public float Size { get; }
        public DXFontStyle Style { get; }
        public DXGraphicsUnit Unit { get; } = DXGraphicsUnit.Point;
        public bool Bold => (Style & DXFontStyle.Bold) != 0;
        public static implicit operator Font(DXFont f) => f == null ? null : new Font(f.Name, f.Size, (FontStyle)(int)f.Style);
        public static implicit operator DXFont(Font f) => f == null ? null : new DXFont(f.Name, f.Size, (DXFontStyle)(int)f.Style);
    }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind { Custom = 0, Letter = 1, Legal = 5, A3 = 8, A4 = 9, A5 = 11 }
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

namespace DevExpress.Portable
{
    public struct PortablePadding
    {
        public PortablePadding(int all) : this(all, all, all, all) { }
        public PortablePadding(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public static implicit operator Padding(PortablePadding p) => new Padding(p.Left, p.Top, p.Right, p.Bottom);
    }
}

namespace DevExpress.Portable.Input
{
    /// <summary>Key data of a key press, independent of the UI framework.</summary>
    public class PortableKeyEventArgs : EventArgs
    {
        public PortableKeyEventArgs(Keys keyData) { KeyData = keyData; }
        public Keys KeyData { get; }
        public PortableKeys KeyCode => (PortableKeys)(KeyData & Keys.KeyCode);
        public Keys Modifiers => KeyData & Keys.Modifiers;
        public bool Control => (KeyData & Keys.Control) != 0;
        public bool Shift => (KeyData & Keys.Shift) != 0;
        public bool Alt => (KeyData & Keys.Alt) != 0;
        public bool Handled { get; set; }
        public static implicit operator PortableKeyEventArgs(KeyEventArgs e) => new PortableKeyEventArgs(e.KeyData);
    }
}
