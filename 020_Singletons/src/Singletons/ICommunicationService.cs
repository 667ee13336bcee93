/*
 * Contracts for a communication service that is started with settings and a database manager,
 * answers connection, status, license and security-warning queries, and raises events on status
 * changes and errors.
 */
namespace Singletons
{
    using System;
    using IXLAVO.Integriti.Common.Communication;
    using IXLAVO.Integriti.Common.Licensing;
    using IXLAVO.Integriti.DbObjects;

    public interface IMessageSubscriber
    {
        void RegisterHandler(Action<App.Mqtt.ISkyConnectionSettings> handler);
    }

    /// <summary>
    /// Inheriting IDisposable makes whoever holds an instance responsible for disposing it.
    /// </summary>
    public interface ICommunicationService : IDisposable
    {
        Guid Id { get; }
        void Start(CommunicationServiceSettings settings, DatabaseManager databaseManager);
        bool IsConnected();
        void Reset();

        Level2 Status
        {
            get;
        }

        event EventHandler<ServiceStateEventArgs> StatusChanged;
        event EventHandler<ServiceDataEventArgs> ErrorOccurred;
        FeatureType[] Features { get; }
        bool CheckLicense();
        void Refresh();
        SystemSecurityWarning GetSecurityWarning();
        bool IsEnabled { get; }
    }
}
