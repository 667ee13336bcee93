using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.SupportData;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.RPC;
using IXLAVO.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Net;
using IXLAVO.Integriti.Integration;
using IXLAVO.ORM;
using static IXLAVO.Integriti.DbObjects.CredentialBase;

using DiscoveredSiferReader = IXLAVO.Integriti.SharedTypes.DTO.DiscoveredSiferReader;
using OperatorType = IXLAVO.Integriti.DbObjects.Permissions.OperatorType;
using Veldadex1KObjectControllerAssociations = IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IMusterViewServices : IRPCInterface
    {
        /// <summary>
        /// Create an object to execute a query and publish the results
        /// </summary>
        /// <param name="musterViewID">ID of the object containing the details of the query to perform</param>
        IMusterViewStateQuery CreateMusterViewQuery(Guid musterViewID);
    }

    /// <summary>
    /// This query will listen to the state machine system and build up a database of users/sites/partitions/flags that are inside/outside a set
    /// It will then matche this list against a set of criteria
    /// </summary>
    public interface IMusterViewStateQuery : IRPCInterface
    {
        /// <summary>
        /// Fires when the result of muster query has changed.
        /// </summary>
        event EventHandler StateChanged;
 
        /// <summary>
        /// Gets the new user movement data. This call marshals the user movements by reference, so the clients can become memory heavy if too many updates are pulled at once.
        /// Best to pull in 1000 entry segments (should be about 100kb of data weighting)
        /// </summary>
        /// <returns>A list of user movements which were updated since the last time this was called.</returns>
        List<MusterUserStateUpdate> GetStateChanges();

        /// <summary>
        /// Begins listening for state changes; StateChanged fires only after this call.
        /// </summary>
        void Start();

        List<Entity> GetOutOfViewMusterPoints();

        List<Entity> GetViewMusterPoints();

        List<Entity> GetViewNonMusterPoints();
    }

    public interface INavigationServices : IRPCInterface
    {
        event EventHandler<DataChangedEventArgs<NavigationGroup>> NavigationHierarchyChanged;

        event EventHandler<DataChangedEventArgs<OperatorType>> OperatorTypeChanged;

        List<NavigationGroup> GetNavigationHierarchy(int partitionID);

        void DeleteNavigationItem(int keywordId);

        void AssociateToKeyword(int navItemID, Type type, IEnumerable ids);

        void DisassociateFromKeyword(int navItemID, Type type, IEnumerable ids);
        
        SiteKeyword RetrieveHighestVisibleSite();
    }

    // Meant to be used for a server to client callbacks.
    //Messages to the client of notifications to respond to.
    public interface INotificationServices : IRPCInterface
    {
        event EventHandler<NotificationEventArgs> NotificationReceived;
        event EventHandler<TaskProgressEventArgs> TaskProgress;
        event EventHandler<PuppetMasterEventArgs> ClientControlMessageReceived;
        event EventHandler<ClientControlCommandEventArgs> ClientControlCommandReceived;

        event EventHandler<EventArgs<bool>> SystemWarningChanged;
        event EventHandler Heartbeat;

        void SendClientControlCommand(ClientControlCommand controlAction);
    }

    public interface IOperatorServices : IRPCInterface
    {
        Operator GetCurrentOperator();
        /// <summary>
        /// ezCryptodPassword is compared against the stored password of the given operator, so
        /// callers pass it in the same encoded form the server expects, not plain text.
        /// </summary>
        bool IsCurrentOperatorPassword(long operatorID, String ezCryptodPassword);
        /// <summary>
        /// The old password is taken along with the new one so the change only applies to the
        /// operator on this connection, unlike ChangeSomeoneElsesPassword which needs no old value.
        /// </summary>
        void ChangePassword(string newPassword, string oldPassword);
        void Logout();
        void ChangeSomeoneElsesPassword(long operatorId, string newPassword);
        void ChangeAutoSavePreferences(bool autoSaveOn);
        /// <summary>
        /// The key bytes and enrol code are passed together so the enrolment can be checked against
        /// the generated code before it is stored for that operator.
        /// </summary>
        void EnrolSomeoneElses2FATotpData(long operatorId, byte[] key, string enrolCode);
        void EnrolSomeoneElses2FADuoData(long operatorId, string userId);
        string Generate2FABackupCode(long operatorId);
        string Generate2FABackupCodeDuo(long operatorId);
        void UpdateCurrentOperatorTheme(string theme, string themePaletteName);
    }

    public interface IRemotePersistenceContextProxy : IRPCInterface
    {
        object LoadReference(Type entityType, string propertyName, object parentId);

        object LoadStub(Type entityType, object stubId);
    }

    public interface IReport : IRPCInterface
    {
        event EventHandler<ReportProgressEventArgs> ReportProgress;

        void RunReport();

        void CancelReport();
    }

    public interface IReportingServices : IRPCInterface
    {
        IReport CreateReport(ReportDefinition report);

        IReport CreateHumanReadablePanelExportReport(HumanReadableReportSettings settings);

        IReport CreateAlarmTransmissionReport(AlarmCommsCommissioningReport settings);

        IReport CreateListContentsReport(ListContentsReport settings);
    }

    // a query that will marshal data from review database
    public interface IReviewQuery : IRPCInterface
    {
        event EventHandler DataChanged;

        event EventHandler<ProgressEventArgs> QueryProgress;

        bool RefreshEnabled { get; set; }

        bool RefreshPaused { get; set; }

        // return: number of results
        int SetQueryParameters(ReviewTimeFilter timeFilter, FilterExpression filter);

        /// <summary>
        /// Re-runs the current parameters and returns the new result count, so any index taken
        /// before this call may point at a different row afterwards.
        /// </summary>
        int Refresh();

        /// <summary>
        /// Looks up a row by its identifier within the current result set, so a selection can be
        /// restored after a Refresh changes positions.
        /// </summary>
        int IndexOf(object id);

        /// <summary>
        /// Pulls a window of rows from the result set; index plus count is meant to stay within the
        /// count last returned by SetQueryParameters or Refresh.
        /// </summary>
        IList GetRange(int index, int count);

        void Cancel();
    }

    public interface IReviewServices : IRPCInterface
    {
        IReviewQuery CreateQuery();
    }

    public interface ISchematicMapStateQuery : IRPCInterface
    {
        /// <summary>
        /// Must be called before GetMapData, GetAssociatedObjects or GetStateChanges, since those
        /// work on the map chosen here.
        /// </summary>
        void InitializeMap(Guid id);

        SchematicMap GetMapData();

        Dictionary<TypedIdentifier, DBObject> GetAssociatedObjects();

        event EventHandler StateChanged;
        /// <summary>
        /// Called after StateChanged fires to fetch the changes since the last pull, so the client
        /// keeps its map in step without reloading GetMapData.
        /// </summary>
        MapStateChanges GetStateChanges();
    }

    public interface ISchematicServices : IRPCInterface
    {
        ISchematicMapStateQuery CreateMapQuery();

        void UpdateSchematicFormat(ChangeToken mapChanges);

        Guid GetNewMapIDFromOldMapID(long id);

        void UpdatePresenterFormat(ChangeToken presenterChanges);

        FindContainingSchematicResult FindMapThatContainItems(List<TypedIdentifier> t_ids);
    }

    public interface ISpecializedEditorServices : IRPCInterface
    {
        DoorReaderAssociation GetDoorReaderAssociations(object doorID);
        void SaveDoorReaderAssociations(ChangeToken doorChange, DoorReaderAssociation value);
    }

    // local implimentation of a utility service
    public interface IUtilityServices : IRPCInterface
    {
        void RunScheduledTaskNow(ScheduledTask task);

        void RunTaskActionNow(string taskAction, ContextBase context);

        string GetDefaultDBBackupDirectory();

        Guid GetClientConnectionId();

        void BackupDatabase(
            string fileName,
            string mediaName,
            string mediaDescription,
            string setDescription);

        long GetMaxRowVersion();

        /// <summary>
        /// knownRowVersion is a value from an earlier GetMaxRowVersion call; a true result means
        /// rows were written after it, so clients can poll cheaply instead of reloading data.
        /// </summary>
        bool DatabaseHasChanges(long knownRowVersion);

        long GetEntityTypeMaxRowVersion(EntityType type);

        long GetEntityTypeMaxRowVersion(List<EntityType> type);

        /// <summary>
        /// Same check as DatabaseHasChanges, narrowed to one entity type so unrelated writes do not
        /// force a reload.
        /// </summary>
        bool DatabaseEntityTypeHasChanges(long knownRowVersion, EntityType type);

        bool DatabaseEntityTypeHasChanges(long knownRowVersion, List<EntityType> types);

        int GetLayoutSetForOperator(Operator op);

        SiteKeyword GetHighestSiteWithCreatePermissions(Type type, long startAtId, object proposedID);

        SiteKeyword GetHighestSiteWithCreatePermissions(Type type, object proposedID);

        SiteKeyword GetHighestSiteWithViewPermissions(Type type, object proposedID);

        /// <summary>
        /// count cards are created starting from startNumber, which is passed as a string so
        /// leading digits and formats are kept. If bAddUsers is set, each card also gets a user
        /// with primaryPermissionsForUser.
        /// </summary>
        void BulkCardCreation(
            SiteKeyword Site,
            string startNumber,
            int count,
            CardTemplate template,
            bool bAddUsers,
            PermissionGroup primaryPermissionsForUser);

        List<long> GetModulesWithIncorrectReaderProgramming(SiteKeyword site);

        /// <summary>
        /// Takes the module IDs returned by GetModulesWithIncorrectReaderProgramming, so the list
        /// reflects the state at the time of that check.
        /// </summary>
        void FixModulesWithIncorrectReaderProgramming(List<long> moduleIDs);

        // supposed to replace Review Manager's queue, for individual reveiw messages..
        // let's hope that the sql is much faster..
        void SaveReview(Review reviewMessage);

        //Logm message to the main review
        void LogReview(string sMessage, ReviewBase.Transitions transition, ReviewBase.Levels level = ReviewBase.Levels.Information);

        bool SendMessageToUser(User user, string message, string subject);

        // pair is: (hex_string, IsHexString_B_Value)
        (string, bool) GeneratePinForUser(SiteKeyword site, bool bQualifyPin);

        void RegenerateCredentials(long cardTemplateId);

        void RegenerateCardNumbers(long cardTemplateId);

        /// <summary>
        /// FindResult in the returned pair tells whether the card was found or newly added;
        /// suggestedCreationContext is the site used when a new card is created.
        /// </summary>
        Tuple<Card, FindResult> FindOrAddCardByRawData(CardFormat format, byte[] rawData, SiteKeyword suggestedCreationContext);

        Card CardfromReview(Review rev, SiteKeyword suggestedCreationContext);

        Card RetriveMatchingCard(Card chosenCard, int userPartition);

        string CheckServerConnectivity();

        SystemSettings GetSystemSettings();

        IModuleDashboardQuery CreateModuleQuery();

        /// <summary>
        /// The password is passed already encrypted, never in plain form, over the call to the
        /// server.
        /// </summary>
        ActiveDirectorySchemaDetails GetADSchemaDetails(string adPath, string containerOU, string username, string passwordEncrypted);

        DataTable TestImportFromActiveDirectorySettings(
            string adPath,
            string containerOU,
            string[] propertiesToImport,
            string groupNames,
            string username,
            string passwordEncrypted);

        /// <summary>
        /// Counts matches on the server, so the client does not need to pull every entity to learn
        /// how many there are.
        /// </summary>
        int GetNumEntitiesMatchingQuery(Type entityType, FilterExpression toMatch);

        IEnumerable<string> GetAuditableTypeNames();
        IEnumerable<DiscoveredSiferReader> GetDiscoveredSiferReadersInModule();
        void AutoNameFenceCTInputs(IntrepidCTProgramming ct);
        void AutoNameIoPoints(NemTekCTProgramming ct);
        void ProcessHealthMonitorEvent(HealthMonitorLogEventTypes logEvent);
        void RecalculateScheduledTimeTriggers(Guid scheduledTaskID);
        void GenerateHealthMonitorMIBFile(string savePath);
        void UpdateHealthMonitorSettings();
        SiteDefaults DefaultsForSite(int siteID);
        IPEndPoint GetReconnectionAddress(int controllerID);
        void TestReview();
        void RegenerateReviewView();
        void EnableReviewDBs(List<long> reviewDBs);
        void DisableReviewDBs(List<long> reviewDBs);
        void ConsolidateReviewDatabases(List<long> ReviewDBIds);
        void DefragReviewDumpster(string dumpsterID);
        void ReProcessReview(List<long> dbIDs);

        EvidenceItem RetrieveEvidence(Guid evidenceItemId);

        /// <summary>
        /// The evidence bytes travel beside the item, and the returned Guid is the ID later passed
        /// to RetrieveEvidence.
        /// </summary>
        Guid SaveEvidence(EvidenceItem item, byte[] evidenceData);

        CustomEnhancementResult ExecuteCustomEnhancementClickCommand(Guid ceId, IEnumerable<TypedIdentifier> dbIds, string extraOptionsSerialized);
        List<CloudCredentialPoolDetails> GetAvailableCloudCredentialPools();
        CloudCredentialPoolDetails GetCloudCredentialPoolDetails(Guid communicationServiceId, string poolId);
        ExistingCredentialsContainer GetExistingCloudCredentials(Guid communicationServiceId, string userAddress, int userPartition, string poolId);
        CloudCredentialAssignCardResponse AssignCloudCredential(CloudCredentialRequestDetails credentialRequest);
        bool SendCloudCredentialInvitations(CloudCredentialSendInvitationParameters parameters);
        /// <summary>
        /// The credential ID and invitation ID are both passed so the revoke can target a
        /// credential or a pending invitation, and cardState is the state the linked card is set
        /// to.
        /// </summary>
        void RevokeCloudCredential(Guid communicationServiceId, string credentialId, string invitationId, CredentialState cardState);

        bool HasBackupTasks();
        void RestartCommunicationHandler(Guid communicationHandlerId);
        GetSupportDataSummaryResult GenerateSupportData(DateTimeOffset issueTime);
        List<ServerInstance> GetControllerServersForControllerEnrolment();
        Veldadex1KCertificateDetails CreateAndValidateVELDADEX1KCertificate(string serialisedSettings, Veldadex1KGenerateCertificateRequest request);

        Veldadex1KCertificateDetails RenewExistingVELDADEX1KCertificate(string serialisedSettings, string serialisedServiceData);

        Veldadex1KObjectControllerAssociations.Veldadex1KObjects FetchVELDADEX1KAssociatedObjects(string serialisedSettings, string serialisedServiceData);

        void ClearVELDADEX1KUsers(string serialisedSettings, string serialisedServiceData);

        void ClearVELDADEX1KProfiles(string serialisedSettings, string serialisedServiceData);
        bool CanSupportControllerAction(IXLAVO.Integriti.DbObjects.Action action, CommunicationService communicationService);

        /// <summary>
        /// command and parameters are plain strings routed to target, so their format is agreed
        /// between the caller and the receiving component rather than checked by this contract.
        /// </summary>
        string ExecuteGenericRPCCommand(Guid target, string command, string parameters);
    }

    public interface IVisitorManagementServices : IRPCInterface
    {
        VisitorManagerVisit CreateVisit(Guid visitConfigId);

        VisitorManagerVisit SaveVisit(VisitorManagerVisit visit, User visitor);

        VisitorManagerVisit EditVisit(VisitorManagerVisit visit, User visitor);

        void RemoveVisit(VisitorManagerVisit visit);

        /// <summary>
        /// opId identifies the operator doing the check-in, so it is recorded against the visit.
        /// </summary>
        void CheckIn(Guid visitId, long opId);

        void CheckOut(Guid visitId, long opId);

        /// <summary>
        /// uniqueId ties this end-of-visit request to the later CloseEndVisit call with the same
        /// value.
        /// </summary>
        void EndVisit(Guid configId, long doorId, VisitorManagementConfiguration.DoorDirection direction, string uniqueId);

        void CloseEndVisit(string uniqueId);

        void CreateAutoCheckout();

        void EndAutoCheckout();
        User GetVisitorByCustomField(String keyIdentifier, String customField);

        void UpdateCard(CredentialBase card);
    }
}
