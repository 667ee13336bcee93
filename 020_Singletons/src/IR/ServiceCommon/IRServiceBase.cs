using System;
using System.Diagnostics;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

namespace IR.ServiceCommon
{
    /// <summary>The name, display name and description a service is installed under.</summary>
    public class ServiceProperties
    {
        public ServiceProperties(string serviceName, string displayName, string description)
        {
            ServiceName = serviceName;
            DisplayName = displayName;
            Description = description;
        }

        public string ServiceName { get; }
        public string DisplayName { get; }
        public string Description { get; }
    }

    /// <summary>
    /// Base of the servers' Windows services (application, controller and integration servers):
    /// the service control manager's start and stop go to StartService and StopService.
    /// </summary>
    public abstract class IRServiceBase : ServiceBase
    {
        public abstract ServiceProperties Properties { get; }

        public abstract void StartService(string[] args);

        public abstract void StopService();

        protected override void OnStart(string[] args)
        {
            StartService(args);
        }

        protected override void OnStop()
        {
            StopService();
        }

        /// <summary>
        /// Runs the service under the service control manager; started from a console it runs in
        /// the console instead until Ctrl+C.
        /// </summary>
        public static void RunAsService(IRServiceBase service, string[] args)
        {
            if (!Environment.UserInteractive)
            {
                ServiceBase.Run(service);
                return;
            }
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            service.StartService(args);
            Console.WriteLine("{0} running, press Ctrl+C to stop.", service.Properties.DisplayName);
            stop.WaitOne();
            service.StopService();
        }
    }

    /// <summary>Installs (/install), uninstalls (/uninstall) or runs a service.</summary>
    public static class ServiceInstallHelper
    {
        public static void Run(IRServiceBase service, string[] args)
        {
            string command = args.Length > 0 ? args[0].TrimStart('/', '-').ToLowerInvariant() : string.Empty;
            ServiceProperties properties = service.Properties;
            switch (command)
            {
                case "install":
                case "i":
                    RunSc("create \"{0}\" binPath= \"\\\"{1}\\\"\" DisplayName= \"{2}\" start= auto", properties.ServiceName, Assembly.GetEntryAssembly().Location, properties.DisplayName);
                    RunSc("description \"{0}\" \"{1}\"", properties.ServiceName, properties.Description);
                    break;
                case "uninstall":
                case "u":
                    RunSc("delete \"{0}\"", properties.ServiceName);
                    break;
                default:
                    IRServiceBase.RunAsService(service, args);
                    break;
            }
        }

        private static void RunSc(string format, params object[] values)
        {
            using (Process process = Process.Start(new ProcessStartInfo("sc.exe", string.Format(format, values)) { UseShellExecute = false }))
            {
                process.WaitForExit();
            }
        }
    }
}
