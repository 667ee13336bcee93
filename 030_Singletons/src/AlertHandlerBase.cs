using System;

namespace Singletons
{
    /// <summary>
    /// Base of the server's alert handlers (020's AlertDefinitionIndex, ReviewAlertRefresher,
    /// CustomItemAlertMonitor; 030's IntegrationAlertTrigger and AlertingHost, which named it
    /// ServiceBase and ModuleBase): each works against the server's database manager it is made with
    /// and releases its subscriptions in DisposeManaged.
    /// </summary>
    public abstract partial class AlertHandlerBase : IDisposable
    {
        protected AlertHandlerBase(DatabaseManager source)
        {
            Source = source;
        }

        public DatabaseManager Source { get; }

        public void Dispose()
        {
            DisposeManaged();
        }

        protected virtual void DisposeManaged()
        {
        }
    }
}
