// Stand-in for the DevExpress library (DevExpress.XtraEditors.ViewInfo, .Drawing): the layout of an editor's
// parts for painting (view infos) and the painters that draw an editor's value into given bounds, as a grid
// cell does. Standalone editors of this stand-in paint through their inner WinForms controls instead.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>Bounds and appearance of a control's parts.</summary>
    public partial class BaseStyleControlViewInfo
    {
        AppearanceObject paintAppearance;
        AppearanceDefault defaultAppearance;
        public Rectangle Bounds { get; set; }
        public Rectangle ClientRect { get; protected set; }
        public Rectangle ContentRect { get; protected set; }
        public virtual AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject PaintAppearance => paintAppearance ?? (paintAppearance = BuildPaintAppearance());
        public AppearanceDefault DefaultAppearance => defaultAppearance ?? (defaultAppearance = CreateDefaultAppearance());
        public TextOptions DefaultTextOptions { get; } = new TextOptions();
        public bool Enabled { get; set; } = true;
        public bool IsReady { get; protected set; }
        public virtual bool FillBackground => true;
        public ObjectPainter BorderPainter { get; } = new BorderPainter();
        protected virtual AppearanceDefault CreateDefaultAppearance() => new AppearanceDefault(SystemColors.WindowText, SystemColors.Window) { Font = Control.DefaultFont };
        AppearanceObject BuildPaintAppearance()
        {
            var a = new AppearanceObject();
            var d = DefaultAppearance;
            a.Font = d.Font ?? Control.DefaultFont; a.ForeColor = d.ForeColor; a.BackColor = d.BackColor;
            var own = Appearance;
            if (own.Options.UseFont) a.Font = own.Font;
            if (own.Options.UseForeColor) a.ForeColor = own.ForeColor;
            if (own.Options.UseBackColor) a.BackColor = own.BackColor;
            if (own.Options.UseTextOptions) a.TextOptions.Assign(own.TextOptions);
            return a;
        }
        /// <summary>Rebuilds the paint appearance from the default and own appearance.</summary>
        public virtual void UpdatePaintAppearance() { defaultAppearance = null; paintAppearance = null; }
        public virtual void Clear() { Bounds = ClientRect = ContentRect = Rectangle.Empty; IsReady = false; }
        public virtual void Offset(int x, int y)
        {
            Bounds = Move(Bounds, x, y); ClientRect = Move(ClientRect, x, y); ContentRect = Move(ContentRect, x, y);
        }
        static Rectangle Move(Rectangle r, int x, int y) { r.Offset(x, y); return r; }
        public virtual Cursor GetMouseCursor(Point point) => Cursors.Default;
        /// <summary>Lays the parts out inside <paramref name="bounds"/>.</summary>
        public virtual void CalcViewInfo(Graphics g, MouseButtons buttons, Point mousePosition, Rectangle bounds)
        {
            Clear();
            Bounds = bounds;
            ClientRect = Rectangle.Inflate(bounds, -1, -1);
            CalcContentRect(ClientRect);
            IsReady = true;
        }
        public void CalcViewInfo(Graphics g) => CalcViewInfo(g, MouseButtons.None, Point.Empty, Bounds);
        protected virtual void CalcContentRect(Rectangle bounds) { ContentRect = bounds; }
        protected virtual Size CalcContentSize(Graphics g)
        {
            var size = TextRenderer.MeasureText(g, "Wg", PaintAppearance.Font);
            return new Size(size.Width, size.Height + 2);
        }
    }

    public class BaseEditViewInfo : BaseStyleControlViewInfo
    {
        object editValue;
        protected string fDisplayText = "";
        public BaseEditViewInfo(RepositoryItem item) { Item = item; Appearance.Assign(item?.Appearance); }
        public RepositoryItem Item { get; }
        public BaseEdit OwnerEdit => Item?.OwnerEdit;
        public InplaceType InplaceType => OwnerEdit != null ? InplaceType.Standalone : InplaceType.Grid;
        public bool IsCellSelected { get; set; }
        public string DisplayText => fDisplayText;
        public object EditValue { get => editValue; set { editValue = value; OnEditValueChanged(); } }
        protected virtual void OnEditValueChanged() { fDisplayText = Item?.GetDisplayText(editValue) ?? Convert.ToString(editValue); }
        protected virtual bool CanFastRecalcViewInfo(Rectangle bounds, Point mousePosition) => IsReady && bounds == Bounds;
        public virtual int ImageIndex => -1;
        public virtual Size ImageSize => Size.Empty;
        public virtual int HorzImageIndent => 2;
    }

    public class TextEditViewInfo : BaseEditViewInfo
    {
        protected Rectangle fMaskBoxRect;
        public TextEditViewInfo(RepositoryItem item) : base(item) { }
        public Rectangle MaskBoxRect => fMaskBoxRect;
        protected override void CalcContentRect(Rectangle bounds) { base.CalcContentRect(bounds); fMaskBoxRect = Rectangle.Inflate(ContentRect, -1, -1); }
        public override void Clear() { base.Clear(); fMaskBoxRect = Rectangle.Empty; }
        public override void Offset(int x, int y) { base.Offset(x, y); fMaskBoxRect.Offset(x, y); }
        protected bool IsShowNullValuePrompt() => Item is RepositoryItemTextEdit t && !string.IsNullOrEmpty(t.NullValuePrompt) && Item.IsNullValue(EditValue);
        public override Cursor GetMouseCursor(Point point) => MaskBoxRect.Contains(point) ? Cursors.IBeam : base.GetMouseCursor(point);
    }
    /// <summary>A view info that can tell the height its content needs at a given width.</summary>
    public interface IHeightAdaptable { int CalcHeight(GraphicsCache cache, int width); }

    public class MemoEditViewInfo : TextEditViewInfo, IHeightAdaptable
    {
        public MemoEditViewInfo(RepositoryItem item) : base(item) { }
        /// <summary>The height of the wrapped display text at this width.</summary>
        public int CalcHeight(GraphicsCache cache, int width) => TextRenderer.MeasureText(cache.Graphics, DisplayText ?? "", Appearance.Font ?? Control.DefaultFont, new Size(System.Math.Max(width, 1), int.MaxValue), TextFormatFlags.WordBreak).Height;
    }

    /// <summary>A text area with the item's buttons at its side (each 18 pixels wide unless set).</summary>
    public class PopupBaseEditViewInfo : TextEditViewInfo
    {
        public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { }
        public Rectangle ButtonsRect { get; private set; }
        protected override void CalcContentRect(Rectangle bounds)
        {
            int width = 0;
            if (Item is RepositoryItemButtonEdit b)
                foreach (var button in b.Buttons) if (button.Visible) width += button.Width > 0 ? button.Width : 18;
            ButtonsRect = new Rectangle(bounds.Right - width, bounds.Top, width, bounds.Height);
            base.CalcContentRect(new Rectangle(bounds.Left, bounds.Top, bounds.Width - width, bounds.Height));
        }
    }
    public class TreeListLookUpEditBaseViewInfo : PopupBaseEditViewInfo { public TreeListLookUpEditBaseViewInfo(RepositoryItem item) : base(item) { } }
    public class PopupContainerEditViewInfo : PopupBaseEditViewInfo { public PopupContainerEditViewInfo(RepositoryItem item) : base(item) { } }
    public class ComboBoxViewInfo : PopupBaseEditViewInfo { public ComboBoxViewInfo(RepositoryItem item) : base(item) { } }
    public class DateEditViewInfo : PopupBaseEditViewInfo { public DateEditViewInfo(RepositoryItem item) : base(item) { } }
    public class HyperLinkEditViewInfo : PopupBaseEditViewInfo
    {
        public HyperLinkEditViewInfo(RepositoryItem item) : base(item) { }
        protected override AppearanceDefault CreateDefaultAppearance() { var d = base.CreateDefaultAppearance(); d.ForeColor = Color.Blue; return d; }
        public override Cursor GetMouseCursor(Point point) => ContentRect.Contains(point) ? Cursors.Hand : base.GetMouseCursor(point);
    }
    public class ImageComboBoxEditViewInfo : ComboBoxViewInfo
    {
        public ImageComboBoxEditViewInfo(RepositoryItem item) : base(item) { }
        public new RepositoryItemImageComboBox Item => (RepositoryItemImageComboBox)base.Item;
        public override int ImageIndex => Item.Items.GetItem(EditValue)?.ImageIndex ?? -1;
        public override Size ImageSize => ImageIndex < 0 ? Size.Empty : ImageCollection.GetImageListSize(Item.SmallImages);
    }
    public class ProgressBarViewInfo : BaseEditViewInfo
    {
        public ProgressBarViewInfo(RepositoryItem item) : base(item) { }
        public new RepositoryItemProgressBar Item => (RepositoryItemProgressBar)base.Item;
        /// <summary>The filled part of the content for the current value.</summary>
        public Rectangle ProgressRect
        {
            get
            {
                var p = Item; double v = 0;
                try { v = Convert.ToDouble(EditValue ?? 0); } catch (FormatException) { }
                var frac = p.Maximum == p.Minimum ? 0 : Math.Max(0, Math.Min(1, (v - p.Minimum) / (p.Maximum - p.Minimum)));
                return new Rectangle(ContentRect.X, ContentRect.Y, (int)(ContentRect.Width * frac), ContentRect.Height);
            }
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>Drawing primitives used by painters.</summary>
    public class XPaint
    {
        public static XPaint Graphics { get; } = new XPaint();
        public void FillRectangle(Graphics g, Brush brush, Rectangle r) => g.FillRectangle(brush, r);
        public void DrawFocusRectangle(Graphics g, Rectangle r, Color foreColor, Color backColor) => ControlPaint.DrawFocusRectangle(g, r, foreColor, backColor);
        public void DrawImage(GraphicsCache cache, object images, int index, Rectangle dest, bool enabled)
        {
            var image = ImageCollection.GetImageListImage(images, index);
            if (image != null) DrawImage(cache.Graphics, image, dest, new Rectangle(Point.Empty, image.Size), enabled);
        }
        public void DrawImage(Graphics g, Image image, Rectangle dest, Rectangle src, bool enabled)
        {
            if (image == null) return;
            if (enabled) g.DrawImage(image, dest, src, GraphicsUnit.Pixel);
            else ControlPaint.DrawImageDisabled(g, image, dest.X, dest.Y, Color.Transparent);
        }
    }

    public class ControlGraphicsInfoArgs : ObjectInfoArgs
    {
        public ControlGraphicsInfoArgs(BaseStyleControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) : base(cache, bounds, ObjectState.Normal) { ViewInfo = viewInfo; }
        public BaseStyleControlViewInfo ViewInfo { get; }
        public XPaint Paint => XPaint.Graphics;
    }

    /// <summary>Draws an editor's view info: background, then content.</summary>
    public class BaseControlPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo;
            if (vi.FillBackground) using (var b = new SolidBrush(vi.PaintAppearance.BackColor.IsEmpty ? SystemColors.Window : vi.PaintAppearance.BackColor)) info.Paint.FillRectangle(info.Graphics, b, vi.Bounds);
            DrawContent(info);
        }
        protected virtual void DrawContent(ControlGraphicsInfoArgs info) { }
    }
    public class BaseEditPainter : BaseControlPainter { }
    public class TextEditPainter : BaseEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info) { DrawTextBoxArea(info); }
        protected virtual void DrawTextBoxArea(ControlGraphicsInfoArgs info)
        {
            if (info.ViewInfo is TextEditViewInfo vi && !vi.MaskBoxRect.IsEmpty) DrawString(info, vi.MaskBoxRect, vi.DisplayText, vi.PaintAppearance);
        }
        protected virtual void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance)
            => appearance.DrawString(info.Cache, text, bounds);
    }
    public class ButtonEditPainter : TextEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            base.DrawContent(info);
            if (info.ViewInfo is PopupBaseEditViewInfo vi && !vi.ButtonsRect.IsEmpty)
                ControlPaint.DrawComboButton(info.Graphics, vi.ButtonsRect, vi.Enabled ? ButtonState.Normal : ButtonState.Inactive);
        }
    }
    public class PopupBaseEditPainter : ButtonEditPainter { }
    public class ImageComboBoxEditPainter : PopupBaseEditPainter { }
    public class HyperLinkEditPainter : ButtonEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info) { base.DrawContent(info); DrawPicture(info); }
        protected virtual void DrawPicture(ControlGraphicsInfoArgs info) { }
    }
    public class ProgressBarPainter : BaseEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            if (info.ViewInfo is ProgressBarViewInfo vi) using (var b = new SolidBrush(SystemColors.Highlight)) info.Paint.FillRectangle(info.Graphics, b, vi.ProgressRect);
        }
    }
}
