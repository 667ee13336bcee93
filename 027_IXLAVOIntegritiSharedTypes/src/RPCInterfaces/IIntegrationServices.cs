/*
 * Remote services for devices run by integration plugins: connection restarts, refreshes, camera
 * presets, commands, footage export, license features and entity resynchronising. The external
 * credential calls share a session id: StartUpdateExternalCredential returns one with its expiry
 * and the current credentials, and the later calls take it back, with
 * PersistUpdateExternalCredentialSession and DiscardUpdateExternalCredentialSession as the two
 * ways to finish.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IIntegrationServices : IRPCInterface
    {
        void RestartDevicePersistedConnection(IntegratedDevice device);
        void RefreshDevice(IntegratedDevice device);
        void RefreshChildDevices(IntegratedDevice device, RefreshChildDevicesBehaviour refreshBehaviour);

        /// <summary>
        /// Each known plugin comes back as a tuple of its Guid and name.
        /// </summary>
        List<(System.Guid Guid, string Name)> KnownPlugins();

        void GoToPreset(IntegratedDevice camera, string presetIdentifier);
        bool InvokeCommand(IntegratedDevice device, long commandId, string commandData, bool waitToComplete);

        /// <summary>
        /// videoDevicesOnly defaults to true, so callers wanting other devices must pass false.
        /// </summary>
        List<IntegratedDeviceWithAssociation> GetAssociatedDevices(IEnumerable<TypedIdentifier> dbs, bool videoDevicesOnly = true);

        FeatureBox GetLicenseFeatures();

        /// <summary>
        /// The footage window is given as two DateTimeOffset values, start then end.
        /// </summary>
        ExportCCTVFootageResult ExportCCTVFootage(IntegratedDevice device, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.ExportCommand command, System.DateTimeOffset startDateTime, System.DateTimeOffset endDateTime);

        (System.Guid sessionId, System.DateTimeOffset sessionExpiry, List<ExternalCredentialSummary> currentExternalCredentials) StartUpdateExternalCredential(IntegratedDevice device, long userId, System.Guid existingCardId, string desiredCardNumber, bool useSession);
        System.DateTimeOffset KeepCredentialSessionAlive(IntegratedDevice device, System.Guid updateExternalCredentialSessionId);

        ExternalCredentialSummary GenerateExternalCredential(System.Guid updateExternalCredentialSessionId, GenerateExternalCredentialParams generateParams, IntegratedDevice device, long userId, System.Guid existingCardId, bool useSession);
        void RemoveExternalCredential(System.Guid updateExternalCredentialSessionId, IntegratedDevice device, System.Guid cardId, System.Guid externalCredentialId);
        System.Guid PersistUpdateExternalCredentialSession(System.Guid sessionId, IntegratedDevice device);
        System.Guid DiscardUpdateExternalCredentialSession(System.Guid sessionId, IntegratedDevice device);
        bool VerifyExternalCredential(IntegratedDevice device, System.Guid externalCredentialId, System.Guid sessionId, int requiredScanQuality, bool useSession);
        string SendExternalCredential(System.Guid deviceId, System.Guid mobileCredentialDataId);

        void ResynchroniseEntities(IntegratedDevice device);
        
        /// <summary>
        /// Settings go in as serialised strings and the result comes back as a string.
        /// </summary>
        string PerformEntityImportTest(string serialisedImportSettings, string serialisedDeviceSettings, System.Guid deviceID);
    }
}
