/*
 * Renders or measures SVG text by showing a borderless modal form that hosts a Chromium browser on
 * a local index.html, then waiting for the page's JavaScript to call back. Each static entry point
 * creates a form, runs a worker that builds the browser and stores SvgXML, then blocks in
 * ShowDialog. The page script is sent once the main frame has finished loading and SvgXML is
 * non-empty. The page answers through JSInteractionObject with a base64 image, a size or an error;
 * each handler stores a result and closes the form, and the entry point then reads Bitmap, SvgXML
 * or receivedVec2D.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Logging;
using IXLAVO.Util;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.VectorGraphics
{
    public partial class frmSvgLoader : Form
    {
        /// <summary>
        /// Bound into the page as interactionObject; each method forwards a JavaScript call to the
        /// owning form, which stores the result and closes itself.
        /// </summary>
        private class JSInteractionObject
        {
            private frmSvgLoader m_loader;

            public JSInteractionObject(frmSvgLoader loader)
            {
                this.m_loader = loader;
            }

            public void Image(string base64)
            {
                this.m_loader.OnBitmap(base64);
            }

            public void OnSVGSize(double x, double y)
            {
                // The casts truncate fractional sizes toward zero, e.g. 120.7 by 64.2 becomes 120
                // by 64.
                this.m_loader.OnSvgSizeReceived((int)x, (int)y);
            }

            public void OnError(string err)
            {
                this.m_loader.OnError(err);
            }
        }

        [DefaultValue(null)]
        private ChromiumWebBrowser Browser { get; set; }

        /// <summary>
        /// Target size handed to widget_loadSVG; both stay 0 for LoadFile and for LoadSvgXml calls
        /// that omit them.
        /// </summary>
        private int ReceivedWidth = 0;
        private int ReceivedHeight = 0;
        /// <summary>
        /// Watchdog timer; its callback disposes it on the first tick, so although it is created
        /// with a period it fires at most once.
        /// </summary>
        private System.Threading.Timer timer;
        /// <summary>
        /// Set by OnDispose so that a timer tick arriving after disposal returns before calling
        /// Invoke.
        /// </summary>
        private bool disposed;

        private string m_svgXML;
        public string SvgXML
        {
            get { return m_svgXML; }
            private set {  m_svgXML = value; }
        }

        public Bitmap Bitmap;

        /// <summary>
        /// Set when the main frame finishes loading; the script is only sent after this.
        /// </summary>
        bool CompletedLoading = false;
        /// <summary>
        /// In milliseconds, so the watchdog fires after 60 seconds without an answer.
        /// </summary>
        uint Timeout = 60 * 1000;

        /// <summary>
        /// Stays null unless the page reports a size, so GetSVGSize returns null after Cancel,
        /// Escape or an error.
        /// </summary>
        IXLAVO.Integriti.DbObjects.Schematics.Vec2D receivedVec2D = null;

        /// <summary>
        /// Chooses the script: true asks the page for the SVG size through widget_getSVGSize
        /// instead of rendering it.
        /// </summary>
        bool m_quitOnSVGLoad = false;
        public frmSvgLoader()
        {
            // initialise cef
            CefManager.InitCef();
            // init default winforms stuff
            InitComponent();
        }

        /// <summary>
        /// Runs on a thread-pool thread, so Invoke moves the message change onto the form's UI
        /// thread.
        /// </summary>
        private void Timer_Elapsed(object ignored)
        {
            timer?.Dispose();
            timer = null;
            if (disposed)
                return;

            this.Invoke(new MethodInvoker(delegate
            {
                SetMessageTimout();
            }));
        }

        private void prepareForSVGRetrieval()
        {
            MakeSureCefIsInitialised();
        }

        private void FileLoadWorker(string fileName)
        {
            prepareForSVGRetrieval();
            // A missing or unreadable file throws here and ends up in LoadFile's catch, which
            // returns an empty string and a null bitmap.
            SvgXML = File.ReadAllText(fileName);
            // If the frame has not finished loading yet, this call does nothing and the
            // FrameLoadEnd handler sends the script instead.
            CheckIfIsPageIsLoadedThenExecuteScript();
            timer = new System.Threading.Timer(Timer_Elapsed, null, Timeout, Timeout);
        }

        /// <summary>
        /// No watchdog timer is started for size queries, so the Cancel panel never appears; Escape
        /// still closes the form.
        /// </summary>
        private void GetXMLWorker(string svgXML)
        {
            prepareForSVGRetrieval();
            m_quitOnSVGLoad = true;
            SvgXML = svgXML;
            CheckIfIsPageIsLoadedThenExecuteScript();
        }

        private void RenderXMLWorker(string svgXML, int width = 0, int height = 0)
        {
            prepareForSVGRetrieval();
            ReceivedWidth = width;
            ReceivedHeight = height;                     
            SvgXML = svgXML;
            CheckIfIsPageIsLoadedThenExecuteScript();
            timer = new System.Threading.Timer(Timer_Elapsed, null, Timeout, Timeout);
        }

        /// <summary>
        /// Returns the file text and the rendered bitmap. After Cancel, Escape or a page error, the
        /// text is kept but the bitmap is null, and any exception gives ("", null).
        /// </summary>
        public static Tuple<string, Bitmap> LoadFile(string fileName)
        {
            try
            {
                using (frmSvgLoader frm = new frmSvgLoader())
                {
                    frm.FileLoadWorker(fileName);
                    frm.ShowDialog();
                    return new Tuple<string, Bitmap>(frm.SvgXML, frm.Bitmap);
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, "exception loading svg file: {0}", e.Message);
                MessageBox.Show(TS.Translate("SVG File is not valid SVG Text."), TS.Translate("Invalid SVG"));
                return new Tuple<string, Bitmap>("", null);
            }
        }

        public static Vec2D GetSVGSize(string svgXML)
        {
            try
            {
                using (frmSvgLoader frm = new frmSvgLoader())
                {
                    frm.GetXMLWorker(svgXML);
                    DialogResult dr = frm.ShowDialog();
                    return frm.receivedVec2D;
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, "exception getting SVG XML size: {0}");
                DialogResult dr = MessageBox.Show(String.Format(TS.Translate("When trying to open SVG XML Editor, an exception occurred." +
                    "Exception: {0}"), e.Message));
            }
            return null;
        }

        public static Bitmap LoadSvgXml(string svgXml, int width = 0, int height = 0)
        {
            try
            {
                using (frmSvgLoader frm = new frmSvgLoader())
                {
                    frm.RenderXMLWorker(svgXml, width, height);
                    frm.ShowDialog();
                    return frm.Bitmap;
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, "exception loading svg string: {0}", e.Message);
                MessageBox.Show(TS.Translate("SVG String is not valid SVG Text."), TS.Translate("Invalid SVG"));
                return null;
            }
        }

        /// <summary>
        /// Called from the workers and from FrameLoadEnd; whichever of page load or SvgXML comes
        /// last sends the script, which is why both are checked.
        /// </summary>
        private void CheckIfIsPageIsLoadedThenExecuteScript()
        {
            if (CompletedLoading)
            {
                if (!String.IsNullOrEmpty(this.SvgXML))
                {
                    if (m_quitOnSVGLoad)
                    {
                        ExecuteScript(String.Format("widget_getSVGSize('{0}');", SerializeForScriptLiteral(SvgXML)));
                    }
                    else
                    {
                        ExecuteScript(String.Format("widget_loadSVG('{0}', {1}, {2});", SerializeForScriptLiteral(SvgXML), ReceivedWidth, ReceivedHeight));
                    }
                }
            }
        }

        private static string SerializeForScriptLiteral(string value)
        {
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
        }
        private void MakeSureCefIsInitialised()
        {
            // The page is expected in the CefSharp folder beside the executable. If it is absent,
            // the user sees a message and the FileNotFoundException reaches the entry point's
            // catch, which logs it and shows a second message.
            String src = Path.Combine(Application.StartupPath, "CefSharp\\index.html");
            if (!File.Exists(src))
            {
                Log.Write(LogLevel.Error, "html file does not exist at expected file location: {0}", src);
                DialogResult dr = MessageBox.Show(TS.Translate("SVG File is not valid SVG Text."), TS.Translate("Invalid SVG"));
                throw new FileNotFoundException(String.Format("html file could not be found at {0}", src));
            }

            Browser = new ChromiumWebBrowser(src);

            panel1.Controls.Add(Browser);
            Browser.Dock = DockStyle.Fill;

            Browser.BrowserSettings = new CefSharp.BrowserSettings(false);

            JSInteractionObject boundObject = new JSInteractionObject(this);
            // CefSharp's synchronous JavaScript binding needs WCF; the object below is registered
            // with isAsync set to false.
            CefSharpSettings.WcfEnabled = true;
            // Legacy binding makes interactionObject available to the page without an explicit
            // bind call from the script.
            Browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            Browser.JavascriptObjectRepository.Register("interactionObject", boundObject, false, BindingOptions.DefaultBinder);
            Browser.FrameLoadEnd += (sender, args) =>
            {
                //Wait for the MainFrame to finish loading
                if (args.Frame.IsMain)
                {
                    CompletedLoading = true;
                    CheckIfIsPageIsLoadedThenExecuteScript();
                }
            };
        }

        public void ExecuteScript(string script)
        {
            if (String.IsNullOrEmpty(script)) return;
            // This throws to the caller, unlike failures inside the call itself, which are only
            // written to the console.
            if (!Browser.IsBrowserInitialized)
            {
                throw new Exception("Browser not initialised");
            }
            try
            {
                Browser.GetMainFrame().ExecuteJavaScriptAsync(script);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
        }

        //#############################################################################
        // Received from JS with the rendered bitmap
        //#############################################################################
        private void OnBitmap(string base64)
        {
            try
            {
                // Bad base64 throws FormatException here, and undecodable image data throws from
                // the Bitmap constructor. Both go to the catch, which leaves Bitmap null and
                // closes the form.
                byte[] bitmapBytes = Convert.FromBase64String(base64);
                using (MemoryStream bitmapStream = new MemoryStream(bitmapBytes, 0, bitmapBytes.Length))
                {
                    // The image is decoded while the stream is still open and then copied, so the
                    // resulting Bitmap does not depend on this stream, which is disposed straight
                    // after.
                    using (Bitmap decoded = new Bitmap(bitmapStream))
                    {
                        Bitmap = new Bitmap(decoded);
                    }
                    // Callbacks may arrive off the UI thread, so Close is marshalled with Invoke;
                    // ShowDialog then returns in the entry point.
                    this.Invoke(new MethodInvoker(delegate
                    {
                        Close();
                    }));
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "could not convert received string to a bitmap");
                DialogResult dr = MessageBox.Show(TS.Translate("SVG File is not valid SVG Text."), TS.Translate("Invalid SVG"));
                Bitmap = null;
                this.Invoke(new MethodInvoker(delegate
                {
                    Close();
                }));
            }
        }

        //############################################################################
        // Received from JS
        //############################################################################
        private void OnSvgSizeReceived(Int32 width, Int32 height)
        {
            receivedVec2D = new Vec2D(width, height);
            this.Invoke(new MethodInvoker(delegate
            {
                Close();
            }));
        }

        //############################################################################
        // Received from JS
        //############################################################################
        private void OnError(string err)
        {
            // Clears any earlier bitmap so the render entry points return null.
            Bitmap = null;
            this.Invoke(new MethodInvoker(delegate
            {
                Close();
                Log.Write(LogLevel.Error, "The SVG xml is not valid {0}", err);
                MessageBox.Show(this, TS.Translate("SVG File is not valid SVG Text."), TS.Translate("Invalid SVG"));
            }));
        }

        /// <summary>
        /// Reveals the hidden bottom panel with the Cancel button, so the user can abandon a load
        /// that has not answered.
        /// </summary>
        private void SetMessageTimout()
        {
            progressPanel1.Description = TS.Translate("There may have been a problem loading the SVG. Please try configure the SVG to be more reliable.");
            panelControlMessage.Visible = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (Browser == null)
            {
                Console.WriteLine("no browser :( :( :(");
                return;
            }
            Browser.ShowDevTools();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks Escape as handled. The form closes with no result set, so the
            // entry points return a null bitmap or size.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Stops a pending watchdog, and the disposed flag makes a tick already in flight return
        /// without touching the form.
        /// </summary>
        protected void OnDispose()
        {
            disposed = true;
            if (timer != null)
            {
                timer.Dispose();
            }
            timer = null;
        }

        protected override void Dispose(bool disposing)
        {
            OnDispose();
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
