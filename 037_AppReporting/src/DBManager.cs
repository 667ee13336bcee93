/*
 * Plugs a server-side database manager into the schema driver. The driver builds the manager from
 * its own configuration. The manager marks itself server side, picks the Actor to attribute
 * session work to, and builds a status report. The Actor comes from the base server actor, then
 * the logged-in operator, then the server instance. The report lists why the server is not ready
 * when the database isn't connected or the license isn't activated.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.Util;
using Singletons;

namespace App.Reporting
{
    internal sealed class IntegritiDbDriver : IntegritiSchemaManager
    {
        public IntegritiDbDriver(DriverConfiguration driverConfig) : base(driverConfig)
        {
        }

        protected override DatabaseManager CreateDBManager()
        {
            // The ORM configuration is derived from the driver's configuration each time a manager
            // is created.
            return new IntegritiDbManager(ORMConfigFactory.Create(DriverConfig));
        }
    }

    public sealed class IntegritiDbManager : DatabaseManager
    {
        public IntegritiDbManager(ORMConfiguration config) : base(config)
        {
            IsServerSide = true;
        }

        protected override Actor GetServerActor(ISession session)
        {
            var system = base.GetServerActor(session);
            if (system != null)
                return system;

            // The operator is used only when a base server actor is absent.
            if (OperatorContext2.IsLoggedIn)
            {
                var operatorActor = OperatorContext2.OperatorContext.Actor;
                if (operatorActor != null)
                    return operatorActor;
            }

            // Return the server instance's Actor as a last resort.
            return ServerApplication.Current.DbManager.ServerInstance?.Actor;
        }

        public override string GetStatusText()
        {
            var notReadyReasons = new List<string>();
            if (ServerApplication.Current.DatabaseState != ServerApplication.DatabaseStatus.CONNECTED)
            {
                // The state is formatted as its integer value, not its name.
                notReadyReasons.Add(TS.TranslateFS("Database is in invalid state {0}", (int)ServerApplication.Current.DatabaseState));
            }

            if (ServerApplication.Current.LicenseManager.CachedActivationState != LicenseManager2.ActivationState.Activated)
            {
                notReadyReasons.Add(TS.Translate("License is not in the activated state"));
            }

            // The ready sentence appears in both branches. Failing checks only append a bracketed
            // clause whose reasons are joined by CRLF; with both checks failing, that clause holds
            // two lines.
            if (notReadyReasons.Count == 0)
            {
                return TS.TranslateFS(
                    "The Integriti Server is ready to accept connections from clients\r\n{0}\r\n{1}",
                    ServerApplication.Current.CurrentVersion,
                    base.GetStatusText());
            }

            return TS.TranslateFS(
                "The Integriti Server is ready to accept connections from clients\r\n{0}\r\n{1}\r\nThe server is in an overall not ready state because [{2}]",
                ServerApplication.Current.CurrentVersion,
                base.GetStatusText(),
                string.Join("\r\n", notReadyReasons));
        }
    }
}
