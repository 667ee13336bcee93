/*
 * Runs the application server as a Windows service. Main initializes runtime and process settings,
 * then passes a ProcessWatchdogService and the command-line arguments to ServiceInstallHelper.Run.
 * StartService launches the server's startup sequence on a background task and returns without
 * waiting for it. If that task faults, a continuation logs the error, reports a health event and
 * kills the process. StopService shuts down the scheduler, the server application and logging in
 * turn, each guarded on its own.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IR.ServiceCommon;
using IXLAVO.Util;
using System;
using System.Diagnostics;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;

namespace App.Reporting
{
    // primary class for Windows service 
    public sealed class ProcessWatchdogService : IRServiceBase
    {
        // Define a service (this defines the name installed as)
        private static readonly ServiceProperties serviceProperties = new ServiceProperties("ApplicationServer", TS.Translate("Integriti Application Server"), TS.Translate("Integriti Application Services - Main service"));

        private System.ComponentModel.IContainer components;

        // Constructor - call basic initialisation and add any specific parameter initialisations here
        public ProcessWatchdogService()
        {
            InitializeComponent();
        }

        // The generic properties of the service (in case someone wants to query them)
        public override ServiceProperties Properties
        {
            get { return serviceProperties;}
        }

        // Service start method
        public override void StartService(string[] args)
        {
            // The logged version belongs to the entry assembly, the launching executable, not
            // necessarily to this class's assembly.
            var assemblyName = Assembly.GetEntryAssembly().GetName();
            Log.Write(LogLevel.Information, "Starting version {0}", assemblyName.Version.ToString());

            // Process the code within an exception handler to ensure that the service is stopped on failure
            var startupTask = new Task(() =>
                                  {
                                      // The three start calls go through ServerApplication.Current
                                      // after CreateInstance and run one after another on the
                                      // task's thread. An exception in any of them skips the rest
                                      // and faults the task.
                                      ServerApplication.CreateInstance();
                                      ServerApplication.Current.StartBackgroundStartup();
                                      ServerApplication.Current.StartClientServices();
                                      ServerApplication.Current.StartAutoUpdate();
                                  });
            // OnlyOnFaulted skips this continuation when startup succeeds, and
            // ExecuteSynchronously runs it on the thread that finished the faulted task.
            // task.Exception is an AggregateException, so the logged Message is the aggregate's
            // text rather than the inner exception's.
            var failureTask = startupTask.ContinueWith(task =>  // Handle if the task was completed with an error
                                                                {
                                                                    var exception = task.Exception;
                                                                    Log.WriteException(LogLevel.Error, exception, "Service {0} hit a fatal exception! Error is shown below:\n{1}", serviceProperties.ServiceName, exception.Message);
                                                                    Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.EntryError);
                                                                    // After the log and health calls it pauses half a
                                                                    // second, then kills its own process. A failed
                                                                    // startup therefore ends the service instead of
                                                                    // leaving it running without its components.
                                                                    Thread.Sleep(500);
                                                                    var process = Process.GetCurrentProcess();
                                                                    process.Kill();
                                                                }, TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);

            // Start task now
            startupTask.Start();
        }

        // Service stop 
        public override void StopService()
        {
            Log.Write(LogLevel.Information, "Stopping service");
            // Each shutdown step has its own empty catch, so a failure in one never stops the
            // later ones. Logging shuts down last, so the earlier steps can still write to it.
            try { Scheduling.SchedulerService.Instance.Shutdown(); } catch {}
            try { ServerApplication.Current.Shutdown(); } catch {}
            try { Log.Shutdown(); } catch {}                // Shut down the logging
        }

        // This is a standard Windows Service optional override
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not when called with disposing
            // false.
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        // Private method for component initialisation (normal components)
        private void InitializeComponent()
        {
            // Service name, not really used in NT very much
            this.ServiceName = "ApplicationServer";
        }
    }

    // standard install / uninstall / run class for everything
    static class Launcher
    {
        //!  Win32 service wrapper class.
        /*!
          This is the Windows service (NT service) installer and uninstalling used to manage all services. It is the WIN32
          component.
        */
        static void Main(string[] args)
        {
            // Both setup calls complete, in this order, before the service object is constructed.
            RuntimeSetup.Initialize();
            ProcessSetup.Initialize();

            ServiceInstallHelper.Run(new ProcessWatchdogService(), args);
        }        
    }
}
