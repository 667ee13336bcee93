using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Integriti.SharedTypes.SupportData;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Util;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using System.IO;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations;
using Singletons;
using RpcComponent = Singletons.ICommunicationService;

namespace App.Reporting
{
    /// <summary>
    /// Defines the <see cref="SupportDataService" />.
    /// </summary>
    public sealed partial class SupportDataService : IUtilityServices, IRPCInterface
    {
        #region Methods

        /// <summary>
        /// The IsFileWithinDateRange.
        /// </summary>
        /// <param name="filePath">The filePath<see cref="string"/>.</param>
        /// <param name="timestampAtrequestStart">The timestampAtrequestStart<see cref="DateTimeOffset"/>.</param>
        /// <param name="timestampAtTokenRequestBegin">The timestampAtTokenRequestBegin<see cref="DateTimeOffset"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool IsFileWithinDateRange(string filePath, DateTimeOffset timestampAtrequestStart, DateTimeOffset timestampAtTokenRequestBegin)
        {
            try
            {
                // The window includes both ends: a file written exactly at the request start or at
                // the token request time passes. A zero-length file is always rejected.
                var file = new FileInfo(filePath);
                //if the file is too old, discard
                if (file.LastWriteTime < timestampAtrequestStart || file.LastWriteTime > timestampAtTokenRequestBegin || file.Length <= 0) return false;
            }
            catch (Exception)
            {
            }

            // This line is reached when the checks pass and also when reading the file throws, so
            // a file whose details cannot be read is kept, not discarded.
            return true;
        }

