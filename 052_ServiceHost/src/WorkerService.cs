using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using IXLAVO.Logging;
using IR.ServiceCommon;
using IXLAVO.Util;
using Singletons;

namespace ServiceHost
{
    public sealed class WorkerService : IRServiceBase
    {
        private Thread workerThread;

        /// <summary>
        /// Offset 411 is also used as ServiceName in InitializeComponent. Both must stay the same
        /// so the installed name matches the properties.
        /// </summary>
        private static IR.ServiceCommon.ServiceProperties serviceProperties = new ServiceProperties(
            StringTable.ReadString(411),
            TS.Translate(StringTable.ReadString(468)),
            TS.Translate(StringTable.ReadString(543)));

        public override ServiceProperties Properties { get { return serviceProperties; } }
        public WorkerService()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Start-up runs on its own thread so this call returns quickly to the service control
        /// manager. The thread is a background thread so it does not keep the process alive by
        /// itself.
        /// </summary>
        public override void StartService(string[] args)
        {
            workerThread = new Thread(Run);
            workerThread.IsBackground = true;
            workerThread.Start();
        }

        /// <summary>
        /// The calls run in this order, and any exception ends the whole process.
        /// </summary>
        private void Run()
        {

            Log.Write(LogLevel.INFO, StringTable.ReadString(1), serviceProperties.DisplayName);


            try
            {
                Server.CreateContext();
                Server.ServerContext.ConnectDatabase();
                Server.ServerContext.LoadPlugins();
                Server.ServerContext.StartEventHandlers();
                Server.ServerContext.StartRequestHandlers();

                Log.Write(LogLevel.INFO, StringTable.ReadString(26), serviceProperties.DisplayName);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex,  StringTable.ReadString(49) + serviceProperties.ServiceName);
                // The pause gives the log time to write out the error before the process is
                // killed.
                Thread.Sleep(500);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }


        public override void StopService()
        {
            Log.Write(LogLevel.INFO,  StringTable.ReadString(116));
            try
            {
                Server.ServerContext.Stop();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, StringTable.ReadString(203));
                // A non-zero exit code reports the failed stop to the service control manager.
                ExitCode = 1;
            }
            Log.Write(LogLevel.INFO,  StringTable.ReadString(310));
            // Shutdown comes last so that the stop messages above still get logged.
            Log.Shutdown();
        }

        IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose(); 
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            base.ServiceName = StringTable.ReadString(411);
        }
    }
}
