// Stand-in for the DevExpress library (DevExpress.XtraEditors): forms, user controls, buttons, labels, panels,
// split containers and other plain controls, each derived from the nearest WinForms control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight, TopCenter, TopLeft, TopRight, BottomCenter, BottomLeft, BottomRight }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }
    public enum DropDownArrowStyle { Default, Show, SplitButton, Hide }
    public enum FindPanelBehavior { Default, Filter, Search }
    public enum TileItemContentAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Manual }
    public enum TileItemBorderVisibility { Auto, Always, Never }
    public enum TileItemImageScaleMode { Default, NoScale, Stretch, ZoomInside, ZoomOutside, Squeeze }
    public enum LineLocation { Default, Top, Bottom, Left, Right, Center }
    public enum LineOrientation { Default, Horizontal, Vertical }
    public enum BaseButtonPaintStyle { Default, Light }

    public class SimpleButtonImageOptions : ImageOptions
    {
        public ImageLocation Location { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public int ImageToTextIndent { get; set; }
    }

    /// <summary>Shares look-and-feel settings between editors that name it.</summary>
    public class StyleController : Component
    {
        public StyleController() { }
        public StyleController(IContainer container) : this() { container?.Add(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Base of the DX controls that are not plain WinForms controls (editors, composite controls).</summary>
    public class BaseControl : Control, ISupportInitialize
    {
        public virtual void BeginInit() => SuspendLayout();
        public virtual void EndInit() => ResumeLayout();
        public BaseControl() { SetStyle(ControlStyles.Selectable, true); }
        public virtual BorderStyles BorderStyle { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        ToolTipController toolTipController;
        /// <summary>The controller asked for this control's tool tips (GetActiveObjectInfo).</summary>
        public ToolTipController ToolTipController { get => toolTipController; set { toolTipController = value; value?.AddClientControl(this); } }
        public virtual string ToolTip { get; set; } = "";
        public string ToolTipTitle { get; set; } = "";
        public ToolTipIconType ToolTipIconType { get; set; }
        public DefaultBoolean ToolTipAnchor { get; set; }
        public virtual SuperToolTip SuperTip { get; set; }
        public bool ShowToolTips { get; set; } = true;
        public object StyleController { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        public virtual void LayoutChanged() => PerformLayout();
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            var text = SuperTip?.ToString() ?? ToolTip;
            if (ShowToolTips && !string.IsNullOrEmpty(text)) (ToolTipController ?? ToolTipController.DefaultController).SetToolTip(this, text);
        }
    }

    public class XtraForm : Form
    {
        public XtraForm() { }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SvgImageIcon IconOptions { get; } = new SvgImageIcon();
        /// <summary>Whether the title bar shows the close button; WinForms keeps its own, so this is only kept.</summary>
        public bool CloseBox { get; set; } = true;
    }

    /// <summary>The icon of an XtraForm: an image, an SVG image or a plain icon.</summary>
    public class SvgImageIcon : ImageOptions
    {
        public Icon Icon { get; set; }
        public bool ShowIcon { get; set; } = true;
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SuperToolTip SuperTip { get; set; }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool FireScrollEventOnMouseWheel { get; set; }
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
        public event XtraScrollEventHandler Scroll;
        protected override void OnScroll(ScrollEventArgs se) { base.OnScroll(se); Scroll?.Invoke(this, new XtraScrollEventArgs(se.Type, se.OldValue, se.NewValue, se.ScrollOrientation)); }
    }
    public class XtraScrollEventArgs : ScrollEventArgs
    {
        public XtraScrollEventArgs(ScrollEventType type, int oldValue, int newValue, ScrollOrientation scroll) : base(type, oldValue, newValue, scroll) { }
    }
    public delegate void XtraScrollEventHandler(object sender, XtraScrollEventArgs e);

    /// <summary>A push button drawn by the control itself (image and caption); a DX control, so it carries BaseControl's tool tips.</summary>
    public class SimpleButton : BaseControl, IButtonControl
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        bool pressed, isDefault;
        public SimpleButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            ImageOptions.Changed += (s, e) => Invalidate();
            appearance.Changed += (s, e) => appearance.ApplyTo(this);
        }
        protected override Size DefaultSize => new Size(75, 23);
        public AppearanceObject Appearance => appearance;
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public int ImageIndex { get => ImageOptions.ImageIndex; set { ImageOptions.ImageIndex = value; Invalidate(); } }
        public object ImageList { get => ImageOptions.Images; set => ImageOptions.Images = value; }
        public ImageLocation ImageLocation { get => ImageOptions.Location; set => ImageOptions.Location = value; }
        public BorderStyles ButtonStyle { get; set; }
        public BaseButtonPaintStyle PaintStyle { get; set; }
        public bool AllowFocus { get => GetStyle(ControlStyles.Selectable); set => SetStyle(ControlStyles.Selectable, value); }
        public bool AllowHtmlDraw { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public AutoSizeMode AutoSizeMode { get; set; }
        public DialogResult DialogResult { get; set; }
        public void NotifyDefault(bool value) { isDefault = value; Invalidate(); }
        public void PerformClick() { if (CanSelect || Enabled) OnClick(EventArgs.Empty); }
        protected override void OnClick(EventArgs e)
        {
            var form = FindForm();
            if (form != null && DialogResult != DialogResult.None) form.DialogResult = DialogResult;
            base.OnClick(e);
        }
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); if (e.Button == MouseButtons.Left) { pressed = true; Invalidate(); } }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); pressed = false; Invalidate(); }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); if (e.KeyCode == Keys.Space) PerformClick(); }
        protected override bool ProcessMnemonic(char charCode) { if (Enabled && Visible && IsMnemonic(charCode, Text)) { PerformClick(); return true; } return base.ProcessMnemonic(charCode); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }
        /// <summary>The frame, then the image before the caption (or alone, centred).</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            ControlPaint.DrawButton(e.Graphics, ClientRectangle, !Enabled ? ButtonState.Inactive : pressed ? ButtonState.Pushed : ButtonState.Normal);
            if (isDefault || Focused) e.Graphics.DrawRectangle(SystemPens.Highlight, 0, 0, Width - 1, Height - 1);
            var image = ImageOptions.GetImage();
            var r = Rectangle.Inflate(ClientRectangle, -3, -3);
            if (image != null)
            {
                int x = string.IsNullOrEmpty(Text) ? r.X + (r.Width - image.Width) / 2 : r.X + 2;
                if (Enabled) e.Graphics.DrawImage(image, x, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
                else ControlPaint.DrawImageDisabled(e.Graphics, image, x, r.Y + (r.Height - image.Height) / 2, BackColor);
                if (!string.IsNullOrEmpty(Text)) r = Rectangle.FromLTRB(x + image.Width + 4, r.Top, r.Right, r.Bottom);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A button that shows a drop-down control (a popup menu or any control) from its arrow.</summary>
    public class DropDownButton : SimpleButton
    {
        public object DropDownControl { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public object MenuManager { get; set; }
        public bool ActAsDropDown { get; set; }
        public event EventHandler ArrowButtonClick;
        public event ShowDropDownControlEventHandler ShowDropDownControl;
        public void ShowDropDown()
        {
            var args = new ShowDropDownControlEventArgs { DropDownControl = DropDownControl };
            ShowDropDownControl?.Invoke(this, args);
            if (!args.Allow) return;
            if (args.DropDownControl != null) DropDownControl = args.DropDownControl;
            var p = new Point(0, Height);
            switch (DropDownControl)
            {
                case Utils.Menu.DXPopupMenu menu: menu.ShowPopup(this, p); break;
                case ContextMenuStrip strip: strip.Show(this, p); break;
                case IDXDropDownControl dd: dd.Show(this, PointToScreen(p)); break;
                case Control c: new ToolStripDropDown { Items = { new ToolStripControlHost(c) } }.Show(this, p); break;
            }
        }
        protected override void OnClick(EventArgs e)
        {
            if (ActAsDropDown || DropDownArrowStyle == DropDownArrowStyle.SplitButton && PointToClient(MousePosition).X > Width - 16)
            { ArrowButtonClick?.Invoke(this, e); ShowDropDown(); return; }
            base.OnClick(e);
        }
    }
    public interface IDXDropDownControl { void Show(object manager, Point showPoint); void Hide(); }

    /// <summary>A push button that stays down: a check box shown as a button.</summary>
    public class CheckButton : CheckBox
    {
        public CheckButton() { base.Appearance = System.Windows.Forms.Appearance.Button; TextAlign = ContentAlignment.MiddleCenter; }
        public new AppearanceObject Appearance { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public int GroupIndex { get; set; }
        public bool AllowAllUnchecked { get; set; }
        public void Toggle() => Checked = !Checked;
        public BaseButtonPaintStyle PaintStyle { get; set; }
        public BorderStyles ButtonStyle { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public object StyleController { get; set; }
        public bool AllowFocus { get => GetStyle(ControlStyles.Selectable); set => SetStyle(ControlStyles.Selectable, value); }
        protected override void OnCheckedChanged(EventArgs e)
        {
            // Buttons of one group index act like radio buttons.
            if (Checked && GroupIndex > 0 && Parent != null)
                foreach (var other in Parent.Controls.OfType<CheckButton>().Where(b => b != this && b.GroupIndex == GroupIndex)) other.Checked = false;
            base.OnCheckedChanged(e);
        }
        protected override void OnClick(EventArgs e)
        {
            if (Checked && GroupIndex > 0 && !AllowAllUnchecked) return;
            base.OnClick(e);
        }
        protected override void OnCreateControl() { base.OnCreateControl(); Appearance.ApplyTo(this); if (Image == null) Image = ImageOptions.GetImage(); }
    }

    public class LabelControl : Label, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public LabelControl() { base.AutoSize = true; Appearance.Changed += (s, e) => ApplyAppearance(); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        public LabelAutoSizeMode AutoSizeMode
        {
            get => autoSizeMode;
            set { autoSizeMode = value; base.AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
        public bool AllowHtmlString { get; set; }
        BorderStyles borderStyle;
        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.Default || value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public LineLocation LineLocation { get; set; }
        public LineOrientation LineOrientation { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public object StyleController { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public event HyperlinkClickEventHandler HyperlinkClick;
        protected void RaiseHyperlinkClick(HyperlinkClickEventArgs e) => HyperlinkClick?.Invoke(this, e);
        void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            if (Appearance.Options.UseTextOptions)
            {
                var t = Appearance.TextOptions;
                int h = t.HAlignment == HorzAlignment.Center ? 1 : t.HAlignment == HorzAlignment.Far ? 2 : 0;
                int v = t.VAlignment == VertAlignment.Top ? 0 : t.VAlignment == VertAlignment.Bottom ? 2 : 1;
                TextAlign = (ContentAlignment)(1 << (v * 4 + h));
            }
        }
        protected override void OnCreateControl() { base.OnCreateControl(); ApplyAppearance(); if (Image == null) Image = ImageOptions.GetImage(); }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Vertical auto size: fixed width, height grows with the wrapped text (a layout control sizes its own items).
            if (autoSizeMode == LabelAutoSizeMode.Vertical && IsHandleCreated && !(Parent is DevExpress.XtraLayout.LayoutControl))
            {
                var h = TextRenderer.MeasureText(Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height + Padding.Vertical;
                if (h != Height) Height = h;
            }
        }
    }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    /// <summary>A label drawn as a link; clicking raises Click and HyperlinkClick.</summary>
    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl() { Cursor = Cursors.Hand; ForeColor = Color.Blue; }
        protected override void OnCreateControl() { base.OnCreateControl(); Font = new Font(Font, Font.Style | FontStyle.Underline); }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            RaiseHyperlinkClick(new HyperlinkClickEventArgs { Link = Text, Text = Text, MouseArgs = e as MouseEventArgs });
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(); }
        public bool AllowHtmlText { get; set; }
        public PanelControl() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        BorderStyles borderStyle;
        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public bool FireScrollEventOnMouseWheel { get; set; }
    }

    /// <summary>A panel with a caption.</summary>
    public class GroupControl : PanelControl
    {
        public GroupControl() { Padding = new Padding(2, 22, 2, 2); ((Panel)this).BorderStyle = System.Windows.Forms.BorderStyle.None; }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public bool ShowCaption { get; set; } = true;
        public Locations CaptionLocation { get; set; }
        public GroupStyle GroupStyle { get; set; }
        public ImageOptions CaptionImageOptions { get; } = new ImageOptions();
        public List<ButtonPanel.IBaseButton> CustomHeaderButtons { get; } = new List<ButtonPanel.IBaseButton>();
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = ClientRectangle; r.Width--; r.Height--;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
            if (!ShowCaption) return;
            var cap = new Rectangle(0, 0, Width, 20);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, cap);
            TextRenderer.DrawText(e.Graphics, Text, AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font, new Rectangle(4, 0, Width - 8, 20), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A panel of a SplitContainerControl, with an optional caption.</summary>
    public class SplitGroupPanel : GroupControl
    {
        public SplitGroupPanel() { ShowCaption = false; }
        public new bool ShowCaption
        {
            get => base.ShowCaption;
            set { base.ShowCaption = value; Padding = value ? new Padding(2, 22, 2, 2) : Padding.Empty; Invalidate(); }
        }
        protected override void OnPaint(PaintEventArgs e) { if (ShowCaption) base.OnPaint(e); }
    }

    /// <summary>Two panels with a splitter between them.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        public new void BeginInit() => SuspendLayout();
        public new void EndInit() => ResumeLayout();
        public SplitContainerControl()
        {
            Orientation = Orientation.Vertical;
            SplitterMoved += (s, e) => SplitterPositionChanged?.Invoke(this, e);
            base.Panel1.Controls.Add(Panel1);
            base.Panel2.Controls.Add(Panel2);
        }
        /// <summary>The panels; each fills its WinForms splitter panel and can show a caption.</summary>
        public new SplitGroupPanel Panel1 { get; } = new SplitGroupPanel { Dock = DockStyle.Fill };
        public new SplitGroupPanel Panel2 { get; } = new SplitGroupPanel { Dock = DockStyle.Fill };
        public bool Horizontal { get => Orientation == Orientation.Vertical; set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        public int SplitterPosition
        {
            get => SplitterDistance;
            set { try { SplitterDistance = value; } catch (InvalidOperationException) { } catch (ArgumentOutOfRangeException) { } }
        }
        public new SplitFixedPanel FixedPanel
        {
            get => (SplitFixedPanel)(int)base.FixedPanel;
            set => base.FixedPanel = (FixedPanel)(int)value;
        }
        SplitPanelVisibility panelVisibility;
        public SplitPanelVisibility PanelVisibility
        {
            get => panelVisibility;
            set { panelVisibility = value; Panel1Collapsed = value == SplitPanelVisibility.Panel2; Panel2Collapsed = value == SplitPanelVisibility.Panel1; }
        }
        public SplitCollapsePanel CollapsePanel { get; set; }
        public bool Collapsed
        {
            get => CollapsePanel == SplitCollapsePanel.Panel1 ? Panel1Collapsed : CollapsePanel == SplitCollapsePanel.Panel2 && Panel2Collapsed;
            set { if (CollapsePanel == SplitCollapsePanel.Panel1) Panel1Collapsed = value; else if (CollapsePanel == SplitCollapsePanel.Panel2) Panel2Collapsed = value; }
        }
        public bool ShowCaption { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public bool AlwaysScrollActiveControlIntoView { get; set; }
        public event EventHandler SplitterPositionChanged;
        public event EventHandler SplitGroupPanelCollapsed;
    }

    public class SplitterControl : Splitter
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public bool ShowSplitGlyph { get; set; }
    }

    /// <summary>A thin line that separates controls.</summary>
    public class SeparatorControl : Control, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public SeparatorControl() { Height = 20; }
        public Color LineColor { get; set; } = SystemColors.ControlDark;
        public int LineThickness { get; set; } = 1;
        public Orientation LineOrientation { get; set; } = Orientation.Horizontal;
        public bool AutoSizeMode { get; set; }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(LineColor, LineThickness))
                if (LineOrientation == Orientation.Horizontal) e.Graphics.DrawLine(pen, Padding.Left, Height / 2, Width - Padding.Right, Height / 2);
                else e.Graphics.DrawLine(pen, Width / 2, Padding.Top, Width / 2, Height - Padding.Bottom);
        }
    }

    /// <summary>The panel that a PopupContainerEdit shows as its drop-down.</summary>
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerEdit OwnerEdit { get; internal set; }
    }

    public static class ButtonsPanelControl
    {
        public class ButtonImageOptions : ImageOptions { }
    }
}
