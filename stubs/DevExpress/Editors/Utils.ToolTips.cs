// Stand-in for the DevExpress library (DevExpress.Utils): rich tool tips and the tool tip controller.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public abstract class BaseToolTipItem
    {
        public virtual string Text { get; set; } = "";
        public object Tag { get; set; }
    }

    public class ToolTipItem : BaseToolTipItem
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int LeftIndent { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public Image Image { get; set; }
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();
        public Image Icon { get; set; }
    }
    public class ToolTipItemImageOptions : ImageOptions { }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : BaseToolTipItem { }

    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public ToolTipItem Add(string text) { var i = new ToolTipItem { Text = text }; Add(i); return i; }
        public ToolTipTitleItem AddTitle(string text) { var i = new ToolTipTitleItem { Text = text }; Add(i); return i; }
    }

    /// <summary>A tool tip made of title, text and separator items.</summary>
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public int MaxWidth { get; set; }
        public bool FixedTooltipWidth { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public bool IsEmpty => Items.Count == 0;
        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(args.Title.Text)) Items.Add(args.Title);
            if (!string.IsNullOrEmpty(args.Contents.Text)) Items.Add(args.Contents);
            if (args.ShowFooterSeparator) Items.Add(new ToolTipSeparatorItem());
            if (!string.IsNullOrEmpty(args.Footer.Text)) Items.Add(args.Footer);
        }
        /// <summary>The plain text of all items, one per line.</summary>
        public override string ToString() => string.Join(Environment.NewLine, Items.Where(i => !(i is ToolTipSeparatorItem)).Select(i => i.Text));
    }

    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public ToolTipTitleItem Footer { get; } = new ToolTipTitleItem();
        public bool ShowFooterSeparator { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipIconType IconType { get; set; }
        public Point ToolTipPosition { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        { SelectedControl = control; SelectedObject = selectedObject; Info = info; ControlMousePosition = controlMousePosition; }
        public Control SelectedControl { get; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs() { }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconType IconType { get; set; }
        public bool AllowHtmlText { get; set; }
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
    }

    /// <summary>Shows tool tips for the controls that name it, through a WinForms ToolTip.</summary>
    public class ToolTipController : Component
    {
        static ToolTipController defaultController;
        readonly ToolTip tip = new ToolTip();
        readonly HashSet<Control> hooked = new HashSet<Control>();
        object lastObject;

        public ToolTipController() { }
        public ToolTipController(IContainer container) : this() { container?.Add(this); }
        public static ToolTipController DefaultController => defaultController ?? (defaultController = new ToolTipController());

        public bool Active { get => tip.Active; set => tip.Active = value; }
        public int InitialDelay { get => tip.InitialDelay; set => tip.InitialDelay = value; }
        public int AutoPopDelay { get => tip.AutoPopDelay; set => tip.AutoPopDelay = value; }
        public int ReshowDelay { get => tip.ReshowDelay; set => tip.ReshowDelay = value; }
        public bool AllowHtmlText { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        /// <summary>Makes the controller ask GetActiveObjectInfo when the mouse rests over <paramref name="control"/>.</summary>
        public void AddClientControl(Control control)
        {
            if (control == null || !hooked.Add(control)) return;
            control.MouseMove += (s, e) => QueryTip(control, e.Location);
            control.MouseLeave += (s, e) => { lastObject = null; tip.Hide(control); };
        }

        void QueryTip(Control control, Point p)
        {
            if (GetActiveObjectInfo == null) return;
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, p);
            GetActiveObjectInfo(this, args);
            var info = args.Info;
            if (info == null) { lastObject = null; tip.Hide(control); return; }
            if (Equals(info.Object, lastObject)) return;
            lastObject = info.Object;
            var text = info.SuperTip != null ? info.SuperTip.ToString() : info.Text;
            tip.ToolTipTitle = info.Title ?? "";
            tip.Show(text ?? "", control, p.X + 12, p.Y + 18, tip.AutoPopDelay);
        }

        /// <summary>Sets the plain tool tip of a control.</summary>
        public void SetToolTip(Control control, string text) => tip.SetToolTip(control, text);
        public void SetTitle(Control control, string title) => tip.ToolTipTitle = title;

        public void ShowHint(string text, string title, ToolTipLocation location, Point screenPoint)
        {
            var owner = Form.ActiveForm;
            if (owner == null) return;
            tip.ToolTipTitle = title ?? "";
            var p = owner.PointToClient(screenPoint);
            tip.Show(text ?? "", owner, p, tip.AutoPopDelay);
        }
        public void ShowHint(string text, Point screenPoint) => ShowHint(text, null, ToolTipLocation.Default, screenPoint);
        public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPoint) => ShowHint(args.SuperTip?.ToString() ?? args.ToolTip, args.Title, args.ToolTipLocation, screenPoint);
        public void ShowHint(ToolTipControlInfo info)
            => ShowHint(info.SuperTip?.ToString() ?? info.Text, info.Title, info.ToolTipLocation, info.ToolTipPosition.IsEmpty ? Control.MousePosition : info.ToolTipPosition);
        public void HideHint() { var f = Form.ActiveForm; if (f != null) tip.Hide(f); }

        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }
}
