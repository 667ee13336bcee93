/*
 * Abstract base for communication services: Start stores the channel settings and database
 * manager, and later calls such as IsConnected, Refresh and RecordTransition read them, so Start
 * must come first. IsConnected runs the startup path: it checks licensed features, raises a
 * warning or clears it, then hands over to the derived TryStart. State changes are logged as
 * reviews through the database manager's provider before StatusChanged subscribers are notified.
 * Refresh re-runs the license check to start an idle service or stop one that has lost its
 * license.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Communication.Interfaces;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Integriti.Common.Licensing;
using System;
using System.Linq;

namespace Singletons
{
    public abstract class CommunicationServiceBase : ICommunicationService, IDisposable
    {
        public Guid Id { get; private set; }

        /// <summary>
        /// Null until Start runs, so anything that logs before Start will fail.
        /// </summary>
        protected DatabaseManager context;
        protected CommunicationServiceSettings settings;
        /// <summary>
        /// Backs the read-only Status property; only derived classes can assign it.
        /// </summary>
        protected Level2 currentState2;

        protected CommunicationServiceBase()
        {
        }

        public virtual bool IsEnabled => true;

        public Level2 Status => currentState2;

        #region Events
        public event EventHandler<ServiceStateEventArgs> StatusChanged;
        /// <summary>
        /// Logging goes first, and it reads settings and context, so events can be raised only
        /// after Start. Copying the delegate to a local means a subscriber leaving between the null
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected void RaiseStateChanged(ServiceStateEventArgs e, bool shouldLogEvent = true)
        {
            if (shouldLogEvent)
                RecordTransition(string.Format(ResourceStrings.FromMilliseconds(10844), e.State.ToString(), string.IsNullOrEmpty(e.ExtraInfo) ? "" : string.Format(ResourceStrings.FromMilliseconds(127922), e.ExtraInfo)), getStatusLevel(e.State), Levels.INF);
            var handler = StatusChanged;
            if (handler != null)
                handler(this, e);
        }


        /// <summary>
        /// Any state not listed here, including future enum values, is logged as
        /// Transitions.Generic.
        /// </summary>
        private Transitions getStatusLevel(RunningStates state)
        {
            switch (state)
            {
                case RunningStates.Connecting:
                    return Transitions.CommConnecting;
                case RunningStates.Running:
                    return Transitions.CommunicationHandlerRunning;
                case RunningStates.Error:
                    return Transitions.CommunicationHandlerError;
                case RunningStates.Idle:
                    return Transitions.CommIdle;
                case RunningStates.Stopping:
                    return Transitions.CommunicationHandlerStopping;
                case RunningStates.Starting:
                    return Transitions.CommStarting;
                case RunningStates.Stopped:
                    return Transitions.CommunicationHandlerStopped;
                default:
                    return Transitions.Generic;
            }
        }

        public virtual SystemSecurityWarning GetSecurityWarning() => null;

        public event EventHandler<ServiceDataEventArgs> ErrorOccurred;
        protected void RaiseNotification(ServiceDataEventArgs e)
        {
            var handler = ErrorOccurred;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        #region Overrides
        public abstract void Reset();
        public virtual FeatureType[] Features => new FeatureType[0];
        protected  abstract bool TryStart();
        #endregion
        #region Methods

        /// <summary>
        /// No features means nothing is required, so the check passes; otherwise one licensed
        /// feature is enough. With the default empty Features the check always passes.
        /// </summary>
        public virtual bool CheckLicense()
        {
            if (Features.Any())
                return Features.Any(feature => LicenseManager2.Instance.HasFeature(feature));
            else
                return true;
        }
        
        /// <summary>
        /// An unrecognised connection type returns null, so callers must check the result. For
        /// example, EConnectionType.TcpClient yields a ReconnectingClient&lt;T&gt;.
        /// </summary>
        public static ConnectionListenerBase<T> CreateConnection<T>(CommunicationServiceConnectionSettings settings) where T : SecureConnectionBase, new()
        {
            switch (settings.ConnectionType)
            {
                case EConnectionType.TcpServer:
                    return new ConnectionServer<T>(settings);
                case EConnectionType.TcpClient:
                    return new ReconnectingClient<T>(settings);
                case EConnectionType.Serial:
                    return new SerialConnection<T>(settings);
                default:
                    break;
            }
            return null;
        }
        public virtual void Start(CommunicationServiceSettings channelSettings, DatabaseManager databaseManager)
        {
            Id = channelSettings.ID;
            settings = channelSettings;
            context = databaseManager;
        }

        public bool IsConnected()
        {
            // Built only from the ID and service type, to key the startup-failure warning for this
            // channel.
            var communicationService = new CommunicationService
            {
                ID = settings.ID,
                HandlerType = settings.ServiceType
            };
            communicationService.AcceptChanges();
            // On a license failure the service reports Error and records a warning listing the
            // required features, and TryStart is never reached.
            if (!CheckLicense())
            {
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Error, null), true);
                var warningCache = WarningCache.Instance;
                var secWarning = new IntegrationWarning(communicationService, WarningType.CommunicationStartupFailed);
                secWarning.Text = string.Format(ResourceStrings.FromMilliseconds(127687), settings.Name);
                secWarning.Details = string.Format(ResourceStrings.FromMilliseconds(127740), string.Join(ResourceStrings.FromMilliseconds(2954), Features));
                warningCache.AddOrUpdateWarning(secWarning);
                return false;
            }
            // Clears any earlier startup-failure warning for this channel, using the same ID and
            // warning type as its key.
            WarningCache.Instance.ClearWarnings(new IntegrationWarning(communicationService, WarningType.CommunicationStartupFailed));
            // Derived classes can veto a start through IsStartAllowed; a veto returns false
            // without raising any state change.
            if (IsStartAllowed())
                return TryStart();
            return false;
        }

        protected virtual bool IsStartAllowed() => true;
        

        /// <summary>
        /// Licensed and Off starts the service. Unlicensed and On calls Reset, then reports Error.
        /// Unlicensed and Maximum reports Error without a Reset. Every other combination does
        /// nothing.
        /// </summary>
        public void Refresh()
        {
            var isSupported = CheckLicense() ;
            if (isSupported)
            {
                if(Status == Level2.Off)
                {
                    IsConnected();
                    return;
                }
            }
            else
            {
                if(Status == Level2.On || Status == Level2.Maximum)
                {
                    if (Status == Level2.On)
                        Reset();

                    RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Error, null), true);
                }
            }
        }

        protected void RecordTransition(string message, Transitions transition, Levels level = Levels.INF)
        {
            // If ServerInstance is null, the review is recorded with a null actor instead of
            // throwing.
            context.CurrentProvider.TrackReview(new Review(DateTime.Now, context.ServerInstance?.Actor, transition, level, string.Format(ResourceStrings.FromMilliseconds(127929), settings.Name, message), null));
        }
        public virtual void Dispose()
        {
            ReleaseResources(true);
        }

        private bool isDisposed;
        /// <summary>
        /// When disposing is true, it calls Reset and drops all event subscribers. isDisposed is
        /// set in both cases, so any later call returns straight away.
        /// </summary>
        protected virtual void ReleaseResources(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                Reset();
                StatusChanged = null;
                ErrorOccurred = null;
            }

            // avoid multiple Dispose() calls
            isDisposed = true;
        }
                 
        #endregion
    }
}
