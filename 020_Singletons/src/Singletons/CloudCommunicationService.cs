/*
 * Runs a cloud credential client as a communication service, allowed only under the visitor
 * management license feature. Start casts the settings and creates the client, IsStartAllowed
 * checks it with a sync, and TryStart resets and then starts it. The service state in
 * currentState2 records the lifecycle: it stays at its default until the first start, is On while
 * running, Off after a reset and Maximum after a failed start. Every transition is reported
 * through RaiseStateChanged.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using System;
using System.Xml.Serialization;

namespace Singletons
{
    public class CloudCommunicationService : CommunicationServiceBase
    {
        /// <summary>
        /// Holds the same object as the base settings, cast once in Start so the client gets the
        /// cloud-specific type.
        /// </summary>
        private IXLAVO.Integriti.Common.Communication.CloudCredentialServiceSettings cloudSettings;

        public override bool IsEnabled
        {
            get
            {
                return false;
            }
        }

        public CloudCredentialClient ConnectionManager { get { return connectionManager; } set { connectionManager = value; } }
        CloudCredentialClient connectionManager;

        public override FeatureType[] Features { get { return new FeatureType[] { }; } }

        /// <summary>
        /// Returns true only when the license holds the VisitorManagement feature; Features lists
        /// none of its own.
        /// </summary>
        public override bool CheckLicense()
        {
            if (LicenseManager2.Instance.HasFeature(FeatureType.VisitorManagement))
                return true;
            return false;
        }

        public override void Start(CommunicationServiceSettings serviceSettings, DatabaseManager databaseManager)
        {
            base.Start(serviceSettings, databaseManager);
            // Throws InvalidCastException if the settings passed in are not
            // CloudCredentialServiceSettings, so the client is never created.
            cloudSettings = (CloudCredentialServiceSettings)settings;
            ConnectionManager = CloudCredentialClient.Create(cloudSettings);
        }
        public override void Reset()
        {
            // Returns without stopping anything or raising Stopped when the service was never
            // started.
            if (currentState2 == default(Level2))
                return;
            currentState2 = Level2.Off;
            try
            {
                // A failed stop is only logged, so Stopped is still raised below.
                ConnectionManager.Stop();
            }
            catch (Exception ex) { SingletonHolder01312.Log(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(127400), NameResolver.Resolve(settings)); }
            RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Stopped, null), true);
        }
        protected override bool IsStartAllowed()
        {
            try
            {
                // A failing sync reports Error and returns false, so the client is never started.
                ConnectionManager.Sync();
            }
            catch (Exception ex)
            {
                RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Error, ex.ToString()), true);
                SingletonHolder01312.Log(LogLevel.Information, ex, string.Format(ResourceStrings.FromMilliseconds(127228), NameResolver.Resolve(settings)));
                return false;
            }
            return true;
        }
        protected override bool TryStart()
        {
            try
            {
                // Stops any client running from an earlier start before starting again.
                Reset();
                currentState2 = Level2.On;
                ConnectionManager.Start(context);
                RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Running, null), true);
                return true;
            }
            catch (Exception ex)
            {
                currentState2 = Level2.Maximum;
                SingletonHolder01312.Log(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(127291), NameResolver.Resolve(settings));
                RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Error, ex.ToString()), true);
            }
            return false;
        }

        public override void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