        /// <summary>
        /// The GetControllerServersForControllerEnrolment.
        /// </summary>
        /// <returns>The <see cref="List{ServerInstance}"/>.</returns>
        public List<ServerInstance> GetControllerServersForControllerEnrolment()
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // Only standard servers are listed, with the most recent heartbeat first. ToList
                // runs the query before the session is disposed, so the list is complete when it
                // is returned.
                return session.CreateLinqQuery<ServerInstance>()
                    .Where(n => n.ServerType == ServerType.ControllerServer)
                    .OrderByDescending(n => n.Heartbeat)
                    .ToList();
            }
        }

        /// <summary>
        /// The CreateAndValidateVELDADEX1KCertificate.
        /// </summary>
        /// <param name="serialisedSettings">The serialisedSettings<see cref="string"/>.</param>
        /// <param name="request">The request<see cref="Veldadex1KGenerateCertificateRequest"/>.</param>
        /// <returns>The <see cref="Veldadex1KCertificateDetails"/>.</returns>
        /// <exception cref="Exception">The <see cref="Exception"/>.</exception>
        public Veldadex1KCertificateDetails CreateAndValidateVELDADEX1KCertificate(string serialisedSettings, Veldadex1KGenerateCertificateRequest request)
        {
            // A false result covers two cases: no certificate is needed, or another supervisor or
            // building is already creating the pair. Throwing keeps the caller from receiving
            // empty details.
            if (!Veldadex1KCertificateService.GenerateCertificate(serialisedSettings, request, out var veldadex1KCertificateDetails))
                throw new Exception("The VELDADEX 1K Certificate does not require creation, or another supervisor/building is currently creating the pair");

            return veldadex1KCertificateDetails;
        }

        /// <summary>
        /// The RenewExistingVELDADEX1KCertificate.
        /// </summary>
        /// <param name="serialisedSettings">The serialisedSettings<see cref="string"/>.</param>
        /// <param name="serialisedServiceData">The serialisedServiceData<see cref="string"/>.</param>
        /// <returns>The <see cref="Veldadex1KCertificateDetails"/>.</returns>
        /// <exception cref="Exception">The <see cref="Exception"/>.</exception>
        public Veldadex1KCertificateDetails RenewExistingVELDADEX1KCertificate(string serialisedSettings, string serialisedServiceData)
        {
            // A false result means no renewal is needed or the pair is being created elsewhere.
            // Both cases surface as one exception.
            if (!Veldadex1KCertificateService.RetrieveCertificate(serialisedSettings, serialisedServiceData, out var veldadex1KCertificateDetails))
                throw new Exception("The VELDADEX 1K Certificate does not require renewal, another supervisor/building is currently creating the pair");

            return veldadex1KCertificateDetails;
        }

        /// <summary>
        /// The ClearVELDADEX1KUsers.
        /// </summary>
        /// <param name="serialisedSettings">The serialisedSettings<see cref="string"/>.</param>
        /// <param name="serialisedServiceData">The serialisedServiceData<see cref="string"/>.</param>
        public void ClearVELDADEX1KUsers(string serialisedSettings, string serialisedServiceData)
        {
            var connection = CreateVeldadex1KClient(serialisedSettings, serialisedServiceData);
            // The update is built from an empty cardholder list, which is how the users on the
            // elevator side are cleared.
            connection.OverwriteAllPersonsAsync(new List<Person>()).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The ClearVELDADEX1KProfiles.
        /// </summary>
        /// <param name="serialisedSettings">The serialisedSettings<see cref="string"/>.</param>
        /// <param name="serialisedServiceData">The serialisedServiceData<see cref="string"/>.</param>
        public void ClearVELDADEX1KProfiles(string serialisedSettings, string serialisedServiceData)
        {
            var connection = CreateVeldadex1KClient(serialisedSettings, serialisedServiceData);
            // A new, unfilled profile request is sent so that the update carries no profiles,
            // which clears them.
            var request = new UpdateProfileRequest();
            connection.UpdateProfileAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The CreateVeldadex1KClient.
        /// </summary>
        /// <param name="serialisedSettings">The serialisedSettings<see cref="string"/>.</param>
        /// <param name="serialisedServiceData">The serialisedServiceData<see cref="string"/>.</param>
        /// <returns>The <see cref="Veldadex1KClient"/>.</returns>
        /// <exception cref="Exception">The <see cref="Exception"/>.</exception>
        private Veldadex1KClient CreateVeldadex1KClient(string serialisedSettings, string serialisedServiceData)
        {
            var serviceData = IXLAVO.Util.SerializeHelper.DeserializeItem<Veldadex1KServiceData>(serialisedServiceData);
            // The service data is validated before any client is built. If the certificate pair
            // fails the check below, the settings are never deserialised and no connection is
            // made.
            Veldadex1KCertificateService.ValidateServiceData(serviceData);
            if (Veldadex1KCertificateService.IsRecentlyIssued(serviceData))
            {
                throw new Exception("The VELDADEX1K Certificate pair has failed validation");
            }

            var settings = IXLAVO.Util.SerializeHelper.DeserializeItem<Veldadex1KElevatorIntegrationServiceSettings>(serialisedSettings);
            var connection = new Veldadex1KClient(settings, serviceData);
            return connection;
        }

        /// <summary>
        /// The FetchVELDADEX1KAssociatedObjects.
        /// </summary>
        /// <param name="serialisedSettings">The serialisedSettings<see cref="string"/>.</param>
        /// <param name="serialisedServiceData">The serialisedServiceData<see cref="string"/>.</param>
        /// <returns>The <see cref="Veldadex1KObjects"/>.</returns>
        /// <exception cref="Exception">The <see cref="Exception"/>.</exception>
        public Veldadex1KObjects FetchVELDADEX1KAssociatedObjects(string serialisedSettings, string serialisedServiceData)
        {
            var serviceData = IXLAVO.Util.SerializeHelper.DeserializeItem<Veldadex1KServiceData>(serialisedServiceData);
            // This follows the same validate-then-check order as CreateVeldadex1KClient, so an invalid
            // certificate pair throws before the building structure is requested.
            Veldadex1KCertificateService.ValidateServiceData(serviceData);

            if (Veldadex1KCertificateService.IsRecentlyIssued(serviceData))
            {
                throw new Exception("The VELDADEX1K Certificate pair has failed validation");
            }

            var settings = IXLAVO.Util.SerializeHelper.DeserializeItem<Veldadex1KElevatorIntegrationServiceSettings>(serialisedSettings);
            var connection = new Veldadex1KClient(settings, serviceData);

            var response = connection.GetBuildingConfigurationAsync().GetAwaiter().GetResult();
            // Distinct drops repeated ids. For example, lift decks with ids 3, 3 and 7 give
            // GroupIds [3, 7]. Area ids become the access blocks.
            return new Veldadex1KObjects { GroupIds = response.LiftDecks.Select(x => x.Id).Distinct().ToList(), AccessBlocks = response.Areas.Select(x => x.Id).Distinct().ToList() };
        }

        /// <summary>
        /// The CanSupportControllerAction.
        /// </summary>
        /// <param name="action">The action<see cref="IR.Integriti.DbObjects.Action"/>.</param>
        /// <param name="communicationService">The communicationService<see cref="CommunicationService"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool CanSupportControllerAction(IXLAVO.Integriti.DbObjects.Action action, CommunicationService communicationService)
        {
            // The communication service is matched against the registered components by equality.
            // The result is false when it is not registered or does not implement IActionSupport.
            return ComponentHost.ComponentLocator.GetAll<RpcComponent>().FirstOrDefault(x => x == communicationService) is IActionSupport actionSupport 
                && actionSupport.SupportControllerAction(action);
        }

        /// <summary>
        /// The ExecuteGenericRPCCommand.
        /// </summary>
        /// <param name="target">The target<see cref="Guid"/>.</param>
        /// <param name="command">The command<see cref="string"/>.</param>
        /// <param name="parameter">The parameter<see cref="string"/>.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public string ExecuteGenericRPCCommand(Guid target, string command, string parameter)
        {
            // Components are asked in the order the locator returns them. The first non-blank
            // response is returned, and the handlers after it are never called for that command.
            foreach (IRPCCommandsHandler commandProvider in ComponentHost.ComponentLocator.GetAll<RpcComponent>().Where(x => x is IRPCCommandsHandler).Cast<IRPCCommandsHandler>())
            {
                var response = commandProvider.ExecuteGenericRPCCommand(target, command, parameter);
                if (!string.IsNullOrWhiteSpace(response)) return response;
            }

            // An empty string means no handler exists or every handler gave a null, empty or
            // whitespace reply.
            return string.Empty;
        }

        #endregion
    }
}
