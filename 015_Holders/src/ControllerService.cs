using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IR.ServiceCommon;
using System;
using System.Diagnostics;
using System.Threading;

namespace Holders
{

    //==========================================================================
    /// <summary>Windows Service to provide Integriti Controller Services. This service contacts the Integriti Controllers and
    /// provides a cloud-endpoint for initial contacts and communications with the controllers.
    /// </summary>

    public sealed class ControllerService : IRServiceBase
    {
        //--------------------------------------------------------------------
        // private fields
        //--------------------------------------------------------------------
        private Thread m_thread;
        private System.ComponentModel.IContainer m_components;

        static ServiceProperties serviceProperties = new ServiceProperties("IrIntegritiServerOverride.IntegritiControllerDeviceService", "Integriti Controller Server - {1.2.3.4}", "This service connects with Integriti Controllers on the network and communicates with them on the network.");
        public override ServiceProperties Properties
        {
            get { return serviceProperties; }
        }

        //--------------------------------------------------------------------
        /// <summary>Constructor</summary>
        //--------------------------------------------------------------------
        public ControllerService()
            : base()
        {
            InitializeComponent();
        }

        //--------------------------------------------------------------------
        /// <summary>Called when the service is launched by the Windows OS.</summary>
        //--------------------------------------------------------------------
        public override void StartService(string[] args)
        {
            // Startup runs off the service-control thread so the coordinator checks do not hold up
            // the start request.
            m_thread = new Thread(StartThread);
            // As a background thread it does not keep the process alive after the service stops.
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        //--------------------------------------------------------------------
        /// <summary>private method to start the actual running process if 
        /// Start() uses a new thread.</summary>
        //------
        private void StartThread()
        {
            Logger.Log(LogLevel.MANDATORY, $"{Properties.ServiceName} starting up");
            
            try
            {
                // The instance must exist before the checks; database compatibility and settings
                // are confirmed before Initialize and Start use them.
                ControllerCoordinator.CreateInstance();
                ControllerCoordinator.Instance.EnsureDatabaseCompatible();
                ControllerCoordinator.Instance.EnsureSystemSettings();
                ControllerCoordinator.Instance.Initialize();
                ControllerCoordinator.Instance.Start();
                Logger.Log(LogLevel.MANDATORY, $"{Properties.ServiceName} started");
            }
            catch (Exception e)
            {
                string message = string.Format("Error starting service {0}: {1}", Properties.DisplayName, e.Message);
                // The exception goes out at warning level with its stack trace, and the plain
                // message again as fatal.
                Logger.Log(LogLevel.WARNING, e, message);
                Logger.Log(LogLevel.FATAL, message);
                // The health fault is recorded before the process ends, so the failed start stays
                // visible.
                Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.eServiceFailedStart);
                // The short pause gives the log and health writes time to finish before the
                // process is killed.
                Thread.Sleep(500);
                // Killing the process ends the service outright instead of leaving it running with
                // no working coordinator.
                Process.GetCurrentProcess().Kill();
            }
        }

        //------
        /// <summary>Called when the service is being stopped by the Windows OS 
        /// or a user.</summary>
        //------
        public override void StopService()
        {
            try
            {
                Logger.Log(LogLevel.MANDATORY, $"{Properties.ServiceName} shutting down");
                // If startup failed before CreateInstance, Instance may be unset; any error here
                // is only logged so the shutdown still finishes.
                ControllerCoordinator.Instance.Stop();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.ERROR, ex, "Error stopping service");
            }
            // Logged whether or not Stop threw.
            Logger.Log(LogLevel.INFO, "IrIntegritiServerOverride shut down");
        }

        //------
        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">
        /// true if Managed Resources should be disposed; otherwise, false.
        /// </param>
        //------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_components != null)
                { m_components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        //--------------------------------------------------------------------
        /// <summary>Initialises the service components and name.</summary>
        //--------------------------------------------------------------------
        private void InitializeComponent()
        {
            m_components = null;
            this.ServiceName = Properties.ServiceName;
        }
    }
}
