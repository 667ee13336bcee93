/*
 * Runs a REST API through an OWIN host as a communication service and reports its state and
 * security warnings. Start must run first: it reads the base settings as RestApiServiceSettings
 * and builds the host that TryStart and Reset later start and stop. TryStart resets, starts the
 * host and raises Running with its base address, or Error with the exception message.
 * GetSecurityWarning returns the base warning if there is one, otherwise a combined warning built
 * from the REST settings checks, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;

namespace Singletons
{
    class RestApiServiceHost : CommunicationServiceBase
    {
        private OwinHostService owinHost;
        private RestApiServiceSettings restApiSettings;
        private List<string> entries = new List<string>();

        public RestApiServiceHost()
        {
        }

        public override void Start(CommunicationServiceSettings serviceSettings, DatabaseManager database)
        {
            base.Start(serviceSettings, database);

            // The cast follows base.Start; settings of any other type throw InvalidCastException
            // here.
            this.restApiSettings = (RestApiServiceSettings)settings;

            this.owinHost = new OwinHostService(this.restApiSettings, this.context);
        }

        public override SystemSecurityWarning GetSecurityWarning()
        {
            SystemSecurityWarning warning = base.GetSecurityWarning();

            if (warning != null)
            {
                return warning;
            }

            List<string> warnings = InstanceHolder0205.Create();

            // Only the first check raises priority to High; the anonymous-security check adds a
            // message but keeps Medium.
            var priority = WarningPriority.Medium;

            if (!SingletonHolder02511.Invoke(this.restApiSettings))
            {
                SingletonHolder0964.Invoke(warnings, InstanceHolder0967.Create(ResourceStrings.FromMilliseconds(157151)));
                priority = WarningPriority.High;
            }

            if (SharedInstanceHolderAZ.Invoke(this.restApiSettings) == RestApiSecurityTypeOpt.Anonymous)
            {
                SingletonHolder0964.Invoke(warnings, InstanceHolder0967.Create(ResourceStrings.FromMilliseconds(157341)));
            }

            // With no collected messages no warning is produced at all.
            if (!warnings.Any()) return null;

            var result = InstanceHolder1402.Create(WarningType.CommComponentCreatedInUnsecureMode);

            StaticHolder080.Invoke(result, priority);

            InstanceHolder1352.Invoke(result, SingletonHolder14010.Create(ResourceStrings.FromMilliseconds(153126), new object[] { SingletonHolder0947.Create(ResourceStrings.FromMilliseconds(153217), warnings) }));

            return result;
        }

        protected override bool TryStart()
        {
            try
            {
                // Reset stops a host that is still running before starting again; it does nothing
                // when the state is already Off.
                Reset();
                currentState2 = Level2.On;
                this.owinHost.Start();
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, IXLAVO.Integriti.DbObjects.Communication.RunningStates.Running, this.owinHost.BaseAddress), true);
                return true;
            }
            catch (Exception ex)
            {
                // A failed start leaves the state at Maximum, not Off, so a later Reset still
                // calls Stop and reports the server stopped.
                currentState2 = Level2.Maximum;
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, IXLAVO.Integriti.DbObjects.Communication.RunningStates.Error, ex.Message), true);
                return false;
            }
        }

        public override void Reset()
        {
            // This guard makes repeated Reset calls return without stopping the host or raising
            // another event.
            if (currentState2 == Level2.Off)
            {
                return;
            }

            // State is set to Off before Stop, so a throwing Stop is only logged and
            // Server_Stopped is still raised.
            currentState2 = Level2.Off;
            try
            {
                this.owinHost.Stop();
            }
            catch (Exception ex)
            {
                SingletonHolder01312.Create(LogLevel.ERROR, ex, ResourceStrings.FromMilliseconds(185013), new object[] { NameResolver.Invoke(settings) });
            }

            RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Invoke(settings), IXLAVO.Integriti.DbObjects.Communication.RunningStates.Server_Stopped, null), true);
        }

        public override FeatureType[] Features
        {
            get
            {
                // Returns an empty array, so this service declares no features.
                return new FeatureType[] { };
            }
        }
    }
}
