/*
 * Offers credential operations for a mobile access server, keyed by an external reader device.
 * Each public method builds a logger whose verbosity comes from the device's Attributes,
 * deserialized as DorteVioCredentialData. It then checks the device and argument types and gets a
 * server connection from ConnectionManager. It closes that connection afterwards when
 * PersistedConnectionManager is not tracking the device. Generating and sending credentials also
 * need an entry in PersistedConnectionManager.ActiveConnections for the device ID, because that
 * entry supplies the email custom field passed to CreateMobileCredential.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Logging;
using IXLAVO.Integration.Util;
using Sentinels;

namespace CyvoLin.PluginDescription
{
    public static class DorteVioMobileAccessGenerator
    {
        public static GenerateCredentialResult GenerateCredential(DeviceInfo deviceInfo, GenerateExternalCredentialParams generateParams, User user, string existingThirdPartyUserID)
        {
            // The verbosity is read from the device's serialized attributes, so each call logs at
            // the level stored on that device.
            var log = new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)IXLAVO.Util.SerializeHelper.DeserializeItem<DorteVioCredentialData>(deviceInfo.Attributes).Details.LogVerbosity);

            if (deviceInfo?.DeviceType != DeviceType.ExternalReader)
                throw new Exception(String.Format("Unsupported device type ({0})", deviceInfo?.DeviceType));

            // Only mobile parameters are accepted, and the pattern binds mobileParams, which
            // carries the SendInvitation flag used by the internal call.
            if (!(generateParams is GenerateMobileCredentialParams mobileParams))
                throw new Exception(String.Format("Generating Credentials of type ({0}) not supported", generateParams.GetType()));

            log.WriteToLog(LogLevel.Application, $"Generating Credential for User '{user}' on '{deviceInfo}'");

            // Without a persisted entry for this device, the method stops here before any server
            // call, since the entry provides the device and email custom field.
            if (!PersistedConnectionManager.ActiveConnections.TryGetValue(deviceInfo.ID, out PersistedConnectionManager.PersistedConnection link))
                throw new Exception("No Persisted Connection");

            var ret = GenerateCredentialExtendedInternal(mobileParams, user, existingThirdPartyUserID, link, deviceInfo.ID, log);

            log.WriteToLog(LogLevel.Application, $"Credential '{ret?.GeneratedCredential}' Generated for User '{user}' on '{deviceInfo}'");

            // An untracked device gets no lasting connection, so the one opened during generation
            // is closed, while tracked devices stay connected for later calls.
            if (!PersistedConnectionManager.IsTracked(deviceInfo.ID))
            {
                log.WriteToLog(LogLevel.Application, $"Generate Credential disconnecting from server for '{deviceInfo}'");
                ConnectionManager.Disconnect(deviceInfo.ID);
            }

            return ret;
        }

        static GenerateCredentialResult GenerateCredentialExtendedInternal(GenerateMobileCredentialParams generateParams, User user, string thirdPartyID, PersistedConnectionManager.PersistedConnection serverLink, Guid deviceId, LoggingOracle log)
        {
            // The connection is looked up through the persisted link's Device. A new credential is
            // requested with Guid.Empty as its ID, the user's ID as a string, the request's
            // invitation flag and an empty link code.
            var generatedCredential = ConnectionManager.GetConnection(serverLink.Device).CreateMobileCredential(Guid.Empty, user.ID.ToString(), user, serverLink.EmailAddressCustomField, deviceId, log, generateParams.SendInvitation, "");

            var ret = new GenerateCredentialResult();
            // The third-party ID reported back to the caller is the credential's own
            // ThirdPartyCredentialId.
            ret.CreatedThirdPartyUserId = generatedCredential.ThirdPartyCredentialId;
            ret.GeneratedCredential = generatedCredential;
            return ret;
        }

        public static List<MobileCredentialData> GetCurrentCredentials(DeviceInfo deviceInfo, User user, string thirdPartyId)
        {
            LoggingOracle log = new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)IXLAVO.Util.SerializeHelper.DeserializeItem<DorteVioCredentialData>(deviceInfo.Attributes).Details.LogVerbosity);

            if (deviceInfo?.DeviceType != DeviceType.ExternalReader)
                throw new Exception(String.Format("Invalid Device Type ({0})", deviceInfo?.DeviceType));

            log.WriteToLog(LogLevel.Application, $"Retrieving Credential for User '{user}' on '{deviceInfo}'");

            // Unlike generating and sending, retrieval needs no persisted connection entry. It
            // connects directly through the device and filters by the given third-party ID and
            // user.
            List<MobileCredentialData> credentials = ConnectionManager.GetConnection(deviceInfo).GetMobileCredentialsForUser(thirdPartyId, user);
            log.WriteToLog(LogLevel.Application, $"Credentials '{credentials.Count}' Retrieved for User '{user}' on '{deviceInfo}'");

            // As in the other operations, the connection is closed only for devices the persisted
            // manager does not track.
            if (!PersistedConnectionManager.IsTracked(deviceInfo.ID))
            {
                log.WriteToLog(LogLevel.Application, $"Retrieve Current Credential disconnecting from server for '{deviceInfo}'");
                ConnectionManager.Disconnect(deviceInfo.ID);
            }

            return credentials;
        }

        public static ExternalCredentialData SendCredential(DeviceInfo deviceInfo, ExternalCredentialData externalCredentialData)
        {
            LoggingOracle log = new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)IXLAVO.Util.SerializeHelper.DeserializeItem<DorteVioCredentialData>(deviceInfo.Attributes).Details.LogVerbosity);

            // Only mobile credential data can be sent, and credentialData is bound here for
            // reading the card's user below.
            if (!(externalCredentialData is MobileCredentialData credentialData))
            {
                throw new Exception("Invalid credential data");
            }

            if (deviceInfo?.DeviceType != DeviceType.ExternalReader)
            {
                throw new Exception("Invalid credential pool details");
            }

            // The user is reached through the credential's card. A credential not yet saved to a
            // card with a user stops here with a message asking for that save.
            var user = credentialData?.Card?.User;

            if (user == null)
            {
                throw new Exception("Please save the Credential to the User before performing this action");
            }

            log.WriteToLog(LogLevel.Application, $"Send Invitation connecting to server for '{deviceInfo}'");

            if (!PersistedConnectionManager.ActiveConnections.TryGetValue(deviceInfo.ID, out PersistedConnectionManager.PersistedConnection link))
                throw new Exception("No Persisted Connection");

            log.WriteToLog(LogLevel.Application, $"Sending Invitation for {user} on '{deviceInfo}'");

            // A third-party ID that is not a GUID, such as "abc" or null, becomes Guid.Empty,
            // while the raw string is still passed as the second argument.
            if (!Guid.TryParse(externalCredentialData.ThirdPartyCredentialId, out Guid credentialId))
                credentialId = Guid.Empty;

            // This reuses CreateMobileCredential to send the invitation. The invite flag comes
            // from the persisted link rather than the request, and the credential's link code is
            // passed through.
            MobileCredentialData creds = ConnectionManager.GetConnection(deviceInfo)
                                        .CreateMobileCredential(
                                        credentialId,
                                        externalCredentialData.ThirdPartyCredentialId,
                                        user,
                                        link.EmailAddressCustomField,
                                        deviceInfo.ID,
                                        log,
                                        link.Send3rdPartyInvite,
                                        externalCredentialData.CredentialLinkCode);

            log.WriteToLog(LogLevel.Application, $"Sent Invitation for {user} on '{deviceInfo}'");

            if (!PersistedConnectionManager.IsTracked(deviceInfo.ID))
            {
                log.WriteToLog(LogLevel.Application, $"Send Invitation disconnecting from server for '{deviceInfo}'");
                ConnectionManager.Disconnect(deviceInfo.ID);
            }

            // The returned value is the server's fresh credential data, not the object passed in.
            return creds;
        }

        public static string GenerateCredentialLink(string credentialLinkCode, DeviceInfo deviceInfo, ExternalCredentialData credentialData)
        {
            new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)IXLAVO.Util.SerializeHelper.DeserializeItem<DorteVioCredentialData>(deviceInfo.Attributes).Details.LogVerbosity).WriteToLog(LogLevel.Application, "Generating Credential Link: " + credentialLinkCode + " on " + deviceInfo);
            // Non-mobile credential data has no link, so null is returned. For mobile data the
            // link comes from the stored CredentialLink, and credentialLinkCode is only written to
            // the log.
            if (!(credentialData is MobileCredentialData mobileCredentialData))
            {
                return null;
            }

            string link = mobileCredentialData.CredentialLink;
            return link;
        }

        public static string GetCredentialLinkCode(DeviceInfo deviceInfo, ExternalCredentialData credentialData)
        {
            LoggingOracle log = new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)IXLAVO.Util.SerializeHelper.DeserializeItem<DorteVioCredentialData>(deviceInfo.Attributes).Details.LogVerbosity);
            log.WriteToLog(LogLevel.Application, "Getting Credential Code for user: " + credentialData?.Card?.User + " on " + deviceInfo);
            // The code is returned as stored on the credential, with no server call.
            return (credentialData.CredentialLinkCode);
        }
    }
}
