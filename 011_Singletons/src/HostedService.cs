/*
 * Wraps one Windows service on a named host and reads or changes its state through
 * System.ServiceProcess. Every query opens a new ServiceController and disposes it, so nothing is
 * cached and each read reflects the host at that moment. Status, Start and Stop first check that
 * the service exists, and they turn failures into a quiet result: NotFound, or no action.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;

namespace Singletons
{
    public class HostedService
    {
        /// <summary>
        /// NotFound takes 0, and the other members must keep this order so they match
        /// ServiceControllerStatus values 1 to 7 for the cast in GetServiceStatus.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ServiceState
        {
            [IRDescription("Not Found")]
            NotFound,
            [IRDescription("Stopped")]
            Stopped,
            [IRDescription("Start Pending")]
            StartPending,
            [IRDescription("Stop Pending")]
            StopPending,
            [IRDescription("Running")]
            Running,
            [IRDescription("Continue Pending")]
            ContinuePending,
            [IRDescription("Pause Pending")]
            PausePending,
            [IRDescription("Paused")]
            Paused,
        }

        private string _HostName;
        private string _ServiceName;

        public HostedService(string HostName, string ServiceName)
        {
            this.HostName = HostName;
            this.ServiceName = ServiceName;
        }


        public string HostName
        {
            get { return _HostName; }
            private set { _HostName = value; }
        }

        public string ServiceName
        {
            get { return _ServiceName; }
            private set { _ServiceName = value; }
        }

        /// <summary>
        /// The service's display name as the host reports it, or the service name when the host reports none.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Any exception falls back to the service name, such as one for an unreachable
                // host.
                try
                {
                    using (ServiceController ServiceController = new ServiceController(ServiceName, HostName))
                    {
                        return ServiceController.DisplayName;
                    }
                }
                catch (Exception)
                {
                    return ServiceName;
                }
            }
        }


        public ServiceState Status
        {
            get 
            {
                return GetServiceStatus();
            }
        }

        private ServiceState GetServiceStatus()
        {
            try
            {
                // The existence check runs first, so a missing service gives NotFound. Any other
                // failure, such as an unreachable host, also becomes NotFound through the catch.
                if (!IsServiceInstalled())
                {
                    return ServiceState.NotFound;
                }

                using (ServiceController ServiceController = new ServiceController(ServiceName, HostName))
                {
                    // The direct cast relies on matching numbers. For example, Running is 4 in
                    // ServiceControllerStatus and is also 4 here, counting from NotFound at 0.
                    return (ServiceState)ServiceController.Status;
                }
            }
            catch (Exception)
            {
                return ServiceState.NotFound;
            }
        }

        private bool IsServiceInstalled()
        {
            // Lists every service on the host on each call. The == comparison is case-sensitive,
            // so "spooler" does not match a service named "Spooler".
            return ServiceController.GetServices(HostName).Any(serviceController => serviceController.ServiceName == ServiceName);
        }

        /// <summary>
        /// Returns once the start request is issued, without waiting, so Status may read
        /// StartPending just afterwards. Exceptions are swallowed, and the caller gets no sign of
        /// failure.
        /// </summary>
        public void Start()
        {
            try
            {
                if (!IsServiceInstalled())
                {
                    return;
                }

                using (ServiceController ServiceController = new ServiceController(ServiceName, HostName))
                {
                    ServiceController.Start();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Like Start: the request isn't awaited and failures are ignored.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (!IsServiceInstalled())
                {
                    return;
                }

                using (ServiceController ServiceController = new ServiceController(ServiceName, HostName))
                {
                    ServiceController.Stop();
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
