/*
 * Carries a snapshot of one service's state for an event: host, service name, a
 * HostedService.ServiceState, an SVG image to show for it, and a caller-supplied tag. Every value
 * is set once in the constructor and has a private setter, so handlers can read these values but
 * not replace them.
 */
using DevExpress.Utils.Svg;
using System;

namespace Singletons
{
    public class ServiceStatusEventArgs : EventArgs
    {
        private string _HostName;
        private string _ServiceName;
        private HostedService.ServiceState _ServiceStatus;
        private SvgImage _StatusImage;
        /// <summary>
        /// An object passed through unchanged for whoever raises the event. Nothing in this class
        /// reads it.
        /// </summary>
        private object _Tag;


        public ServiceStatusEventArgs(string HostName, string ServiceName, HostedService.ServiceState ServiceStatus, SvgImage StatusImage, object Tag)
        {
            this.HostName = HostName;
            this.ServiceName = ServiceName;
            this.ServiceStatus = ServiceStatus;
            this.StatusImage = StatusImage;
            this.Tag = Tag;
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

        public HostedService.ServiceState ServiceStatus
        {
            get { return _ServiceStatus; }
            private set { _ServiceStatus = value; }
        }

        public SvgImage StatusImage
        {
            get { return _StatusImage; }
            private set { _StatusImage = value; }
        }

        public object Tag
        {
            get { return _Tag; }
            private set { _Tag = value; }
        }
    }
}
