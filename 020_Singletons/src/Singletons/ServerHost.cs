/*
 * Adapts a database connection and a write-behind cache to the scheduler's service context, so
 * scheduled work can reach sessions, messaging, driver settings, review counts and license
 * features through one object. Most interface members forward either to the connection's current
 * provider, to the license manager singleton, or to holder calls that take the connection. The
 * evidence and site methods open a session, use it for a single service call and dispose it before
 * returning. The parameterless constructor leaves the connection, cache and session proxy null, so
 * any member that reads them sees null.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Session;
using IXLAVO.Util;

using System;
using System.Collections.Generic;

namespace Singletons
{

    public class ServerHost : Scheduling.IServiceContext
    {
        readonly DatabaseManager serverConnection;
        readonly WriteBehindCache _cache;
        StatelessPersistenceContextProxy _sessionProxy;

        /// <summary>
        /// Chains to the empty constructor first, then builds the stateless proxy from the same
        /// connection, so PersistenceContext and the other members share one connection.
        /// </summary>
        public ServerHost(DatabaseManager serverConnection, WriteBehindCache cache) : this()
        {
            this.serverConnection = serverConnection;
            _cache = cache;
            _sessionProxy = new StatelessPersistenceContextProxy(this.serverConnection);
        }
        public ServerHost() { }

        #region IServiceContext

        /// <summary>
        /// Hands back the single proxy made in the constructor, while GetSession calls through to
        /// the connection on every call.
        /// </summary>
        IPersistenceContext Scheduling.IServiceContext.PersistenceContext
        {
            get
            {
                return _sessionProxy;
            }
        }

        /// <summary>
        /// Unlike the methods further down, this does not wrap the session in using; it goes back
        /// to the caller undisposed.
        /// </summary>
        ISession Scheduling.IServiceContext.GetSession()
        {
            return InstanceHolder0618.Invoke(serverConnection);
        }

        IMessagingServices Scheduling.IServiceContext.Messaging
        {
            get
            {
                return InstanceHolder1336.Invoke(serverConnection);
            }
        }

        ServerInstance Scheduling.IServiceContext.Server
        {
            get
            {
                return SingletonHolder1362.Invoke(serverConnection);
            }
        }

        Guid Scheduling.IServiceContext.Id
        {
            get
            {
                return MachineSettings.MachineId;
            }
        }
        /// <summary>
        /// The name is derived from the same driver configuration that DriverSettings returns,
        /// passed through one more conversion.
        /// </summary>
        string Scheduling.IServiceContext.Name
        {
            get
            {
                return ValueHolder70.Invoke(StateHolder116.Invoke(serverConnection));
            }
        }

        DriverConfiguration Scheduling.IServiceContext.DriverSettings
        {
            get { return StateHolder116.Invoke(serverConnection); }
        }

        /// <summary>
        /// All six remaining arguments pass through unchanged; only dbConfig is converted before
        /// the call.
        /// </summary>
        void Scheduling.IServiceContext.ConfigureDriver(DriverConfiguration dbConfig, string connectionString, bool lookupDBCfg, bool secureConnectionString, string username, string password, string domain)
        {
            EmberHandle.Invoke(Holder0812.Invoke(dbConfig), connectionString, lookupDBCfg, secureConnectionString, username, password, domain);
        }

        /// <summary>
        /// Restores review databases from sourcePath using the given configuration.
        /// </summary>
        void Scheduling.IServiceContext.ApplyDriverConfiguration(DriverConfiguration dbConfig, string sourcePath)
        {
            DatabaseUtilities.RestoreReviewDatabases(dbConfig, sourcePath);
        }

        void Scheduling.IServiceContext.SubmitReview(Review review)
        {
            serverConnection.CurrentProvider.TrackReview(review);
        }

        /// <summary>
        /// The two CountMatching overloads differ in selection: one uses a filter expression, the
        /// other an explicit list of item ids.
        /// </summary>
        int Scheduling.IServiceContext.CountMatching(FilterExpression filtersForItemSelection)
        {
            return serverConnection.CurrentProvider.CountMatching(filtersForItemSelection);
        }
        int Scheduling.IServiceContext.CountMatching(List<Guid> itemGUIDs)
        {
            return serverConnection.CurrentProvider.CountByIds(itemGUIDs);
        }
        int Scheduling.IServiceContext.GetCountForDate(DateTime startTime)
        {
            return serverConnection.CurrentProvider.CountSince(startTime);
        }
        /// <summary>
        /// Returns whatever count StoreArchivedReviewsBefore reports for reviews before startTime.
        /// </summary>
        int Scheduling.IServiceContext.GetCountBeforeDate(DateTime startTime)
        {
            return serverConnection.CurrentProvider.StoreArchivedReviewsBefore(startTime);
        }

        /// <summary>
        /// Asks the license manager to require the feature; what happens when it is not licensed is
        /// decided there.
        /// </summary>
        void Scheduling.IServiceContext.EnableFeature(FeatureType featureType)
        {
            LicenseManager2.Instance.RequireFeature(featureType);
        }

        bool Scheduling.IServiceContext.IsFeatureEnabled(FeatureType featureType)
        {
            return LicenseManager2.Instance.HasFeature(featureType);
        }

        string Scheduling.IServiceContext.GetDescription()
        {
            return LicenseFormatter.Format(LicenseManager2.Instance.GetSystemInfoBlob());
        }

        #endregion

        /// <summary>
        /// Each call builds a fresh Api sharing this host's connection and cache.
        /// </summary>
        public IApi GetApi()
        {
            return new Api(serverConnection, _cache);
        }

        public IApi GetApi(Operator operatorIdentifier)
        {
            var api = new Api(serverConnection, _cache);

            // A null operator skips the extra step, giving the same Api as the parameterless
            // overload.
            if (operatorIdentifier != null)
                SingletonHolder33.Invoke(api, operatorIdentifier);

            return api;
        }

        Scheduling.FileScanResult Scheduling.IServiceContext.ScheduleReportTask(ExecuteReportTaskAction executeReportTaskAction)
        {
            // The request manager is built on the messaging services and disposed when the method
            // leaves, whether or not a response arrived.
            using (SynchronousRequestManager requestManager = new SynchronousRequestManager(InstanceHolder1336.Invoke(serverConnection)))
            {
                var request = new SchedulerReportRequestMessage(SerializeHelper.SerializeItem(executeReportTaskAction));
                var result = new Scheduling.FileScanResult();
                // Waits for at most 300000 ms, five minutes; a null response leaves the result
                // with its default values.
                var response = requestManager.Transact<SchedulerReportResponseMessage>(request, 300000);
                if (response != null)
                {
                    // Three values are copied from the response into the result, each read through
                    // its own holder call.
                    InstanceHolder815.Invoke(result, DefaultHolder034.Invoke(response));
                    SingletonHolder336.Invoke(result, DefaultHolder138.Invoke(response));
                    SingletonHolder215.Invoke(result, SingletonHolder0653.Invoke(response));
                }
                return result;
            }
        }
        /// <summary>
        /// Retrieves the evidence item
        /// </summary>
        public EvidenceItem GetEvidenceItem(Guid evidenceItemID)
        {
            // The session lives only for this lookup and is disposed once the service call
            // returns.
            using (ISession session = InstanceHolder0618.Invoke(serverConnection))
            {
                return EvidenceService.GetEvidenceItem(session, evidenceItemID);
            }
        }

        /// <summary>
        /// Saves an evidence item with its data
        /// </summary>
        public Guid SaveEvidenceFile(EvidenceItem compactedEvidenceItem, byte[] data)
        {
            using (ISession session = InstanceHolder0618.Invoke(serverConnection))
            {
                return EvidenceService.SaveEvidenceItem(session, compactedEvidenceItem, data);
            }
        }

        /// <summary>
        /// Gets site default configuration
        /// </summary>
        public SiteDefaults GetSiteDefaults(int siteDBID)
        {
            // Loads the defaults for the site with the given database id inside its own
            // short-lived session.
            using (ISession session = InstanceHolder0618.Invoke(serverConnection))
            {
                return ControllerIdAllocator.LoadSiteDefaults(session, siteDBID);
            }
        }

        /// <summary>
        /// includeInactiveDevices defaults to true, so inactive devices are returned unless the
        /// caller passes false.
        /// </summary>
        public List<IntegratedDeviceWithAssociation> GetIntegratedDevices(IEnumerable<TypedIdentifier> typedIdentifiers, bool includeInactiveDevices = true)
        {
            using (ISession session = InstanceHolder0618.Invoke(serverConnection))
            {
                return EvidenceService.GetIntegratedDevices(session, typedIdentifiers, includeInactiveDevices);
            }
        }
    }
}
