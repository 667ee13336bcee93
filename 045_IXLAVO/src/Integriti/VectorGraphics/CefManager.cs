using CefSharp;

namespace IXLAVO.Integriti.VectorGraphics
{
    /// <summary>
    /// Starts the embedded browser engine once per process, before the first browser is made.
    /// </summary>
    public static class CefManager
    {
        private static readonly object s_lock = new object();

        public static void InitCef()
        {
            lock (s_lock)
            {
                if (Cef.IsInitialized)
                    return;
                Cef.Initialize(new CefSettings());
                // Stand-in glue: the CefSharp stand-in runs no script, so the functions of the
                // page CefSharp\index.html are given to it as .NET code (SvgWidgetPage).
                PageScripts.Register("index.html", SvgWidgetPage.Run);
            }
        }
    }
}
