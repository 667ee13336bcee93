/*
 * Declares what a scheduling component needs from its host service: sessions, API handles,
 * messaging, persistence and database driver setup, plus queries for counts, features, evidence,
 * site defaults and integrated devices. The interface holds no state and sets no call order;
 * implementations supply all behaviour.
 */
namespace Scheduling
{
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.Common.Licensing;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Integration.Common.DTO;
    using IXLAVO.Integriti.Scheduler.Actions;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM.Driver;
    using IXLAVO.ORM.Entity;
    using System;
    using System.Collections.Generic;

    public interface IServiceContext
    {
        ISession GetSession();

        IApi GetApi();

        IApi GetApi(Operator op);

        IMessagingServices Messaging { get; }

        IPersistenceContext PersistenceContext { get; }

        ServerInstance Server { get; }

        Guid Id { get; }

        string Name { get; }

        DriverConfiguration DriverSettings { get; }

        /// <summary>
        /// The server, database and options parameters default to empty strings, so callers may
        /// pass only the connection string and the two create or upgrade flags.
        /// </summary>
        void ConfigureDriver(
            DriverConfiguration configuration,
            string connectionString,
            bool createDatabase,
            bool upgradeDatabase,
            string server = "",
            string database = "",
            string options = "");

        /// <summary>
        /// Unlike ConfigureDriver, this takes no create or upgrade flags and no separate server,
        /// database or options values.
        /// </summary>
        void ApplyDriverConfiguration(
            DriverConfiguration configuration,
            string connectionString);

        void SubmitReview(Review review);

        /// <summary>
        /// Counts by filter expression here, or by an explicit list of ids in the overload below.
        /// </summary>
        int CountMatching(
            FilterExpression filter);

        int CountMatching(
            List<Guid> ids);

        int GetCountForDate(
            DateTime date);

        int GetCountBeforeDate(
            DateTime date);

        void EnableFeature(FeatureType feature);

        bool IsFeatureEnabled(FeatureType feature);

        string GetDescription();

        FileScanResult ScheduleReportTask(ExecuteReportTaskAction action);

        EvidenceItem GetEvidenceItem(Guid id);

        Guid SaveEvidenceFile(EvidenceItem item, byte[] data);

        SiteDefaults GetSiteDefaults(
            int siteId);

        /// <summary>
        /// includeAssociations defaults to true, so callers must pass false to leave associations
        /// out.
        /// </summary>
        List<IntegratedDeviceWithAssociation> GetIntegratedDevices(
            IEnumerable<TypedIdentifier> identifiers,
            bool includeAssociations = true);
    }
}
