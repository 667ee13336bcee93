/*
 * Forwards requests about integrated devices to the server that owns each device, as messages over
 * the application's messaging services. Most device calls first look up that owner server and
 * throw if the device has no association, the server record no longer loads, or the server reports
 * itself offline. Fire-and-forget operations broadcast their message and return at once. The
 * others go through one shared SynchronousRequestManager and wait up to a per-call timeout: a
 * missing reply becomes a TimeoutException, and an unsuccessful reply becomes an Exception
 * carrying the remote error text. The external credential calls pass a session id between them,
 * started, kept alive, used and then persisted or discarded.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.XML;
using IXLAVO.RPC;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Singletons;

namespace App.Reporting
{
    /// <summary>
    /// Each public method builds one integration message addressed to the device's associated
    /// server. It either broadcasts that message or transacts it and unpacks the matching reply
    /// type.
    /// </summary>
    public sealed class IntegrationClient: IIntegrationServices, IRPCInterface, IDisposable
    {
        /// <summary>
        /// 120000 ms, or two minutes, for device refresh and waited command invocations.
        /// </summary>
        const int IntegrationDefaultTimeoutMs = 1000 * 120;
        /// <summary>
        /// 5000 ms, used as the per-server wait when collecting known plugins.
        /// </summary>
        const int VideoListCamerasTimeoutMs = 1000 * 5;
        const int GoToPresetTimeoutMs = 1000 * 4;
        /// <summary>
        /// 30000 ms, used by every external credential request and by the session persist and
        /// discard calls.
        /// </summary>
        const int CredentialGenerationTimeoutMs = 1000 * 30;

        /// <summary>
        /// Owned by this instance and shared by every waiting call. Dispose releases it, so no
        /// Transact call should follow Dispose.
        /// </summary>
        readonly SynchronousRequestManager synchronousRequestManager;
        public IntegrationClient()
        {
            // Wraps the same MessagingServices object that the broadcast-only methods send through
            // directly.
            synchronousRequestManager = new SynchronousRequestManager(ServerApplication.Current.DbManager.MessagingServices);
        }

        public void Dispose()
        {
            // Only the synchronous calls depend on this manager; the broadcast paths use
            // MessagingServices directly.
            synchronousRequestManager.Dispose();
        }

        public void RestartDevicePersistedConnection(IntegratedDevice device)
        {
            // The lookup acts as a gate. Its checks throw before anything is sent when the device
            // has no online owner, so a broadcast never goes to an offline or missing server.
            var targetServer = GetAssociatedServer(device);

            var deviceRestartMessage = new IntegrationRestartPersistedConnectionMsg
            {
                DeviceId = device.ID,
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty
            };

            // Broadcasting returns without waiting, so the caller gets no confirmation that the
            // owner server restarted the connection.
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(deviceRestartMessage);
        }

        public void ResynchroniseEntities(IntegratedDevice device)
        {
            // Same gate as the restart call; the message is built only after the owner server
            // passes its checks.
            var targetServer = GetAssociatedServer(device);

            var deviceResyncMessage = new IntegrationResynchroniseEntitiesMsg
            {
                DeviceId = device.ID,
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty
            };

            // Fire-and-forget like the restart call; failures on the owner server are not reported
            // back here.
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(deviceResyncMessage);
        }

        public void RefreshDevice(IntegratedDevice device)
        {
            // Throws here for a device with no online owner, before any wait starts.
            var targetServer = GetAssociatedServer(device);

            var refreshRequest = new IntegrationRefreshDeviceMsg
            {
                DeviceId = device.ID,
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty
            };

            // Transact blocks the calling thread until the matching reply arrives or two minutes
            // pass. A null result means no reply came in time.
            var reply = synchronousRequestManager.Transact<IntegrationRefreshDeviceReply>(refreshRequest, IntegrationDefaultTimeoutMs);
            if (reply == null)
                throw new TimeoutException(TS.Translate("Could not refresh device in the allocated time."));

            // ErrorResponse may be null, and then the translated placeholder text fills the
            // message.
            if (!reply.IsSuccess)
                throw new Exception(TS.TranslateFS("Could not refresh the device: {0}.", reply.ErrorResponse ?? TS.Translate("<no further information available>")));
        }

        public void RefreshChildDevices(IntegratedDevice device, RefreshChildDevicesBehaviour refreshBehaviour)
        {
            var targetServer = GetAssociatedServer(device);

            // The requested behaviour is passed through unchanged; its meaning is applied by the
            // owner server.
            var refreshRequest = new IntegrationRefreshChildDevicesMsg
            {
                DeviceId = device.ID,
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty,
                RefreshChildDevicesBehaviour = refreshBehaviour
            };

            // Waits up to two minutes, the same budget as a single-device refresh.
            var reply = synchronousRequestManager.Transact<IntegrationRefreshChildDevicesReply>(refreshRequest, IntegrationDefaultTimeoutMs);
            if (reply == null)
                throw new TimeoutException(TS.Translate("Could not refresh device child devices in the allocated time."));

            if (!reply.IsSuccess)
                throw new Exception(TS.TranslateFS("Could not refresh the device child devices: {0}.", reply.ErrorResponse ?? TS.Translate("<no further information available>")));
        }

        private ServerInstance GetAssociatedServer(IntegratedDevice integratedDevice)
        {
            // A session opened only for the lookup; the using declaration disposes it when the
            // method returns.
            using var session = ServerApplication.Current.GetDatabaseSession();
            return GetAssociatedServer(session, integratedDevice);
        }
        /// <summary>
        /// Overload for callers that hold only a device id. It loads the device in its own session
        /// and then runs the shared checks.
        /// </summary>
        private ServerInstance GetAssociatedServer(Guid integratedDeviceId)
        {
            using var session = ServerApplication.Current.GetDatabaseSession();
            var integratedDevice = session.GetObject<IntegratedDevice>(integratedDeviceId);
            return GetAssociatedServer(session, integratedDevice);
        }
        /// <summary>
        /// Runs three checks in order: no associated server id, a server id that no longer loads,
        /// and a server reporting IsOffline. Each throws a translated Exception, so only a loaded,
        /// online server is returned.
        /// </summary>
        private ServerInstance GetAssociatedServer(ISession session, IntegratedDevice integratedDevice)
        {
            // The null-conditional chain maps a missing association to Guid.Empty, so one
            // comparison covers both a missing and an empty id.
            var associatedServerId = integratedDevice?.AssociatedServer?.ID ?? Guid.Empty;

            if (associatedServerId == Guid.Empty)
                throw new Exception(TS.TranslateFS("Failed to find an associated server for the integrated device type: {0}!", integratedDevice.DeviceType.GetEnumDescription()));

            var server = session.GetObject<ServerInstance>(associatedServerId);

            if (server == null)
                throw new Exception(TS.TranslateFS("Associated server could not be found. Has it been deleted?"));

            if (server.IsOffline())
                throw new Exception(TS.TranslateFS("The owner server, {0}, is offline (last seen recently). Please try again when online.", server));

            return server;
        }

        /// <summary>
        /// Asks every reachable candidate server which plugins it knows and merges the answers into
        /// one list without repeats.
        /// </summary>
        public List<(Guid Guid, string Name)> KnownPlugins()
        {
            //Get all servers supporting communications - we need to communicate with them all.
            using var session = ServerApplication.Current.GetDatabaseSession();
            // Only CCTV and Workstation servers are queried; other server types are never asked.
            var candidateDevices = session.CreateQuery<ServerInstance>().Where(
                Filter.Or(
                    Filter.Equal("Type", (ServerType)ServerType.CCTV),
                    Filter.Equal("Type", (ServerType)ServerType.Workstation))).List();

            List<(Guid pluginTypeId, string pluginName)> plugins = new List<(Guid pluginTypeId, string pluginName)>();
            // Offline servers are skipped instead of failing the whole call, so the result may
            // cover only part of the estate.
            foreach (var workStation in candidateDevices.Where(cd => !cd.IsOffline()))
            {
                var request = new IntegrationKnownPluginsMsg
                {
                    TargetServer = workStation.ID
                };

                // Each online server gets up to five seconds. A server that times out yields null
                // and adds nothing, and no exception is raised, so n silent servers can delay the
                // result by about 5n seconds.
                var reply = synchronousRequestManager.Transact<IntegrationKnownPluginsReply>(request, VideoListCamerasTimeoutMs);
                // Tuple equality compares both the Guid and the name, so an entry already
                // collected is skipped. For example, if servers A and B both report (G, "X"), the
                // list holds it once.
                if (reply?.KnownPlugins != null)
                    plugins.AddRange(reply.KnownPlugins.Where(p => !plugins.Contains(p)));
            }

            return plugins;
        }

        /// <summary>
        /// Moves a camera to a named preset by broadcast and returns without any reply.
        /// </summary>
        public void GoToPreset(IntegratedDevice camera, string presetIdentifier)
        {
            using var session = ServerApplication.Current.GetDatabaseSession();
            var documentSerializer = session.CreateXMLSerializer();

            // No server lookup precedes this message, so a camera with no associated server is
            // sent with Guid.Empty as its target and no offline check takes place.
            var cameraGoToPresetMessage = new IntegrationGoToPresetMsg
            {
                DeviceId = camera.ID,
                TargetServer = camera.AssociatedServer?.ID ?? Guid.Empty,
                PresetId = presetIdentifier
            };

            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(cameraGoToPresetMessage);
        }

        /// <summary>
        /// Returns true or throws; no path in this method returns false.
        /// </summary>
        public bool InvokeCommand(IntegratedDevice device, long commandId, string commandData, bool waitToComplete)
        {
            var targetServer = GetAssociatedServer(device);

            // LogReview is set on every invocation. Actor is null when no operator is current,
            // because of the null-conditional access.
            var invokeMessage = new IntegrationInvokeCommandMsg
            {
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty,
                DeviceId = device.ID,
                CommandId = commandId,
                CommandData = commandData,
                LogReview = true,
                Actor = OperatorContext2.OperatorContext.CurrentOperator?.Actor
            };

            // Without waiting, true only means the message was broadcast, not that the device ran
            // the command.
            if (!waitToComplete)
            {
                ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(invokeMessage);
                return true;
            }

            // With waiting, the two-minute limit applies and any failure surfaces as an exception
            // instead of a false result.
            var invokeReply = synchronousRequestManager.Transact<IntegrationInvokeCommandReply>(invokeMessage, IntegrationDefaultTimeoutMs);
            if (invokeReply == null)
                throw new TimeoutException(TS.Translate("Device could not complete an invoke request in the allocated time."));

            if (!invokeReply.IsSuccess)
                throw new Exception(TS.TranslateFS("The device could not invoke: {0}.", invokeReply.ErrorResponse ?? TS.Translate("<no further information available>")));

            return true;
        }

        public List<IntegratedDeviceWithAssociation> GetAssociatedDevices(IEnumerable<TypedIdentifier> dbs, bool videoDevicesOnly = true)
        {
            // Unlike the other lookups, this one opens an operator session and hands it to
            // PermissionQuery, which builds the result.
            using var session = ServerApplication.Current.OpenOperatorSession();
            return PermissionQuery.PerformGetAssociatedDevices(session, dbs, videoDevicesOnly);
        }

        public FeatureBox GetLicenseFeatures()
        {
            // Rebuilt from the server's license manager on each call; nothing is cached here.
            return LicenseManager2.BuildFeatureBox(ServerApplication.Current.LicenseManager);
        }

        public ExportCCTVFootageResult ExportCCTVFootage(IntegratedDevice device, ExportCommand command, DateTimeOffset startDateTime, DateTimeOffset endDateTime)
        {
            var targetServer = GetAssociatedServer(device);

            // The export command travels as its integer value, so the enum numbering must match on
            // the owner server.
            var request = new IntegrationExportFootageMsg
            {
                Command = (int)command,
                DeviceId = device.ID,
                StartTime = startDateTime,
                EndTime = endDateTime,
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty
            };

            // Five minutes, or 300000 ms after the cast, the longest wait in this class apart from
            // the import test. The same TimeSpan is formatted into the timeout message.
            var timeout = TimeSpan.FromMinutes(5);
            var reply = synchronousRequestManager.Transact<IntegrationExportFootageReply>(request, (int)timeout.TotalMilliseconds);
            if (reply == null)
                throw new TimeoutException(TS.TranslateFS("Could not export video in the allocated time ({0}).", timeout.ToPrettyFormat()));

            if (!reply.IsSuccess)
                throw new Exception(TS.TranslateFS("The server could not invoke export: {0}.", reply.ErrorResponse ?? TS.Translate("<no further information available>")));

            // Only the exported bytes and file extension are copied from the reply into the
            // result.
            return new ExportCCTVFootageResult { ExportData = reply.ExportData, FileExtension = reply.FileExtension};
        }

		/// <summary>
		/// Opens an external credential update on the owner server. It returns the session id, the
		/// time it expires and the credentials the user already holds.
		/// </summary>
		public (Guid sessionId, DateTimeOffset sessionExpiry, List<ExternalCredentialSummary> currentExternalCredentials) StartUpdateExternalCredential(IntegratedDevice device, long userId, Guid existingCardId, string desiredCardNumber, bool useSession)
		{
			var targetServer = GetAssociatedServer(device);

            // ExistingCardId and DesiredCardNumber are passed as given; no check of them happens
            // here.
            var request = new IntegrationStartUpdateExternalCredentialMsg
            {
                UseSession = useSession,
                DeviceId = device.ID,
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty,
                AssociatedUserId = userId,
                ExistingCardId = existingCardId,
                DesiredCardNumber = desiredCardNumber,
            };

			var reply = synchronousRequestManager.Transact<IntegrationStartUpdateExternalCredentialSessionReply>(request, CredentialGenerationTimeoutMs);
			if (reply == null)
				throw new TimeoutException(TS.Translate("Could not start update external credential in the allocated time."));

			if (!reply.IsSuccess)
				throw new Exception(TS.TranslateFS("Could not communicate with importer to start update external credential: {0}", reply.ErrorResponse ?? TS.Translate("<no further information available>")));

			// The tuple elements come straight from the reply in declaration order: id, expiry,
			// existing credentials.
			return (reply.SessionId, reply.SessionExpiry, reply.ExistingCredentials);
		}

        /// <summary>
        /// Extends an open credential session and returns the new expiry the owner server reports,
        /// which a caller can use to time the next renewal.
        /// </summary>
        public DateTimeOffset KeepCredentialSessionAlive(IntegratedDevice device, Guid updateExternalCredentialSessionId)
		{
			var targetServer = GetAssociatedServer(device);
            var request = new IntegrationKeepCredentialSessionAliveMsg
            {
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty,
                SessionId = updateExternalCredentialSessionId,
                DeviceId = device.ID,
            };

			var reply = synchronousRequestManager.Transact<IntegrationKeepCredentialSessionAliveReply>(request, CredentialGenerationTimeoutMs);
			if (reply == null)
				throw new TimeoutException(TS.Translate("Could not start generate external credential in the allocated time."));

			if (!reply.IsSuccess)
				throw new Exception(TS.TranslateFS("Could not communicate with importer to generate external credential: {0}.", reply.ErrorResponse ?? TS.Translate("<no further information available>")));

			return reply.SessionExpiry;
		}

		/// <summary>
		/// Asks the owner server to create a credential within the given session and returns the
		/// summary it sends back.
		/// </summary>
		public ExternalCredentialSummary GenerateExternalCredential(Guid updateExternalCredentialSessionId, GenerateExternalCredentialParams generateParams, IntegratedDevice device, long userId, Guid existingCardId, bool useSession)
		{
			var targetServer = GetAssociatedServer(device);

            var request = new IntegrationGenerateExternalCredentialMsg
            {
                UseSession = useSession,
                DeviceId = device.ID,
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty,
                AssociatedUserId = userId,
                Params = generateParams,
                UpdateExternalCredentialSessionId = updateExternalCredentialSessionId,
                ExistingCardId = existingCardId,
            };


            var reply = synchronousRequestManager.Transact<IntegrationGenerateExternalCredentialReply>(request, CredentialGenerationTimeoutMs);
			if (reply == null)
				throw new TimeoutException(TS.Translate("Could not start generate external credential in the allocated time."));

			if (!reply.IsSuccess)
				throw new Exception(TS.TranslateFS("Could not communicate with importer to generate external credential: {0}.", reply.ErrorResponse ?? TS.Translate("<no further information available>")));

			return reply.GeneratedCredentialSummary;
		}

		/// <summary>
		/// Removes one external credential by card and credential id within the session; success
		/// returns nothing and failure throws.
		/// </summary>
		public void RemoveExternalCredential(Guid updateExternalCredentialSessionId, IntegratedDevice device, Guid cardId, Guid externalCredentialId)
		{
			var targetServer = GetAssociatedServer(device);

			var request = new IntegrationRemoveExternalCredentialInvitationMsg
			{
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty,
				DeviceId = device.ID,
                UpdateExternalCredentialSessionId = updateExternalCredentialSessionId,
                CardId = cardId,
                ExternalCredentialId = externalCredentialId
			};

			var reply = synchronousRequestManager.Transact<IntegrationRemoveExternalCredentialInvitationReply>(request, CredentialGenerationTimeoutMs);
			if (reply == null)
				throw new TimeoutException(TS.Translate("Could not start generate external credential in the allocated time."));

			if (!reply.IsSuccess)
				throw new Exception(TS.TranslateFS("Could not communicate with importer to generate external credential: {0}.", reply.ErrorResponse ?? TS.Translate("<no further information available>")));
		}

        /// <summary>
        /// Closes the session with PersistSession set to true and returns the card id from the
        /// reply.
        /// </summary>
        public Guid PersistUpdateExternalCredentialSession(Guid sessionId, IntegratedDevice device)
        {
			var targetServer = GetAssociatedServer(device);

            var request = new IntegrationCloseExternalCredentialUpdateSessionMsg
            {
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty,
                DeviceId = device.ID,
                UpdateExternalCredentialSessionId = sessionId,
                PersistSession = true
            };

            var reply = synchronousRequestManager.Transact<IntegrationCloseExternalCredentialUpdateSessionReply>(request, CredentialGenerationTimeoutMs);
            if (reply == null)
                throw new TimeoutException(TS.Translate("Could not persist update external credential session in the allocated time."));

            //This returns the card ID from the DTO.
            if (!reply.IsSuccess)
			{
                // A failed reply throws only when it still carries a card id. A failed reply with
                // Guid.Empty falls through, and the caller receives Guid.Empty.
                if (reply.CardId != Guid.Empty)
                    throw new Exception(TS.TranslateFS("Could not communicate with importer to persist update external credential: {0}.", reply.ErrorResponse ?? TS.Translate("<no further information available>")));
			}


                return reply.CardId;
        }

        /// <summary>
        /// Closes the session with PersistSession set to false, using the same message type as the
        /// persist call.
        /// </summary>
        public Guid DiscardUpdateExternalCredentialSession(Guid sessionId, IntegratedDevice device)
        {
            var targetServer = GetAssociatedServer(device);

            var request = new IntegrationCloseExternalCredentialUpdateSessionMsg
            {
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty,
                DeviceId = device.ID,
                UpdateExternalCredentialSessionId = sessionId,
                PersistSession = false
            };

            // Only the timeout is checked here. The reply's success flag is not consulted, and its
            // card id is returned as received.
            var reply = synchronousRequestManager.Transact<IntegrationCloseExternalCredentialUpdateSessionReply>(request, CredentialGenerationTimeoutMs);
            if (reply == null)
                throw new TimeoutException(TS.Translate("Could not discard update external credential session in the allocated time."));

            //This returns the card ID from the DTO.
            return reply.CardId;

        }

        /// <summary>
        /// Returns the verification outcome the owner server reports. RequiredScanQuality is passed
        /// through without a range check here.
        /// </summary>
        public bool VerifyExternalCredential(IntegratedDevice device, Guid externalCredentialId, Guid sessionId, int requiredScanQuality, bool useSession)
		{
			// The usual gate: the device must have an online owner before the verification request
			// is built.
			var targetServer = GetAssociatedServer(device);
			
			var request = new IntegrationVerifyExternalCredentialMsg
			{
                TargetServer = device.AssociatedServer?.ID ?? Guid.Empty,
				DeviceId = device.ID,
				ExternalCredentialId = externalCredentialId,
				ExternalCredentialSessionId = sessionId,
				RequiredScanQuality = requiredScanQuality,
				UseSession = useSession
			};

			var reply = synchronousRequestManager.Transact<IntegrationVerifyExternalCredentialReply>(request, CredentialGenerationTimeoutMs);
			if (reply == null)
				throw new TimeoutException(TS.Translate("Could not start generate external credential in the allocated time."));

			if (!reply.IsSuccess)
				throw new Exception(TS.TranslateFS("Could not communicate with importer to generate external credential: {0}.", reply.ErrorResponse ?? TS.Translate("<no further information available>")));

            return reply.VerifyResult;
		}

		/// <summary>
		/// Takes a device id rather than a device, so the device is loaded inside the lookup and
		/// the checked server's own id becomes the target.
		/// </summary>
		public string SendExternalCredential(Guid deviceId, Guid externalCredentialDataId)
		{
			var server = GetAssociatedServer(deviceId);

			var request = new IntegrationSendExternalCredentialMsg
			{
				TargetServer = server.ID,
				DeviceId = deviceId,
				ExternalCredentialDataId = externalCredentialDataId
			};

			// Waits up to 30 seconds, the shared credential budget. The returned invitation code
			// comes straight from the reply.
			var reply = synchronousRequestManager.Transact<IntegrationSendExternalCredentialReply>(request, CredentialGenerationTimeoutMs);
			if (reply == null)
				throw new TimeoutException(TS.Translate("Could not start generate external credential in the allocated time."));

			if (!reply.IsSuccess)
				throw new Exception(TS.TranslateFS("Could not communicate with importer to generate external credential: {0}.", reply.ErrorResponse ?? TS.Translate("<no further information available>")));

			return reply.InvitationCode;
		}

		/// <summary>
		/// Sends serialised import and device settings to the owner server for a trial import and
		/// returns its serialised result unchanged.
		/// </summary>
		public string PerformEntityImportTest(string serialisedImportSettings, string serialisedDeviceSettings, Guid deviceID)
		{
			// Like the send call, this resolves the owner from the id alone and addresses the
			// message to the server the lookup returns.
			var server = GetAssociatedServer(deviceID);

			var request = new IntegrationTestEntityImportMsg
			{
				SerialisedImportSettings = serialisedImportSettings,
				SerialisedDeviceSettings = serialisedDeviceSettings,
				DeviceId = deviceID,
				TargetServer = server.ID
			};

			
			var timeout = TimeSpan.FromMinutes(5);
            // Five minutes, 300000 ms, the same allowance as a footage export. The formatted limit
            // is included in the timeout message.
            var reply  = synchronousRequestManager.Transact<IntegrationTestEntityImportReply>(request, (int)timeout.TotalMilliseconds);
            if (reply == null)
				throw new TimeoutException(TS.Translate("Could not get a importer reply in the allocated time. Allowed time period was: "+timeout.ToPrettyFormat()));

			if (!reply.IsSuccess)
				throw new Exception(TS.Translate("Error getting a reply from your importer: "+(reply.ErrorResponse ?? TS.Translate("<no further information available>"))));

			return reply.SerialisedImportResult;
		}
	}
}
