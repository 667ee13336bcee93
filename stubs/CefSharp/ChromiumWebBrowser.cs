// Stand-in for the CefSharp.WinForms library: ChromiumWebBrowser as a plain panel that shows the address of
// the page it is given. It reports itself initialised and the page loaded once its window exists; scripts
// sent to it are not run (there is no browser engine); a page registered with PageScripts answers them instead.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Panel, IWebBrowser, IBrowser
    {
        private readonly Label _addressLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };
        private readonly MainFrame _mainFrame;

        public ChromiumWebBrowser(string address = "")
        {
            _mainFrame = new MainFrame(this);
            BackColor = Color.White;
            Controls.Add(_addressLabel);
            Address = address;
        }

        public string Address
        {
            get => _addressLabel.Text;
            private set => _addressLabel.Text = value ?? string.Empty;
        }

        public bool IsBrowserInitialized { get; private set; }

        public BrowserSettings BrowserSettings { get; set; }

        public IRequestHandler RequestHandler { get; set; }

        public IKeyboardHandler KeyboardHandler { get; set; }

        public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        public event EventHandler IsBrowserInitializedChanged;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public void Load(string url)
        {
            Address = url;
            if (IsBrowserInitialized) FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(this, _mainFrame, 200));
        }

        public IFrame GetMainFrame() => _mainFrame;

        public IBrowser GetBrowser() => this;

        public void ShowDevTools()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (IsBrowserInitialized) return;
            IsBrowserInitialized = true;
            IsBrowserInitializedChanged?.Invoke(this, EventArgs.Empty);
            FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(this, _mainFrame, 200));
        }

        private sealed class MainFrame : IFrame
        {
            private readonly ChromiumWebBrowser _owner;
            public MainFrame(ChromiumWebBrowser owner) { _owner = owner; }
            public bool IsMain => true;
            public string Url => _owner.Address;

            public void ExecuteJavaScriptAsync(string code)
            {
                // No script engine in this stand-in: only a page registered with PageScripts answers.
                var objects = (JavascriptObjectRepository)_owner.JavascriptObjectRepository;
                PageScripts.Run(_owner.Address, code, objects.GetBound);
            }
        }
    }
}
