// Stand-in for the DevExpress library (DevExpress.Utils, DevExpress.Utils.Menu, DevExpress.Utils.Drawing):
// image options, popup menus shown as WinForms context menus, and drawing helpers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils
{
    /// <summary>Image of an element: a bitmap, an index into an image list, or an SVG image.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ImageOptions
    {
        Image image;
        public virtual Image Image { get => image; set { image = value; OnChanged(); } }
        public int ImageIndex { get; set; } = -1;
        public object Images { get; set; }
        public object ImageList { get => Images; set => Images = value; }
        public SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public SvgImageColorizationMode SvgImageColorizationMode { get; set; }
        public event EventHandler Changed;
        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        /// <summary>The bitmap to draw: the image, else the image list's entry, else the rendered SVG image.</summary>
        public Image GetImage()
        {
            if (image != null) return image;
            var fromList = ImageCollection.GetImageListImage(Images, ImageIndex);
            if (fromList != null) return fromList;
            return SvgImage?.Render(SvgImageSize.IsEmpty ? new Size(16, 16) : SvgImageSize, null);
        }
        public virtual void Assign(ImageOptions source)
        {
            if (source == null) return;
            image = source.image; ImageIndex = source.ImageIndex; Images = source.Images; SvgImage = source.SvgImage; SvgImageSize = source.SvgImageSize; OnChanged();
        }
        public virtual void Reset() { image = null; ImageIndex = -1; Images = null; SvgImage = null; OnChanged(); }
    }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItemCollection : List<DXMenuItem>
    {
        public new DXMenuItem Add(DXMenuItem item) { base.Add(item); return item; }
    }

    /// <summary>A command of a popup menu.</summary>
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { ImageOptions.Image = image; }
        public DXMenuItem(string caption, EventHandler click, Image image, DXMenuItemPriority priority) : this(caption, click, image) { }
        public DXMenuItem(string caption, EventHandler click, SvgImage svgImage, DXMenuItemPriority priority) : this(caption, click) { ImageOptions.SvgImage = svgImage; }
        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public SvgImage SvgImage { get => ImageOptions.SvgImage; set => ImageOptions.SvgImage = value; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public Keys Shortcut { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public event EventHandler Click;
        protected virtual void OnClick() => Click?.Invoke(this, EventArgs.Empty);
        public void GenerateClickEvent() => OnClick();

        internal virtual ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, ImageOptions.GetImage(), (s, e) => OnClick()) { Enabled = Enabled, Visible = Visible, Tag = this };
            return item;
        }
    }

    public enum DXMenuItemPriority { Normal, High, Low }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption) { Checked = check; ImageOptions.Image = image; if (checkedChanged != null) CheckedChanged += checkedChanged; }
        bool isChecked;
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler CheckedChanged;
        protected override void OnClick() { Checked = !Checked; base.OnClick(); }
        internal override ToolStripItem CreateToolStripItem() { var i = (ToolStripMenuItem)base.CreateToolStripItem(); i.Checked = Checked; return i; }
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }
        public DXSubMenuItem(string caption, EventHandler beforePopup) : base(caption) { if (beforePopup != null) BeforePopup += beforePopup; }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
        public event EventHandler BeforePopup;
        internal override ToolStripItem CreateToolStripItem()
        {
            BeforePopup?.Invoke(this, EventArgs.Empty);
            var item = new ToolStripMenuItem(Caption, ImageOptions.GetImage()) { Enabled = Enabled, Visible = Visible, Tag = this };
            DXPopupMenu.Fill(item.DropDownItems, Items);
            return item;
        }
    }

    public enum MenuViewType { Menu, RibbonMiniToolbar }

    /// <summary>A popup menu; shown through a WinForms context menu strip.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        public DXPopupMenu(EventHandler beforePopup) : base("", beforePopup) { }
        public MenuViewType MenuViewType { get; set; }
        public event EventHandler CloseUp;

        internal static void Fill(ToolStripItemCollection target, IEnumerable<DXMenuItem> items)
        {
            foreach (var i in items)
            {
                if (!i.Visible) continue;
                if (i.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(i.CreateToolStripItem());
            }
        }
        /// <summary>Shows the menu at <paramref name="pos"/> (client coordinates of <paramref name="control"/>).</summary>
        public void ShowPopup(Control control, Point pos)
        {
            var strip = new ContextMenuStrip();
            Fill(strip.Items, Items);
            strip.Closed += (s, e) => { CloseUp?.Invoke(this, EventArgs.Empty); };
            strip.Show(control, pos);
        }
    }

    public interface IDXMenuManager
    {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos);
    }

    /// <summary>Shows DX popup menus as WinForms context menus.</summary>
    public class MenuManagerHelper : IDXMenuManager
    {
        public static IDXMenuManager Standard { get; } = new MenuManagerHelper();
        public static void ShowMenu(DXPopupMenu menu, object lookAndFeel, IDXMenuManager manager, Control control, Point pos)
            => (manager ?? Standard).ShowPopupMenu(menu, control, pos);
        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos) => menu.ShowPopup(control, pos);
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Drawing context: a Graphics with cached pens, brushes and fonts.</summary>
    public class GraphicsCache : IDisposable
    {
        readonly bool ownsGraphics;
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) { Graphics = e.Graphics; }
        public GraphicsCache(DXPaintEventArgs e) { Graphics = e.Graphics; }
        public Graphics Graphics { get; }
        public DevExpress.XtraEditors.Drawing.XPaint Paint => DevExpress.XtraEditors.Drawing.XPaint.Graphics;
        public Brush GetSolidBrush(Color color) => new SolidBrush(color);
        public Pen GetPen(Color color) => new Pen(color);
        public Pen GetPen(Color color, int width) => new Pen(color, width);
        public Font GetFont(Font font, FontStyle style) => ResourceCache.DefaultCache.GetFont(font, style);
        public void FillRectangle(Brush brush, Rectangle r) => Graphics.FillRectangle(brush, r);
        public void FillRectangle(Brush brush, int x, int y, int width, int height) => Graphics.FillRectangle(brush, x, y, width, height);
        public void FillRectangle(Color color, Rectangle r) { using (var b = new SolidBrush(color)) Graphics.FillRectangle(b, r); }
        public void DrawRectangle(Pen pen, Rectangle r) => Graphics.DrawRectangle(pen, r);
        public void DrawString(string text, Font font, Brush brush, Rectangle r, StringFormat format) => Graphics.DrawString(text, font, brush, r, format);
        public void DrawString(string text, Font font, Brush brush, RectangleF r, StringFormat format) => Graphics.DrawString(text, font, brush, r, format);
        public void DrawImage(Image image, Rectangle r) => Graphics.DrawImage(image, r);
        public void DrawImage(Image image, Point p) => Graphics.DrawImage(image, p);
        public SizeF CalcTextSize(string text, Font font, StringFormat format, int maxWidth) => Graphics.MeasureString(text ?? "", font, maxWidth, format);
        public void Dispose() { if (ownsGraphics) Graphics.Dispose(); }
    }

    public class DXPaintEventArgs : PaintEventArgs
    {
        public DXPaintEventArgs(PaintEventArgs e) : base(e.Graphics, e.ClipRectangle) { }
    }

    /// <summary>Shares fonts derived from a base font and a style.</summary>
    public class ResourceCache
    {
        public static ResourceCache DefaultCache { get; } = new ResourceCache();
        readonly Dictionary<Tuple<Font, FontStyle>, Font> fonts = new Dictionary<Tuple<Font, FontStyle>, Font>();
        public Font GetFont(Font font, FontStyle style)
        {
            lock (fonts)
            {
                var key = Tuple.Create(font, style);
                if (!fonts.TryGetValue(key, out var f)) fonts[key] = f = new Font(font, style);
                return f;
            }
        }
    }

    /// <summary>What a painter draws: bounds, state and cache.</summary>
    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) { Cache = cache; Bounds = bounds; State = state; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics => Cache?.Graphics;
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }

    public class ObjectPainter
    {
        public virtual Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e) => e.Bounds;
    }
    public class BorderPainter : ObjectPainter { }
}
