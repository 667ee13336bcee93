/*
 * Holds a status level and text, exposed through two interfaces, and raises StatusChanged only
 * when an update differs from what is stored. Callers push updates through SetStatusText, which
 * maps the incoming service status to a Level, compares level and text with the stored values, and
 * then stores them and notifies subscribers.
 */
using System;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server;

namespace Singletons
{
    public class ServiceStatusReporter :
        IStatusProvider,
        IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.IServiceStatusReflector
    {
        private Level _status;
        private String _statusText;
        private int _retryFailureCount;

        public Level Status
        {
            get { return _status; }
            private set { _status = value; }
        }

        public String StatusText
        {
            get { return _statusText; }
            private set { _statusText = value; }
        }

        public int RetryFailureCount
        {
            get { return _retryFailureCount; }
            set { _retryFailureCount = value; }
        }

        public event EventHandler StatusChanged;

        private void OnStatusChanged()
        {
            // Copying the delegate to a local keeps a subscriber that detaches after the null
            // check from causing a null invocation.
            var handler = StatusChanged;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }

        public void SetStatusText(IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs.EServiceStatus status, string statusText)
        {
            var mappedStatus = MapStatus(status);
            // Repeated identical reports raise no event; two Operational updates with the same
            // text notify once.
            if (Status == mappedStatus && StatusText == statusText) return;
            Status = mappedStatus;
            StatusText = statusText;
            OnStatusChanged();
        }

        private static Level MapStatus(IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs.EServiceStatus status)
        {
            // Initialising, Operational, HandlingFailure and any unlisted value map to Level.One;
            // only PollingFailure yields Level.Two.
            switch (status)
            {
                case IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs.EServiceStatus.Initialising:
                case IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs.EServiceStatus.Operational:
                    return Level.One;
                case IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs.EServiceStatus.PollingFailure:
                    return Level.Two;
                case IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs.EServiceStatus.HandlingFailure:
                default:
                    return Level.One;
            }
        }

        public void Refresh()
        {

        }

        public void Reset()
        {

        }
    }
}
