using System;
using IR.ServiceCommon;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace ServiceHost
{
    internal static class Program
    {
        /// <summary>
        /// The debugger check runs first, before any handler or service is set up. It throws if a
        /// debugger is found.
        /// </summary>
        private static void Main(string[] args)
        {
            NativeMethods.EnsureNotDebugged();
            ProcessSetup.Initialize();
            // The handler only logs the error. It does not stop the runtime from ending the
            // process.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            ServiceInstallHelper.Run(new WorkerService(), args);
        }

        private static void OnUnhandledException(object sender,
            UnhandledExceptionEventArgs e)
        {
            System.Exception exception = (System.Exception)e.ExceptionObject;
            IXLAVO.Logging.Log.WriteException( IXLAVO.Logging.LogLevel.ERROR, exception,
                StringTable.ReadString( 636));
        }
    }
}
