// Stand-in for the DevExpress library (DevExpress.XtraEditors, .DXErrorProvider, DevExpress.XtraSplashScreen,
// DevExpress.XtraWaitForm): message boxes, input boxes, file dialogs, error providers, wait forms and splash screens.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>Message boxes (the WinForms message box).</summary>
    public static class XtraMessageBox
    {
        public static bool AllowHtmlText { get; set; }
        public static DialogResult Show(string text) => MessageBox.Show(text ?? "");
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text ?? "", caption ?? "");
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text ?? "", caption ?? "", buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text ?? "", caption ?? "", buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text ?? "", caption ?? "", buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text ?? "");
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text ?? "", caption ?? "");
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text ?? "", caption ?? "", buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text ?? "", caption ?? "", buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, text ?? "", caption ?? "", buttons, icon, defaultButton);
        public static DialogResult Show(XtraMessageBoxArgs args) => args.Owner != null
            ? MessageBox.Show(args.Owner, args.Text ?? "", args.Caption ?? "", ButtonsOf(args.Buttons))
            : MessageBox.Show(args.Text ?? "", args.Caption ?? "", ButtonsOf(args.Buttons));
        static MessageBoxButtons ButtonsOf(DialogResult[] buttons)
        {
            if (buttons == null || buttons.Length == 0) return MessageBoxButtons.OK;
            if (buttons.Contains(DialogResult.Yes)) return buttons.Contains(DialogResult.Cancel) ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo;
            if (buttons.Contains(DialogResult.Retry)) return buttons.Contains(DialogResult.Abort) ? MessageBoxButtons.AbortRetryIgnore : MessageBoxButtons.RetryCancel;
            return buttons.Contains(DialogResult.Cancel) ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
        }
    }
    public class XtraMessageBoxArgs
    {
        public XtraMessageBoxArgs() { }
        public XtraMessageBoxArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons) { Owner = owner; Text = text; Caption = caption; Buttons = buttons; }
        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public DialogResult[] Buttons { get; set; }
        public bool AllowHtmlText { get; set; }
        public int DefaultButtonIndex { get; set; }
    }

    /// <summary>Asks the user for one line of text; returns null on Cancel.</summary>
    public static class XtraInputBox
    {
        public static string Show(string prompt, string title, string defaultResponse) => Show(null, prompt, title, defaultResponse);
        public static string Show(IWin32Window owner, string prompt, string title, string defaultResponse)
        {
            var args = new XtraInputBoxArgs { Owner = owner, Prompt = prompt, Caption = title, DefaultResponse = defaultResponse };
            return Show(args) as string;
        }
        public static object Show(XtraInputBoxArgs args)
        {
            using (var form = new XtraForm { Text = args.Caption ?? "", FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(360, 120) })
            {
                var label = new Label { Text = args.Prompt ?? "", Location = new Point(12, 9), Size = new Size(336, 40) };
                var editor = args.Editor ?? new TextEdit();
                editor.Location = new Point(12, 52); editor.Size = new Size(336, 20);
                editor.EditValue = args.DefaultResponse;
                var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 86), Size = new Size(75, 23) };
                var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 86), Size = new Size(75, 23) };
                form.Controls.AddRange(new Control[] { label, editor, ok, cancel });
                form.AcceptButton = ok; form.CancelButton = cancel;
                var result = args.Owner != null ? form.ShowDialog(args.Owner) : form.ShowDialog();
                return result == DialogResult.OK ? editor.EditValue : null;
            }
        }
        public static T Show<T>(XtraInputBoxArgs args)
        {
            var value = Show(args);
            return value == null ? default(T) : (T)value;
        }
    }
    public class XtraInputBoxArgs
    {
        public XtraInputBoxArgs() { }
        public XtraInputBoxArgs(IWin32Window owner, string caption, string prompt, object defaultResponse)
        {
            Owner = owner; Caption = caption; Prompt = prompt; DefaultResponse = defaultResponse;
        }
        public IWin32Window Owner { get; set; }
        public string Prompt { get; set; }
        public string Caption { get; set; }
        public object DefaultResponse { get; set; }
        public BaseEdit Editor { get; set; }
        public DialogResult[] Buttons { get; set; }
        public int DefaultButtonIndex { get; set; }
    }

    /// <summary>Shows a control in a dialog with the given buttons.</summary>
    public static class XtraDialog
    {
        public static DialogResult Show(Control content, string caption, MessageBoxButtons buttons) => Show(null, content, caption, buttons);
        public static DialogResult Show(Control content, string caption) => Show(null, content, caption, MessageBoxButtons.OKCancel);
        public static DialogResult Show(IWin32Window owner, Control content, string caption, MessageBoxButtons buttons)
        {
            using (var form = new XtraForm { Text = caption ?? "", StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36, Padding = new Padding(4) };
                DialogResult[] results;
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: results = new[] { DialogResult.Cancel, DialogResult.OK }; break;
                    case MessageBoxButtons.YesNo: results = new[] { DialogResult.No, DialogResult.Yes }; break;
                    case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes }; break;
                    case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Cancel, DialogResult.Retry }; break;
                    case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort }; break;
                    default: results = new[] { DialogResult.OK }; break;
                }
                foreach (var r in results) bar.Controls.Add(new SimpleButton { Text = r.ToString(), DialogResult = r, Size = new Size(75, 23) });
                form.ClientSize = new Size(Math.Max(content.Width, 200), content.Height + bar.Height);
                content.Dock = DockStyle.Fill;
                form.Controls.Add(content);
                form.Controls.Add(bar);
                var result = owner != null ? form.ShowDialog(owner) : form.ShowDialog();
                form.Controls.Remove(content);
                return result;
            }
        }
    }

    /// <summary>Base of the file dialogs: the WinForms dialogs are sealed, so these hold one.</summary>
    public abstract class XtraFileDialogBase : Component
    {
        protected abstract FileDialog Dialog { get; }
        public string FileName { get => Dialog.FileName; set => Dialog.FileName = value; }
        public string[] FileNames => Dialog.FileNames;
        public string Filter { get => Dialog.Filter; set => Dialog.Filter = value; }
        public int FilterIndex { get => Dialog.FilterIndex; set => Dialog.FilterIndex = value; }
        public string Title { get => Dialog.Title; set => Dialog.Title = value; }
        public string InitialDirectory { get => Dialog.InitialDirectory; set => Dialog.InitialDirectory = value; }
        public string DefaultExt { get => Dialog.DefaultExt; set => Dialog.DefaultExt = value; }
        public bool AddExtension { get => Dialog.AddExtension; set => Dialog.AddExtension = value; }
        public bool CheckFileExists { get => Dialog.CheckFileExists; set => Dialog.CheckFileExists = value; }
        public bool CheckPathExists { get => Dialog.CheckPathExists; set => Dialog.CheckPathExists = value; }
        public bool RestoreDirectory { get => Dialog.RestoreDirectory; set => Dialog.RestoreDirectory = value; }
        public bool ValidateNames { get => Dialog.ValidateNames; set => Dialog.ValidateNames = value; }
        public event CancelEventHandler FileOk { add => Dialog.FileOk += value; remove => Dialog.FileOk -= value; }
        public DialogResult ShowDialog() => Dialog.ShowDialog();
        public DialogResult ShowDialog(IWin32Window owner) => Dialog.ShowDialog(owner);
        public void Reset() => Dialog.Reset();
        protected override void Dispose(bool disposing) { if (disposing) Dialog.Dispose(); base.Dispose(disposing); }
    }
    public class XtraOpenFileDialog : XtraFileDialogBase
    {
        readonly OpenFileDialog dialog = new OpenFileDialog();
        public XtraOpenFileDialog() { }
        public XtraOpenFileDialog(IContainer container) : this() { container?.Add(this); }
        protected override FileDialog Dialog => dialog;
        public bool Multiselect { get => dialog.Multiselect; set => dialog.Multiselect = value; }
        public System.IO.Stream OpenFile() => dialog.OpenFile();
    }
    public class XtraSaveFileDialog : XtraFileDialogBase
    {
        readonly SaveFileDialog dialog = new SaveFileDialog();
        public XtraSaveFileDialog() { }
        public XtraSaveFileDialog(IContainer container) : this() { container?.Add(this); }
        protected override FileDialog Dialog => dialog;
        public bool OverwritePrompt { get => dialog.OverwritePrompt; set => dialog.OverwritePrompt = value; }
        public bool CreatePrompt { get => dialog.CreatePrompt; set => dialog.CreatePrompt = value; }
        public System.IO.Stream OpenFile() => dialog.OpenFile();
    }
    public class XtraFolderBrowserDialog : Component
    {
        readonly FolderBrowserDialog dialog = new FolderBrowserDialog();
        public XtraFolderBrowserDialog() { }
        public XtraFolderBrowserDialog(IContainer container) : this() { container?.Add(this); }
        public string SelectedPath { get => dialog.SelectedPath; set => dialog.SelectedPath = value; }
        public string Description { get => dialog.Description; set => dialog.Description = value; }
        public string Title { get => dialog.Description; set => dialog.Description = value; }
        public bool ShowNewFolderButton { get => dialog.ShowNewFolderButton; set => dialog.ShowNewFolderButton = value; }
        public DialogResult ShowDialog() => dialog.ShowDialog();
        public DialogResult ShowDialog(IWin32Window owner) => dialog.ShowDialog(owner);
        protected override void Dispose(bool disposing) { if (disposing) dialog.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    /// <summary>Shows error icons beside controls (the WinForms error provider), with an error type.</summary>
    public class DXErrorProvider : Component
    {
        readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        readonly Dictionary<Control, ErrorType> types = new Dictionary<Control, ErrorType>();
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) : this() { container?.Add(this); }
        public DXErrorProvider(ContainerControl parentControl) : this() { ContainerControl = parentControl; }
        public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }
        public object DataSource { get => provider.DataSource; set => provider.DataSource = value; }
        public string DataMember { get => provider.DataMember; set => provider.DataMember = value; }
        public bool HasErrors => types.Count > 0;
        public void SetError(Control control, string errorText) => SetError(control, errorText, string.IsNullOrEmpty(errorText) ? ErrorType.None : ErrorType.Default);
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (string.IsNullOrEmpty(errorText) || errorType == ErrorType.None) { types.Remove(control); provider.SetError(control, ""); return; }
            types[control] = errorType;
            provider.SetError(control, errorText);
        }
        public string GetError(Control control) => provider.GetError(control);
        public void SetIconAlignment(Control control, ErrorIconAlignment alignment) => provider.SetIconAlignment(control, alignment);
        public void SetIconPadding(Control control, int padding) => provider.SetIconPadding(control, padding);
        public Control[] GetControlsWithError() => types.Keys.ToArray();
        public Control[] GetControlsWithError(ErrorType errorType) => types.Where(p => p.Value == errorType).Select(p => p.Key).ToArray();
        public void UpdateBinding() => provider.UpdateBinding();
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>A panel with an animated indicator, a caption and a description.</summary>
    public class ProgressPanel : Control
    {
        readonly Timer timer = new Timer { Interval = 100 };
        int frame;
        string caption = "Please Wait", description = "Loading ...";
        public ProgressPanel() { DoubleBuffered = true; Size = new Size(246, 66); timer.Tick += (s, e) => { frame = (frame + 1) % 12; Invalidate(); }; }
        public string Caption { get => caption; set { caption = value ?? ""; Invalidate(); } }
        public string Description { get => description; set { description = value ?? ""; Invalidate(); } }
        public bool ShowCaption { get; set; } = true;
        public bool ShowDescription { get; set; } = true;
        public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject AppearanceCaption { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject AppearanceDescription { get; } = new Utils.AppearanceObject();
        public XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public int BarAnimationElementThickness { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public bool AutoHeight { get; set; }
        public bool AutoWidth { get; set; }
        public System.Drawing.ContentAlignment ContentAlignment { get; set; }
        public object StyleController { get; set; }
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); timer.Enabled = Visible; }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); timer.Enabled = Visible; }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int cx = 24, cy = Height / 2;
            for (int i = 0; i < 12; i++)
            {
                var a = i * Math.PI / 6;
                var alpha = 40 + 215 * ((i - frame + 12) % 12) / 12;
                using (var b = new SolidBrush(Color.FromArgb(alpha, ForeColor)))
                    g.FillEllipse(b, (float)(cx + 10 * Math.Cos(a)) - 2, (float)(cy + 10 * Math.Sin(a)) - 2, 4, 4);
            }
            var textLeft = 48;
            if (ShowCaption) TextRenderer.DrawText(g, caption, new Font(Font, FontStyle.Bold), new Rectangle(textLeft, 0, Width - textLeft, ShowDescription ? cy : Height), ForeColor, TextFormatFlags.Bottom | TextFormatFlags.Left);
            if (ShowDescription) TextRenderer.DrawText(g, description, Font, new Rectangle(textLeft, ShowCaption ? cy : 0, Width - textLeft, ShowCaption ? Height - cy : Height), ForeColor, TextFormatFlags.Top | TextFormatFlags.Left);
        }
        protected override void Dispose(bool disposing) { if (disposing) timer.Dispose(); base.Dispose(disposing); }
    }
    public enum WaitingAnimatorType { Default, Ring, Bar, Line }

    /// <summary>A form shown while work runs; SplashScreenManager sends it caption/description changes.</summary>
    public class WaitForm : XtraEditors.XtraForm
    {
        public WaitForm() { FormBorderStyle = FormBorderStyle.None; StartPosition = FormStartPosition.CenterParent; ShowInTaskbar = false; }
        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }
    public class DemoWaitForm : WaitForm
    {
        readonly ProgressPanel panel = new ProgressPanel { Dock = DockStyle.Fill };
        public DemoWaitForm() { ClientSize = new Size(246, 66); Controls.Add(panel); }
        public override void SetCaption(string caption) => panel.Caption = caption;
        public override void SetDescription(string description) => panel.Description = description;
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>A splash form; SplashScreenManager sends it commands.</summary>
    public class SplashScreen : XtraEditors.XtraForm
    {
        public SplashScreen() { FormBorderStyle = FormBorderStyle.None; StartPosition = FormStartPosition.CenterScreen; ShowInTaskbar = false; }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    public enum SplashFormStartPosition { Default, Manual, CenterScreen }

    public interface IOverlaySplashScreenHandle : IDisposable { void Close(); }
    public class OverlayWindowOptions
    {
        public OverlayWindowOptions() { }
        public OverlayWindowOptions(bool? fadeIn = null, bool? fadeOut = null, Color? backColor = null, Color? foreColor = null, double? opacity = null, Image image = null, object customPainter = null, string skinName = null, int? startupDelay = null)
        { FadeIn = fadeIn ?? false; BackColor = backColor ?? Color.White; Opacity = opacity ?? 0.5; }
        public bool FadeIn { get; set; }
        public Color BackColor { get; set; } = Color.White;
        public double Opacity { get; set; } = 0.5;
        public object CustomPainter { get; set; }
        public static OverlayWindowOptions Default => new OverlayWindowOptions();
    }
    /// <summary>Paints an image in the middle of an overlay.</summary>
    public class OverlayImagePainter
    {
        public OverlayImagePainter(Image image, Image hoverImage = null) { Image = image; }
        public Image Image { get; }
    }
    public enum FluentLoadingIndicatorType { Line }
    public class FluentSplashScreenOptions
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public Utils.ImageOptions LogoImageOptions { get; } = new Utils.ImageOptions();
        public double Opacity { get; set; }
        public FluentLoadingIndicatorType LoadingIndicatorType { get; set; }
    }

    /// <summary>Shows and closes wait forms and splash screens. Runs them on the calling (UI) thread as modeless windows.</summary>
    public class SplashScreenManager : Component
    {
        static SplashScreenManager defaultManager;
        static Form activeForm;
        readonly Form parent; readonly Type formType;
        public SplashScreenManager() { }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut) { parent = parentForm; formType = splashFormType; }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, Type typeOfParentControl) : this(parentForm, splashFormType, useFadeIn, useFadeOut) { }
        public SplashScreenManager(UserControl parentControl, Type splashFormType, bool useFadeIn, bool useFadeOut) { parent = parentControl?.FindForm(); formType = splashFormType; }
        public SplashScreenManager(UserControl parentControl, Type splashFormType, bool useFadeIn, bool useFadeOut, Type typeOfParentControl) : this(parentControl, splashFormType, useFadeIn, useFadeOut) { }
        public SplashScreenManager(Control parentControl, Type splashFormType, bool useFadeIn = false, bool useFadeOut = false) { parent = parentControl?.FindForm(); formType = splashFormType; }
        public static SplashScreenManager Default => defaultManager;
        public bool IsSplashFormVisible => activeForm != null && !activeForm.IsDisposed && activeForm.Visible;
        public SplashFormStartPosition SplashFormStartPosition { get; set; }
        public int ClosingDelay { get; set; }

        public void ShowWaitForm() { defaultManager = this; Show(parent, formType ?? typeof(XtraWaitForm.DemoWaitForm)); }
        public void CloseWaitForm() => CloseForm(false);
        public void SetWaitFormCaption(string caption) { (activeForm as XtraWaitForm.WaitForm)?.SetCaption(caption); Application.DoEvents(); }
        public void SetWaitFormDescription(string description) { (activeForm as XtraWaitForm.WaitForm)?.SetDescription(description); Application.DoEvents(); }
        public void SendCommand(Enum cmd, object arg)
        {
            if (activeForm is XtraWaitForm.WaitForm w) w.ProcessCommand(cmd, arg);
            else (activeForm as SplashScreen)?.ProcessCommand(cmd, arg);
        }

        public static void ShowForm(Type splashFormType) => ShowForm(null, splashFormType, false, false);
        public static void ShowForm(Type splashFormType, bool useFadeIn, bool useFadeOut) => ShowForm(null, splashFormType, useFadeIn, useFadeOut);
        public static void ShowForm(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut) => ShowForm(parentForm, splashFormType, useFadeIn, useFadeOut, false);
        public static void ShowForm(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (activeForm != null && !activeForm.IsDisposed)
            {
                if (throwExceptionIfAlreadyOpened) throw new InvalidOperationException("Splash form has already been opened.");
                return;
            }
            defaultManager = defaultManager ?? new SplashScreenManager(parentForm, splashFormType, useFadeIn, useFadeOut);
            Show(parentForm, splashFormType);
        }
        public static void ShowFluentSplashScreen(FluentSplashScreenOptions options, Action<Form> prepare = null, Form parentForm = null, bool useFadeIn = false, bool useFadeOut = false, bool throwExceptionIfAlreadyOpened = true, SplashFormStartPosition startPos = SplashFormStartPosition.Default, Point location = default(Point))
        {
            var form = new XtraWaitForm.DemoWaitForm();
            form.SetCaption(options?.Title); form.SetDescription(options?.Subtitle);
            prepare?.Invoke(form);
            ShowInstance(parentForm, form);
        }
        static void Show(Form parentForm, Type type)
        {
            var instance = Activator.CreateInstance(type);
            var form = instance as Form;
            if (form == null && instance is Control c)
            {
                form = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.CenterParent, ClientSize = c.Size, ShowInTaskbar = false };
                c.Dock = DockStyle.Fill;
                form.Controls.Add(c);
            }
            ShowInstance(parentForm, form);
        }
        static void ShowInstance(Form parentForm, Form form)
        {
            if (form == null) return;
            activeForm = form;
            form.TopMost = true;
            if (parentForm != null && parentForm.IsHandleCreated)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(parentForm.Left + (parentForm.Width - form.Width) / 2, parentForm.Top + (parentForm.Height - form.Height) / 2);
                form.Show(parentForm);
            }
            else { form.StartPosition = FormStartPosition.CenterScreen; form.Show(); }
            Application.DoEvents();
        }
        public static void CloseForm() => CloseForm(false);
        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            if (activeForm == null || activeForm.IsDisposed)
            {
                if (throwExceptionIfAlreadyClosed) throw new InvalidOperationException("Splash form has already been closed.");
                return;
            }
            var f = activeForm;
            activeForm = null;
            f.Close();
            f.Dispose();
        }
        public static void CloseForm(bool throwExceptionIfAlreadyClosed, int closingDelay, Form parentForm) => CloseForm(throwExceptionIfAlreadyClosed);
        public static void CloseForm(bool throwExceptionIfAlreadyClosed, int closingDelay, Form parentForm, bool waitForClose) => CloseForm(throwExceptionIfAlreadyClosed);

        /// <summary>Covers <paramref name="control"/> with a half-transparent panel until the handle closes.</summary>
        public static IOverlaySplashScreenHandle ShowOverlayForm(Control control, OverlayWindowOptions options = null)
        {
            var cover = new XtraWaitForm.ProgressPanel { Caption = "", Description = "", Dock = DockStyle.Fill, BackColor = (options ?? OverlayWindowOptions.Default).BackColor };
            var panel = new Panel { Dock = DockStyle.Fill, BackColor = cover.BackColor };
            if ((options ?? OverlayWindowOptions.Default).CustomPainter is OverlayImagePainter painter) { panel.BackgroundImage = painter.Image; panel.BackgroundImageLayout = ImageLayout.Center; }
            cover.Dock = DockStyle.None; cover.Anchor = AnchorStyles.None;
            cover.Location = new Point(Math.Max(0, (control.Width - cover.Width) / 2), Math.Max(0, (control.Height - cover.Height) / 2));
            panel.Controls.Add(cover);
            control.Controls.Add(panel);
            panel.BringToFront();
            return new OverlayHandle(control, panel);
        }
        public static void CloseOverlayForm(IOverlaySplashScreenHandle handle) => handle?.Close();
        sealed class OverlayHandle : IOverlaySplashScreenHandle
        {
            readonly Control owner; readonly Control panel;
            public OverlayHandle(Control owner, Control panel) { this.owner = owner; this.panel = panel; }
            public void Close()
            {
                if (panel.IsDisposed) return;
                if (owner.InvokeRequired) { owner.BeginInvoke(new Action(Close)); return; }
                owner.Controls.Remove(panel); panel.Dispose();
            }
            public void Dispose() => Close();
        }
    }
}
