/*
 * Watches processor performance change events through WMI and turns the processors found into a
 * set of PortIdentity values. Start begins watching and runs one scan at once. Each scan queries
 * Win32_Processor and keeps processors whose SocketDesignation contains CPU0, CPU1 or CPU2. It
 * maps each processor to an identity through a registry lookup and raises PortsChanged for
 * identities not in the previous set. The scan then replaces that set, which Ports exposes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using IXLAVO.Logging;
using Microsoft.Win32;

namespace Holders
{
    public sealed class PortMonitor: IDisposable
    {
        public PortMonitor()
        {
            m_ManagementEventWatcher = new ManagementEventWatcher("SELECT * FROM Win32_ProcessorPerformanceChangeEvent");
            m_ManagementEventWatcher.EventArrived += ManagementEventWatcher_EventArrived;
        }

        public event EventHandler<PortEventArgs> PortsChanged;

        ManagementEventWatcher m_ManagementEventWatcher = new ManagementEventWatcher();
        HashSet<PortIdentity> m_Cores = new HashSet<PortIdentity>();
        /// <summary>
        /// Starting at -1 makes the first scan always log the core count, even when it is zero.
        /// </summary>
        private int m_CurrentNumberOfCores = -1;
        public IEnumerable<PortIdentity> Ports { get { return m_Cores; } }

        public void Start()
        {
            m_ManagementEventWatcher.Start();
            // The direct call with null arguments does the first scan without waiting for a WMI
            // event. The handler ignores its arguments.
            ManagementEventWatcher_EventArrived(null, null);
        }

        void ManagementEventWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            ManagementEventWatcher_EventArrived();
        }

        public void Dispose()
        {
            m_ManagementEventWatcher.Stop();
        }

        private void ManagementEventWatcher_EventArrived()
        {
            ManagementObjectCollection moc;
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor"))
            {
                moc = searcher.Get();
            }
            // Built afresh each scan, so a core that disappears simply drops out of Ports and
            // raises no event.
            var cores = new HashSet<PortIdentity>();
            foreach (ManagementObject mo in moc)
            {
                var name = (mo["Name"] as string);
                var description = (mo[StringResources.GetString(38486)] as string);
                var address = (mo["SocketDesignation"] as string);
                // A processor with no SocketDesignation gives null here and is skipped.
                if (address != null && ((address.Contains("CPU0")) || (address.Contains("CPU1")) || (address.Contains("CPU2"))))
                {
                    var currentClock = ReadBaseClockFromRegistry(description);
                    cores.Add(currentClock);
                }
            }

            // Runs before m_Cores is replaced at the end of the scan. On the first scan m_Cores is
            // empty, so every core found raises PortsChanged.
            foreach (var port in cores.Where(c => !m_Cores.Contains(c)))
            {
                OnPortAdded(port);
            }

            if (m_CurrentNumberOfCores != cores.Count)
                IR.LogicAPI.Log(LogLevel.Info, "{0} Cores", cores.Count);
            m_CurrentNumberOfCores = cores.Count;
            m_Cores = cores;
        }

        /// <summary>
        /// Returns the first CentralProcessor subkey whose ProcessorNameString appears within the
        /// given text, pairing that name with the subkey name. If nothing matches or any step
        /// throws, it falls back to the text itself with an empty second part.
        /// </summary>
        private PortIdentity ReadBaseClockFromRegistry(string address)
        {
            try
            {
                using (RegistryKey sub = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor"))
                {
                    foreach (var subkey in sub.GetSubKeyNames())
                    {
                        var cpuAddress = Registry.GetValue(Path.Combine(StringResources.GetString(38781), subkey), "ProcessorNameString", null) as string;
                        if (address.Contains(cpuAddress))
                        {
                            return new PortIdentity(cpuAddress, subkey);
                        }
                    }
                }
            }
            catch { }
            return new PortIdentity(address, "");
        }

        private void OnPortAdded(PortIdentity port)
        {
            // The local copy keeps the null check and the call on the same delegate, even if a
            // subscriber detaches in between.
            var handler = PortsChanged;
            if (handler != null)
                handler(this, new PortEventArgs(port));
        }
    }
}
