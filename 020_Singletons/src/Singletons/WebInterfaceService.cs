/*
 * Runs a WebInterfaceHost as a communication service. Start builds the host from the typed
 * settings and the manager's host configuration, so it must run before TryStart or Reset use the
 * host. TryStart resets the service, then starts the host and reports Running with the URL, or
 * reports Error with the exception message. GetSecurityWarning passes on any base warning;
 * otherwise it gathers messages from two settings checks into one medium-priority warning. Reset
 * stops the host and reports Stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;

namespace Singletons
{
    /// <summary>
    /// The Web Interface communication service
    /// </summary>
    public class WebInterfaceService : CommunicationServiceBase
    {
        private global::ActionCommands.WebInterfaceHost webInterfaceHost;

        private WebInterfaceServiceSettings webInterfaceServiceSettings;

        /// <inheritdoc />
        public override void Start(CommunicationServiceSettings settings, DatabaseManager databaseManager)
        {
            base.Start(settings, databaseManager);
            // The cast throws InvalidCastException if the service was given another settings type.
            webInterfaceServiceSettings = (WebInterfaceServiceSettings)this.settings;

            webInterfaceHost = new global::ActionCommands.WebInterfaceHost(webInterfaceServiceSettings, CommunicationServiceManager.Current.Settings.GetHostConfiguration());
        }

        /// <inheritdoc />
        public override SystemSecurityWarning GetSecurityWarning()
        {
            SystemSecurityWarning systemSecurityWarning = base.GetSecurityWarning();
            if (systemSecurityWarning != null)
            {
                return systemSecurityWarning;
            }

            List<string> list = new List<string>();
            // Each check that fires adds one message, and all the messages are joined into the
            // warning text.
            if (SharedHolder023.Get(webInterfaceServiceSettings))
                list.Add(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(156495)));
            if (!MarkerFa.Get(webInterfaceServiceSettings))
                list.Add(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(156673)));

            // When neither check fires there is no warning.
            if (!list.Any())
                return null;

            SystemSecurityWarning systemSecurityWarning2 = new SystemSecurityWarning(WarningType.CustomizedCommunicationService);
            StaticHolder080.Get(systemSecurityWarning2, WarningPriority.Medium);
            InstanceHolder1352.Get(systemSecurityWarning2, string.Format(ResourceStrings.FromMilliseconds(153126), string.Join(ResourceStrings.FromMilliseconds(153217), list)));
            return systemSecurityWarning2;
        }

        /// <inheritdoc />
        protected override bool TryStart()
        {
            try
            {
                // Resetting first stops a host that is already running before it is started again.
                Reset();
                currentState2 = Level2.On;
                webInterfaceHost.Start();
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Running, webInterfaceServiceSettings.URL), true);
                return true;
            }
            catch (Exception ex)
            {
                // The exception is caught and reported as an Error state, so callers only see the
                // false result.
                currentState2 = Level2.Maximum;
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Error, ex.Message), true);
                return false;
            }
        }

        /// <inheritdoc />
        public override void Reset()
        {
            // When the state is zero, nothing is stopped or reported.
            if (currentState2 == 0)
                return;
            currentState2 = Level2.Off;

            try
            {
                webInterfaceHost.Stop();
            }
            catch (Exception ex)
            {
                // A failed stop is logged and not rethrown, so Stopped is still reported
                // afterwards.
                SingletonHolder01312.Invoke(IXLAVO.Logging.LogLevel.ERROR, ex, ResourceStrings.FromMilliseconds(157008), new object[] { NameResolver.Get(settings) });
            }

            RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Get(settings), RunningStates.Stopped, null), true);
        }
    }
}
