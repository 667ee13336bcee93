/*
 * Runs a communication service that forwards web requests through a Skytunnel connection. Start
 * loads the persisted service data, and TryStart then builds the session, manager and web
 * forwarder and starts the manager. Reset, ReleaseResources and the INotifier callbacks report
 * state changes through RaiseStateChanged. The same service data object feeds the security token
 * into every connection request, and RegisterHandler hands it out to be updated.
 */
using System;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Skytunnel.Common.Messages;
using IXLAVO.Util;

namespace Singletons
{
    // Allows http requests from for instance a web browser to be forwarded to a connected Integriti
    public class SkytunnelWebRequestForwarder : CommunicationServiceBase, IMessageSubscriber, INotifier
    {
        /// <summary>
        /// These three are rebuilt together on every start, and the forwarder gets the session as
        /// its client provider.
        /// </summary>
        private SkytunnelWebForwarder _webForwarder;
        private ForwardingSession _session;
        private ForwarderManager _manager;
        /// <summary>
        /// Set by Start; RegisterHandler and CreateWebServiceConnectionRequest read it without a
        /// null check, so Start must run first.
        /// </summary>
        private SkytunnelWebForwarderServiceData _data;
        private bool _disposed;

        private SkytunnelWebRequestForwarderSettings _settings { get { return (SkytunnelWebRequestForwarderSettings)settings; } }

        public override FeatureType[] Features
        {
            // No licensed features are claimed; a new empty array is returned on each read.
            get { return new FeatureType[0]; }
        }

        public override void Reset()
        {
            // A service still in its default state is not reported as stopped again.
            if (currentState2 == default(Level2))
                return;
            currentState2 = Level2.Off;
            // The null check covers a Reset before any start has created a manager.
            _manager?.Stop();

            RaiseStateChanged(new ServiceStateEventArgs(_settings.ID,
                RunningStates.Stopped,
                null), true);
        }

        protected override bool TryStart()
        {
            try
            {
                // Stopping first means a restart reports Stopped before it reports Running.
                Reset();
                currentState2 = Level2.On;

                CreateAndRegisterNewCallingHub();
                _manager.Start();

                RaiseStateChanged(new ServiceStateEventArgs(_settings.ID,
                    RunningStates.Running,
                    null), true);
                return true;
            }
            catch (Exception ex)
            {
                // Failure leaves a state distinct from both On and Off, and the exception text
                // goes out with the FailedToStart event.
                currentState2 = Level2.Maximum;

                Log.WriteException(LogLevel.Error, ex, "Failed to start the web request forwarder");
                RaiseStateChanged(new ServiceStateEventArgs(_settings.ID,
                    RunningStates.FailedToStart,
                    ex.ToString()), true);

                return false;
            }
        }

        public override void Start(CommunicationServiceSettings settings, DatabaseManager databaseManager)
        {
            base.Start(settings, databaseManager);

            ISession session = context.GetSession();
            try
            {
                var communicationService = session.GetObject<CommunicationService>(_settings.ID);
                // No stored status data, or an empty string, starts the service with fresh data.
                if (string.IsNullOrEmpty(communicationService.Status?.ServiceData))
                {
                    _data = new SkytunnelWebForwarderServiceData();
                    return;
                }

                try
                {
                    _data = SerializeHelper.DeserializeItem<SkytunnelWebForwarderServiceData>(communicationService.Status?.ServiceData);
                }
                catch (Exception ex)
                {
                    // Unreadable stored data also falls back to fresh data, so the start goes on
                    // with only a warning logged.
                    _data = new SkytunnelWebForwarderServiceData();
                    Log.WriteException(LogLevel.Warning, ex, string.Format("The {0} '{1}' found invalid service data for service id '{2}' ",
                        "SkyWebRequestForwarderService",
                        _settings.Name,
                        _settings.ID));
                }
            }
            finally
            {
                if (session != null)
                    session.Dispose();
            }
        }

        public void RegisterHandler(Action<App.Mqtt.ISkyConnectionSettings> saveMethod)
        {
            // The callback runs before serialising, so the notification carries whatever it
            // changed in the data.
            saveMethod.Invoke(_data);
            RaiseNotification(new ServiceDataEventArgs(_settings.ID, SerializeHelper.SerializeItem(_data)));
        }

        private void CreateAndRegisterNewCallingHub()
        {
            LicenseFormatter.Format(LicenseManager2.Instance.GetSystemInfoBlob());

            // The session is given the request builder as a delegate rather than a finished
            // request.
            _session = new ForwardingSession(this, CreateWebServiceConnectionRequest, IXLAVO.Skytunnel.Client.LogProvider.Instance);
            _manager = new ForwarderManager(this, _session);

            _webForwarder = new SkytunnelWebForwarder(context, _settings);
            _webForwarder.SetClientProvider(_session);
            _manager.Register(_webForwarder);
        }

        void INotifier.Initialize()
        {
            RaiseStateChanged(new ServiceStateEventArgs(_settings.ID,
                RunningStates.Suspended,
                "Suspended"), true);
        }

        void INotifier.Release()
        {
            // Reads the manager's summary, so this needs a started service.
            RaiseStateChanged(new ServiceStateEventArgs(_settings.ID,
                RunningStates.Running,
                _manager.StatusSummary), true);
        }

        protected override void ReleaseResources(bool disposing)
        {
            if (_disposed)
                return;
            if (disposing)
            {
                // The manager is disposed before the session it was built on.
                _manager?.Dispose();
                _session?.Dispose();
            }

            _disposed = true;
            base.ReleaseResources(disposing);
        }

        private ISkyWebForwardingServiceConnectionRequest CreateWebServiceConnectionRequest()
        {
            var request = new SkyWebForwardingServiceConnectionRequest();
            request.UserAgent = "";
            request.IntegritiId=_settings.ID;
            request.HubConnectionId=_settings.Name;
            // A new owner value is made for each request built.
            request.OwnerGuid=Guid.NewGuid();
            request.GuaranteeMessageOrder=true;
            request.ClientHubConnectionIdHash="abcd";
            // Takes the session's string form, so _session must already be set when this runs.
            request.IPEndpoint=_session.ToString();
            request.ConnectionType = NewConnectionRequest.ConnectionTypes.HttpWebForward;
            request.SerialNumber = _settings.SkySerial;
            request.Name = _settings.Name;
            request.ServiceProviderTypeName = _settings.SkyServiceTypeName;
            // The token of the last login, kept in the service data, so the tunnel keeps its path.
            request.SecurityToken = _data.SkyConnectionSecurityToken;
            request.ProtocolVersion = SkyUtil.CurrentSkyTunnelProtocolVersion.ToString("G");
            return request;
        }
    }
}
