// Stand-in for the CefSharp library (embedded Chromium): the settings, binding, handler and event types that
// Security names. There is no browser engine here: pages are not rendered and scripts are not run.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static bool Initialize(CefSettings settings)
        {
            IsInitialized = true;
            return true;
        }
    }

    public class CefSettings
    {
    }

    public static class CefSharpSettings
    {
        public static bool WcfEnabled { get; set; }
    }

    public class BrowserSettings : IDisposable
    {
        public BrowserSettings(bool autoDispose = false)
        {
        }

        public void Dispose()
        {
        }
    }

    public class BindingOptions
    {
        public static BindingOptions DefaultBinder { get; } = new BindingOptions();
    }

    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }

    public interface IJavascriptObjectRepository
    {
        JavascriptBindingSettings Settings { get; }
        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);
        bool IsBound(string name);
    }

    /// <summary>Keeps the objects that the code binds under their script names.</summary>
    public class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            if (objectToBind == null) throw new ArgumentNullException(nameof(objectToBind));
            if (_objects.ContainsKey(name)) throw new ArgumentException("An object is already bound under the name " + name + ".", nameof(name));
            _objects.Add(name, objectToBind);
        }

        public bool IsBound(string name) => _objects.ContainsKey(name);

        /// <summary>Stand-in only: the object bound under a script name, or null.</summary>
        public object GetBound(string name) => _objects.TryGetValue(name, out object bound) ? bound : null;
    }

    /// <summary>
    /// Stand-in only: there is no script engine, so the script functions of a page that the code ships
    /// can be given as .NET code, registered under the end of the page's address. Scripts sent to a frame
    /// showing that page go to it on a thread-pool thread (as a browser runs them apart from the UI
    /// thread), with a lookup of the objects bound in that browser, through which it calls back.
    /// </summary>
    public static class PageScripts
    {
        private static readonly Dictionary<string, Action<string, Func<string, object>>> _pages = new Dictionary<string, Action<string, Func<string, object>>>(StringComparer.OrdinalIgnoreCase);

        public static void Register(string addressEnd, Action<string, Func<string, object>> run)
        {
            lock (_pages) _pages[addressEnd] = run;
        }

        internal static void Run(string address, string script, Func<string, object> boundObject)
        {
            Action<string, Func<string, object>> run = null;
            lock (_pages)
            {
                foreach (var page in _pages)
                    if (address != null && address.EndsWith(page.Key, StringComparison.OrdinalIgnoreCase)) run = page.Value;
            }
            if (run != null) System.Threading.ThreadPool.QueueUserWorkItem(_ => run(script, boundObject));
        }
    }

    public interface IWebBrowser : IDisposable
    {
        string Address { get; }
        bool IsBrowserInitialized { get; }
        void Load(string url);
    }

    public interface IBrowser : IDisposable
    {
    }

    public interface IFrame
    {
        bool IsMain { get; }
        string Url { get; }
        void ExecuteJavaScriptAsync(string code);
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame, int httpStatusCode)
        {
            Browser = browser;
            Frame = frame;
            Url = frame?.Url;
            HttpStatusCode = httpStatusCode;
        }

        public IBrowser Browser { get; }
        public IFrame Frame { get; }
        public string Url { get; }
        public int HttpStatusCode { get; }
    }

    public enum KeyType
    {
        RawKeyDown,
        KeyDown,
        KeyUp,
        Char
    }

    [Flags]
    public enum CefEventFlags : uint
    {
        None = 0,
        CapsLockOn = 1 << 0,
        ShiftDown = 1 << 1,
        ControlDown = 1 << 2,
        AltDown = 1 << 3,
        LeftMouseButton = 1 << 4,
        MiddleMouseButton = 1 << 5,
        RightMouseButton = 1 << 6,
        CommandDown = 1 << 7,
        NumLockOn = 1 << 8,
        IsKeyPad = 1 << 9,
        IsLeft = 1 << 10,
        IsRight = 1 << 11
    }

    public enum CefErrorCode
    {
        None = 0,
        Failed = -2,
        Aborted = -3,
        CertCommonNameInvalid = -200,
        CertDateInvalid = -201,
        CertAuthorityInvalid = -202,
        CertInvalid = -207
    }

    public interface IKeyboardHandler
    {
        bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);
        bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey);
    }

    public interface IAuthCallback : IDisposable
    {
        void Continue(string username, string password);
        void Cancel();
    }

    public interface IRequestCallback : IDisposable
    {
        void Continue(bool allow);
        void Cancel();
    }

    public interface ISslInfo
    {
    }

    public interface IRequestHandler
    {
        bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback);
        bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback);
    }
}

namespace CefSharp.Handler
{
    /// <summary>Base request handler: every request goes on with the browser's default handling.</summary>
    public class RequestHandler : IRequestHandler
    {
        bool IRequestHandler.GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
            => GetAuthCredentials(chromiumWebBrowser, browser, originUrl, isProxy, host, port, realm, scheme, callback);

        bool IRequestHandler.OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
            => OnCertificateError(chromiumWebBrowser, browser, errorCode, requestUrl, sslInfo, callback);

        protected virtual bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            return false;
        }

        protected virtual bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            return false;
        }
    }
}
