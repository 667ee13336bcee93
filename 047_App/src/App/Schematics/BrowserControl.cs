/*
 * Hosts a Chromium browser inside a DevExpress user control and loads whatever address is assigned
 * to Url once the browser is ready. Cef is initialised once, in the static constructor, before any
 * instance creates a browser. A nested request handler answers HTTP authentication challenges,
 * first with the stored username and password and then with a login dialog. It answers certificate
 * errors either by continuing silently or by asking the user. Dialog work is moved onto the
 * control's thread through Invoke.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using CefSharp;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class BrowserControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Methods
        /// <summary>
        /// Runs once, before the first instance, so Cef is set up before any ChromiumWebBrowser is
        /// constructed.
        /// </summary>
        static BrowserControl()
        {
            CefManager.InitCef();
        }
       
        public BrowserControl()
        {
            InitializeComponent();
            // Starts on about:blank; the real address is loaded later by NavigateTo once the
            // browser reports it is initialised.
            browser = new CefSharp.WinForms.ChromiumWebBrowser("about:blank")
            {
                RequestHandler = new AuthAndCertRequestHandler(this),
            };
            // A Url assigned before initialisation cannot load yet, so this event replays the
            // stored address.
            browser.IsBrowserInitializedChanged += Browser_IsBrowserInitializedChanged;
            Controls.Add(browser);
        }

        #endregion
        #region Properties

        public string AuthUsername { get; set; }

        public string AuthPassword { get; set; }

        /// <summary>
        /// Defaults to true, so challenges that the stored credentials do not answer open a login
        /// dialog unless this is turned off.
        /// </summary>
        public bool UseAuthDialog { get; set; } = true;

        public bool IgnoreCertificateErrors { get; set; }

        #endregion

        private void Browser_IsBrowserInitializedChanged(object sender, EventArgs e)
        {
            // The event fires on every change of the flag, so loading happens only when it became
            // true.
            if (browser.IsBrowserInitialized)
            {
                NavigateTo();
            }
        }


        #region Fields

        private string _lastUri;
        private readonly CefSharp.WinForms.ChromiumWebBrowser browser;

        #endregion
        #region Properties

        public string Url
        {
            get { return _lastUri; }
            set
            {
                // Stored before navigating so the initialisation handler can load it later if the
                // browser is not ready yet.
                _lastUri = value;
                try
                {
                    NavigateTo();
                }
                catch { } // do not crash client!
            }
        }

        /// <summary>
        /// Can be reached from a non-UI thread through the initialisation event, so it re-enters
        /// itself on the control's thread before calling Load.
        /// </summary>
        private void NavigateTo()
        {
            if (browser.InvokeRequired)
            {
                browser.Invoke(new Action(NavigateTo));
                return;
            }

            browser.Load(_lastUri);

        }
        #endregion

        #region Nested Types

        class AuthAndCertRequestHandler : CefSharp.Handler.RequestHandler
        {
            private readonly BrowserControl _Owner;

            public AuthAndCertRequestHandler(BrowserControl owner)
            {
                _Owner = owner;
            }
            #region Fields

            /// <summary>
            /// Remembers the origin last answered automatically. A repeated challenge from the same
            /// origin, for example after the stored credentials were rejected, falls through to the
            /// dialog instead of resending them forever.
            /// </summary>
            private string _lastCredentialsUrl;

            #endregion
            #region Methods

            protected override bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
            {
                if (_Owner.AuthUsername != null &&
                    _Owner.AuthPassword != null &&
                    _lastCredentialsUrl != originUrl)
                {
                    _lastCredentialsUrl = originUrl;
                    callback.Continue(_Owner.AuthUsername, _Owner.AuthPassword);
                    return true;
                }

                if (_Owner.UseAuthDialog)
                {
                    // The dialog is modeless, so Invoke returns at once. The callback is answered
                    // later in FormClosed, and returning true tells CEF the answer is pending.
                    _Owner.Invoke(new Action(delegate ()
                    {
                        var message = TS.TranslateFS("Enter the username and password for {0}.", host);
                        if (!string.IsNullOrEmpty(realm))
                        {
                            message += "\r\n" + TS.TranslateFS("The website says: {0}", realm);
                        }

                        // Tag carries the callback to the FormClosed handler, which answers it
                        // with the entered details or cancels.
                        var dialog = new SetLoginDetailsForm(message) { Tag = callback };
                        dialog.FormClosed += (sender, e) =>
                            {
                                SetLoginDetailsForm me = (SetLoginDetailsForm) sender;
                                IAuthCallback mecb = (IAuthCallback) me.Tag;
                                if (me.DialogResult == DialogResult.OK)
                                {
                                    mecb.Continue(me.Username, me.Password);
                                }
                                else
                                {
                                    mecb.Cancel();
                                }
                            };
                        dialog.Show(_Owner.ParentForm);
                    }));
                    return true;
                }

                // Base behaviour applies when there are no usable credentials and the dialog is
                // disabled.
                return base.GetAuthCredentials(chromiumWebBrowser, browser, originUrl, isProxy, host, port, realm, scheme, callback);
            }

            protected override bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
            {
                bool cancelValue = false;

                if (_Owner.IgnoreCertificateErrors)
                {
                    callback.Continue(cancelValue = true);
                }
                else
                {
                    _Owner.Invoke(new Action(delegate ()
                    {
                        string host;
                        Uri uri;
                        host = Uri.TryCreate(requestUrl, UriKind.Absolute, out uri) ? uri.Host : requestUrl; // failsafe - just use whole string if it doesn't look right
                        string message = TS.TranslateFS("The security certificate issued by {0} is invalid.\r\nError code: {1}\r\nDo you want to continue?", host, errorCode);
                        var result = DevExpress.XtraEditors.XtraMessageBox.Show(_Owner, message,
                        TS.Translate("Security Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                        callback.Continue(cancelValue = (result == DialogResult.Yes));
                    }));
                }
                // Disposed only after Continue has been called in either branch.
                callback.Dispose();
                return cancelValue;
            }
            #endregion
        }

        #endregion

    }
}
