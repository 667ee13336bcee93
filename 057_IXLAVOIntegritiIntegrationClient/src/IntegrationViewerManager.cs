/*
 * Starts, addresses and stops the separate viewer processes: one 32-bit process and, only on a
 * 64-bit operating system, a 64-bit one. Each ProcessorType request is routed to the matching
 * process manager. A set 64-bit flag selects the 64-bit manager and wins over the 32-bit flag,
 * except in broadcasts, which go to every flagged process. Shutdown sets a flag that makes any
 * later start return early, then cleans up both processes.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.ORM;
using IXLAVO.Logging;

namespace IXLAVO.Integriti.Integration.Client
{
    public class IntegrationViewerManager
    {
        /// <summary>
        /// The 32-bit manager always exists, while the 64-bit one below is null on a 32-bit
        /// operating system. For that reason every use of the 64-bit manager is null-checked.
        /// </summary>
        private ViewerProcessManager m_viewerIPC = new ViewerProcessManager32bit();

        // Separate 64 bit process.
        private ViewerProcessManager m_viewerIPC64Bit = Environment.Is64BitOperatingSystem ? new ViewerProcessManager64bit() : null;

        private bool m_ShuttingDown;

        public IntegrationViewerManager()
        {
        }

        public bool ShuttingDown
        {
            get { return m_ShuttingDown; }
        }

        public void Initialize()
        {
            try
            {
                // Start failures are logged as warnings and not rethrown, so the
                // IntegrationManager constructor that calls this still completes.
                StartProcessProcesses();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARNING, ex, "Failed to start viewer processes.");
            }
        }

        public void Shutdown()
        {
            m_ShuttingDown = true;
            ShutdownViewerProcesses();
        }

        /// <summary>
        /// Starts the viewer processes.
        /// </summary>
        private void StartProcessProcesses()
        {
            if (m_ShuttingDown) return;

            this.m_viewerIPC.CreateProcess();

            var ipc64 = this.m_viewerIPC64Bit;
            ipc64?.CreateProcess();
        }

        /// <summary>
        /// Shuts down the viewer processes.
        /// </summary>
        private void ShutdownViewerProcesses()
        {
            this.m_viewerIPC.CleanupProcess();

            var ipc64 = this.m_viewerIPC64Bit;
            ipc64?.CleanupProcess();
        }

        public void BroadcastMessage(CCTVIPCMessage message)
        {
            // Both flags may be set. In that case the message goes to the 64-bit process first and
            // then to the 32-bit one. On a 32-bit operating system the 64-bit part is skipped.
            if (message.TargetProcessorType.HasFlag(ProcessorType.Processor64Bit))
            {
                var ipc64 = this.m_viewerIPC64Bit;
                ipc64?.BroadcastMessage(message);
            }

            if (message.TargetProcessorType.HasFlag(ProcessorType.Processor32Bit))
            {
                this.m_viewerIPC.BroadcastMessage(message);
            }
        }

        public IMessagingServices RetrieveViewerIPC(ProcessorType targetProcessorType)
        {
            // The 64-bit flag wins, so a value with both flags returns the 64-bit IPC. When there
            // is no 64-bit process it returns null rather than falling back to 32-bit. Any value
            // without the 64-bit flag gets the 32-bit IPC.
            if (targetProcessorType.HasFlag(ProcessorType.Processor64Bit))
            {
                var ipc64 = this.m_viewerIPC64Bit;
                if (ipc64 == null) return null;

                return ipc64.ViewerIPC;
            }

            return this.m_viewerIPC.ViewerIPC;
        }

        /// <summary>
        /// Starts a viewer of the device in the viewer process the plugin runs in; plugins that name
        /// no processor type run in the 32-bit one.
        /// </summary>
        public VideoViewerWrapper CreateDeviceViewer(IntegratedDeviceEndpoint device, System.Windows.Forms.Control parentPanel, ViewerNotification notifier, IPluginDescription plugin)
        {
            var viewer = new VideoViewerWrapper(device, parentPanel, notifier, (plugin as ISpecifyTargetProcessorType)?.GetTargetProcessorType() ?? ProcessorType.Processor32Bit);
            viewer.Start();
            return viewer;
        }

        public SynchronousRequestManager RetrieveMessageSync(ProcessorType targetProcessorType)
        {
            // Uses the same routing as RetrieveViewerIPC, so it returns null when the 64-bit
            // request manager is asked for and no 64-bit process exists.
            if (targetProcessorType.HasFlag(ProcessorType.Processor64Bit))
            {
                var ipc64 = this.m_viewerIPC64Bit;
                if (ipc64 == null) return null;

                return ipc64.MessageSync;
            }

            return this.m_viewerIPC.MessageSync;
        }
    }
}
