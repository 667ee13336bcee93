/*
 * Accepts an incoming panel connection on a channel and turns it into a ControllerConnection3
 * through a two-step handshake. ConnectToPanel reads the panel's first frame and resolves or
 * creates the database controller through FindController and CreateController. It then answers
 * with a CONFIRM packet carrying a random nonce and checks the SET_CONTR_MODEL reply against that
 * nonce and the panel's sequence number. After the handshake it enforces software model, version,
 * hardware type and license rules, recording a controller event before each hardware or license
 * rejection. Derived classes supply Start and Stop, may override the lookup, creation and version
 * hooks, and can report connections through RaiseStatusChanged.
 */
using IXLAVO.Integriti.WELLEVIO;
using System.Linq;

namespace Holders {
    public abstract class ControllerConnectionBase : IServiceTask {
        /// <summary>
        /// Used for the first frame wait when the caller passes 0, and always for the reply wait in
        /// ConnectToPanel; the unit is whatever ChannelBase.DequeueFrame expects.
        /// </summary>
        public const int DefaultTimeout = 45000;

        /// <summary>
        /// Time of the last controller created by FindController on this instance; starting at
        /// MinValue means the first unknown panel is never throttled.
        /// </summary>
        private System.DateTime lastControllerCreated = System.DateTime.MinValue;

        public event System.EventHandler<ConnectionEventArgs> StatusChanged;

        protected void RaiseStatusChanged(ControllerConnection3 connection) {
            // Copying the delegate to a local means the null test and the call use the same
            // snapshot, even if a handler unsubscribes in between.
            var handler = StatusChanged;

            handler?.Invoke(this, new ConnectionEventArgs(connection));
        }

        public abstract void Start();

        public abstract void Stop();

        protected virtual IXLAVO.Integriti.DbObjects.Controller FindController(
            IXLAVO.ORM.ISession session,
            IXLAVO.Integriti.IntegritiPlatformDefinitions.PanelSerialNumber serialNumber,
            ChannelBase channel) {
            // Looks up the stored controller whose resource-named field equals the panel serial
            // number string; the null test below handles the no-match case by creating a
            // controller.
            var controller = session.CreateQuery<IXLAVO.Integriti.DbObjects.Controller>().Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(15861), (object) serialNumber.ToString()))
                .FirstResult();

            if (controller == null) {
                // The registry value chooses the creation throttle: 0 gives 1 minute, any other
                // value gives 30 minutes, and when the value is absent the default 1 also gives 30
                // minutes.
                var interval = (int) Singletons.RegistryPaths.GetValue(Microsoft.Win32.Registry.LocalMachine, Singletons.RegistryPaths.IntegritiBasePath, StringResources.GetString(15886), (object) 1) ==
                                 0
                    ? 1
                    : 30;

                // Worked example: with a 30 minute interval and the last creation at 10:00, an
                // unknown panel at 10:20 is logged and refused with null, while one at 10:31 gets
                // a new record.
                if ((System.DateTime.Now - lastControllerCreated).TotalMinutes < interval) {
                    IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Info,
                        StringResources.GetString(15959), new object[] { serialNumber.ToString(), channel.ComponentName });

                    return null;
                }

                // The timestamp is set before CreateController runs, so the attempt counts toward
                // the throttle even if creation throws.
                lastControllerCreated = System.DateTime.Now;

                // When the returned controller reports IsNew, ConnectToPanel persists it through
                // RefreshController, either after a successful handshake or when the reply never
                // arrives.
                return CreateController(session, serialNumber, channel.PathType);
            } else if (controller.ConnectionMode == IXLAVO.Integriti.DbObjects.Controller.ConnectionModes.Standalone) {
                // A known controller set to Standalone is refused: an event records the attempt,
                // and null makes ConnectToPanel return null without replying to the panel.
                ControllerCoordinator.Instance.GenerateControllerEvent(
                    IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ct_Approved, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Generic, System.DateTime.UtcNow,
                    controller,
                    string.Format(StringResources.GetString(16109), controller.Name, controller.SerialNumber));

                return null;
            }

            return controller;
        }

        protected ControllerConnection3 ConnectToPanel(
            string address,
            ChannelBase channel,
            int timeout = 0) {
            // Zero selects DefaultTimeout below; only negative values are rejected, and this
            // timeout applies to the first frame only.
            if (timeout < 0)
                throw new System.ArgumentException(StringResources.GetString(16184));

            // Collects the first frame, the outgoing confirm and the reply in that order; the list
            // is handed to the resulting ControllerConnection3.
            var packets = new System.Collections.Generic.List<ReceivedPacket>();

            var response = channel.DequeueFrame(address,
                timeout == 0
                    ? DefaultTimeout
                    : timeout);

            var error = "";

            var description = string.Format(StringResources.GetString(16247), channel.DisplayName, channel.PathType);

            if (response == null)
                throw new IXLAVO.Integriti.ControllerException(string.Format(StringResources.GetString(16288) + description));

            // Header validation fills error with the reason, which goes into the exception text.
            if (!response.Header.Validate(ref error))
                throw new IXLAVO.Integriti.ControllerException(string.Format(StringResources.GetString(16359), error, description));

            // The serial number is read from the raw frame before decoding, because it is needed
            // to find the controller and is given to the crypto settings and the decoder.
            IXLAVO.Integriti.IntegritiPlatformDefinitions.PanelSerialNumber serialNumber = PacketDecoder.ExtractSerialNumber(response);

            if (serialNumber == null)
                throw new IXLAVO.Integriti.ControllerException(string.Format(StringResources.GetString(16452) + description));

            IXLAVO.Logging.Log.WriteNamed(IXLAVO.Logging.LogLevel.Trace, StringResources.GetString(16672),
                StringResources.GetString(16705), new object[] { serialNumber });

            // The session is disposed on every exit, including the null return and each exception;
            // the catch logs and rethrows with throw; so the original stack trace is kept.
            using (var session = ControllerCoordinator.Instance.CreateOrmSession()) {
                try {
                    var controller = FindController(session, serialNumber, channel);

                    // A null here means throttled creation or a Standalone controller; the frame
                    // is dropped without a reply or exception.
                    if (controller == null)
                        return null;

                    // The crypto session follows the crypt type declared in the incoming header,
                    // and the same settings object is reused to encode the confirm and decode the
                    // reply.
                    var settings = ControllerCoordinator.Instance.CreateCryptoSession(response.Header.CryptType, false);
                    settings.SerialNumber = serialNumber;

                    var reader = new PacketDecoder(serialNumber.ToString(), settings);

                    if (!reader.TryDecodeResponse(response))
                        throw new IXLAVO.Integriti.ControllerException(
                            string.Format(StringResources.GetString(16826) + description));

                    // Exactly one decoded object is expected: the connection request read below.
                    if (reader.ObjectsInDataStore.Count != 1)
                        throw new IXLAVO.Integriti.ControllerException(
                            string.Format(StringResources.GetString(16921) + description));

                    packets.Add(new ReceivedPacket(response, reader));

                    // The panel's sequence number has two uses: it becomes the token of the
                    // confirm request, and the reply must carry sequence + 1, for example 41 then
                    // 42.
                    uint sequence = reader.FileHeader.SequenceNumber;
                    var versionConfirm = (ConnectionRequest) ProtocolMessage.Create(reader.ObjectsInDataStore[0], null);

                    // A first-step request must carry token 0; any other token is rejected.
                    if (versionConfirm.Token != 0)
                        throw new IXLAVO.Integriti.ControllerException(
                            string.Format(StringResources.GetString(17016) + description));

                    IXLAVO.Logging.Log.WriteNamed(IXLAVO.Logging.LogLevel.Trace,
                        StringResources.GetString(16672),
                        StringResources.GetString(17111), new object[] { serialNumber });

                    var model = versionConfirm.Request.m_integriti_model;

                    // GENERAL panels skip the model check; any other model must equal this build's
                    // software model, and the error names both editions.
                    if (model != IXLAVO.Integriti.IntegritiPlatformDefinitions.INTEGRITI_SOFTWARE_MODEL_T.GENERAL) {
                        if (model != PacketBuilder.GetSoftwareModel()) {
                            var requiredEdition =
                                EnumMapper.ConvertEnumStrict<IXLAVO.Integriti.DbObjects.IntegritiCTProgramming.ProductEdition>(
                                    PacketBuilder.GetSoftwareModel());

                            var panelEdition =
                                EnumMapper.ConvertEnumStrict<IXLAVO.Integriti.DbObjects.IntegritiCTProgramming.ProductEdition>(model);

                            throw new IXLAVO.Integriti.ControllerException(
                                string.Format(
                                    StringResources.GetString(17249),
                                    requiredEdition.ToString(), serialNumber, panelEdition.ToString()));
                        }
                    }

                    // The confirm request echoes the panel's negotiated fields and uses the
                    // panel's sequence number as its token.
                    var request = BuildRequest(sequence, controller, versionConfirm);

                    var packet = new PacketBuilder(
                        IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_PATH_TYPES_T.TCP_UDP, settings);

                    packet.TryAddBlock(new Frame(request));

                    // The random nonce goes in the outgoing packet's sequence number and must come
                    // back as the reply's token, tying the reply to this confirm.
                    var nonce = CreateNonce();
                    packet.SequenceNumber = nonce;
                    packet.PacketType = IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.CONFIRM;

                    var outgoing = packet.GetEnvelope();

                    // Timing covers writing the confirm through dequeuing the reply, and becomes
                    // the connection's initial latency.
                    var stopwatch = System.Diagnostics.Stopwatch.StartNew();

                    channel.WriteFrame(outgoing, serialNumber.ToString());

                    IXLAVO.Logging.Log.WriteNamed(IXLAVO.Logging.LogLevel.Trace,
                        StringResources.GetString(16672),
                        StringResources.GetString(17537), new object[] { serialNumber });

                    packets.Add(new ReceivedPacket(System.DateTime.UtcNow, outgoing, packet));

                    // The reply wait always uses DefaultTimeout, not the caller's timeout.
                    var reply = channel.DequeueFrame(address, DefaultTimeout);

                    stopwatch.Stop();

                    if (reply == null) {
                        // A new controller is persisted before the timeout exception, so a panel
                        // that stops answering still leaves a stored record.
                        if (controller.IsNew())
                            RefreshController(channel, session, controller);

                        throw new IXLAVO.Integriti.ControllerException(
                            string.Format(StringResources.GetString(17699) + description));
                    }

                    // The reply's header packet type is checked before any decoding is attempted.
                    if (reply.Header.PacketType !=
                        IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.SET_CONTR_MODEL)
                        throw new IXLAVO.Integriti.ControllerException(
                            string.Format(StringResources.GetString(17778) + description));

                    // A fresh decoder with the same settings decodes the reply, so the count check
                    // below applies to the reply alone.
                    reader = new PacketDecoder(serialNumber.ToString(), settings);

                    if (!reader.TryDecodeResponse(reply))
                        throw new IXLAVO.Integriti.ControllerException(
                            string.Format(StringResources.GetString(17857) + description));

                    if (reader.ObjectsInDataStore.Count != 1)
                        throw new IXLAVO.Integriti.ControllerException(
                            string.Format(StringResources.GetString(17936) + description));

                    IXLAVO.Logging.Log.WriteNamed(IXLAVO.Logging.LogLevel.Trace,
                        StringResources.GetString(16672),
                        StringResources.GetString(18015), new object[] { serialNumber });

                    packets.Add(new ReceivedPacket(reply, reader));

                    var modelConfirm = (ConnectionRequest) ProtocolMessage.Create(reader.ObjectsInDataStore[0], null);

                    if (modelConfirm.Token != nonce)
                        throw new IXLAVO.Integriti.ControllerException(
                            string.Format(StringResources.GetString(18167) + description));

                    // The panel must advance its sequence by exactly one between the request and
                    // the reply.
                    if (sequence + 1 != reader.FileHeader.SequenceNumber)
                        throw new IXLAVO.Integriti.ControllerException(
                            string.Format(StringResources.GetString(18246) + description));

                    // A new controller is saved only here after a full handshake; the version
                    // check then runs on its stored serial number, and with the base
                    // IsVersionSupported every new controller is rejected.
                    if (controller.IsNew()) {
                        controller = RefreshController(channel, session, controller);

                        if (!IsVersionSupported(controller.SerialNumber))
                            throw new IXLAVO.Integriti.ControllerException(
                                string.Format(StringResources.GetString(18325), controller.SerialNumber));
                    }

                    // Hardware type is derived from the device info in the reply; Unknown, and any
                    // type outside the license's product type, is refused with an event and an
                    // exception.
                    var hardwareType = EnumMapper.GetControllerHardwareType(modelConfirm.Request.m_device_info);

                    if (hardwareType == IXLAVO.Integriti.DbObjects.Controller.ControllerHardwareTypes.Unknown) {
                        string message = string.Format(
                            StringResources.GetString(18422), controller.Name,
                            controller.SerialNumber, (int) modelConfirm.Request.m_device_info.DeviceType);

                        ControllerCoordinator.Instance.GenerateControllerEvent(
                            IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ct_Approved, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Generic, System.DateTime.UtcNow,
                            controller,
                            message);

                        throw new IXLAVO.Integriti.ControllerException(message);
                    }

                    var license = ControllerCoordinator.Instance.LicenseManager;

                    if (!license.GetControllerHardwareTypes(license.ProductType).Contains(hardwareType)) {
                        var message = string.Format(
                            StringResources.GetString(18622), controller.Name, controller.SerialNumber,
                            hardwareType.ToString());

                        ControllerCoordinator.Instance.GenerateControllerEvent(
                            IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ct_Approved, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Generic, System.DateTime.UtcNow,
                            controller,
                            message);

                        throw new IXLAVO.Integriti.ControllerException(message);
                    }

                    // The record is saved only when the hardware type or device info text differs
                    // from the stored values, so unchanged reconnects cause no write.
                    if (hardwareType != controller.HardwareType ||
                        controller.DeviceInfo != modelConfirm.Request.m_device_info.ToString()) {
                        controller.HardwareType = hardwareType;
                        controller.DeviceInfo = modelConfirm.Request.m_device_info.ToString();
                        session.Save(controller);
                    }

                    string reason;
                    // Reservation is the last check that can fail, and its reason text is carried
                    // into the event and the exception.
                    if (!license.TryReserveController(controller.ID, out reason)) {
                        var message = string.Format(
                            StringResources.GetString(18816), controller.Name,
                            controller.SerialNumber, reason);

                        ControllerCoordinator.Instance.GenerateControllerEvent(
                            IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ct_Approved, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Generic, System.DateTime.UtcNow,
                            controller, message);

                        throw new IXLAVO.Integriti.ControllerException(message);
                    }

                    // The connection receives the controller, the shared crypto settings, the
                    // channel and the three recorded packets.
                    var connection = new ControllerConnection3(controller, settings, channel, packets);
                    connection.UpdateLatency(stopwatch.Elapsed);

                    IXLAVO.Logging.Log.WriteNamed(IXLAVO.Logging.LogLevel.Trace,
                        StringResources.GetString(16672),
                        StringResources.GetString(18941), new object[] { controller.Name, serialNumber, (int) connection.Latency.TotalMilliseconds });

                    return connection;
                } catch (System.Exception ex) {
                    IXLAVO.Logging.Log.WriteExceptionNamed(IXLAVO.Logging.LogLevel.Error,
                        StringResources.GetString(16672), ex, StringResources.GetString(19137),
                        new object[] { serialNumber });

                    throw;
                }
            }
        }

        protected virtual bool IsVersionSupported(string version) {
            // The base rejects every value, so derived classes must override it to accept newly
            // created controllers; the argument passed is the controller's serial number string.
            return false;
        }

        private static uint CreateNonce() {
            // Four random bytes become a uint; masking with 0x7FFFFFFF clears the top bit, so the
            // nonce lies in 0 to 2147483647, e.g. 0xFFFFFFFF becomes 0x7FFFFFFF.
            var bytes = new byte[4];

            using (var generator = System.Security.Cryptography.RandomNumberGenerator.Create())
                generator.GetBytes(bytes);

            return System.BitConverter.ToUInt32(bytes, 0) & 0x7FFFFFFF;
        }

        private static IXLAVO.Integriti.DbObjects.Controller RefreshController(ChannelBase channel,
            IXLAVO.ORM.ISession session,
            IXLAVO.Integriti.DbObjects.Controller controller) {
            // Re-reads by serial number so that an already stored record is used instead of the
            // in-memory one; the passed controller is used only when no row matches.
            var existing = session.CreateQuery<IXLAVO.Integriti.DbObjects.Controller>().Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(15861), (object) controller.SerialNumber))
                .FirstResult();

            existing = existing == null ? controller : existing;

            var result = existing;

            // Only an unsaved controller is placed into the first Partition found when
            // partitioning is enabled, then saved; a stored one is returned unchanged.
            if (result.IsNew()) {
                if (PartitionSettings.IsEnabled()) {
                    var partition = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Partition>()
                        .FirstOrDefault();

                    if (partition != null)
                        result.Group = partition;
                }

                session.Save(result);
            }

            // State tracking is ensured for the controller ID and serial number with the channel's
            // display name, whether or not the controller was just saved.
            ControllerStateHelper.GetOrCreateState(result.ID, result.SerialNumber,
                new ControllerStateHelper.ChannelState(channel.DisplayName, null), false, false);

            return result;
        }

        protected virtual IXLAVO.Integriti.DbObjects.Controller CreateController(IXLAVO.ORM.ISession session,
            IXLAVO.Integriti.IntegritiPlatformDefinitions.PanelSerialNumber serialNumber,
            IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_PATH_TYPES_T pathType) {
            var controller =
                ControllerFactory.Create(session,
                    MessageStatus.Default, IXLAVO.Integriti.DbObjects.ControllerType.Controller) as
                    IXLAVO.Integriti.DbObjects.Controller;

            controller.Group = IXLAVO.Integriti.DbObjects.NavigationGroup.DummySite<IXLAVO.Integriti.DbObjects.SiteKeyword>(1);
            controller.SerialNumber = serialNumber.ToString();
            controller.Name = string.Format(
                StringResources.GetString(19244), controller.SerialNumber);

            // A nonzero value under this registry name creates DialIn controllers; the default 0
            // gives Standalone, and FindController refuses a stored Standalone controller on later
            // connections.
            if ((int) Singletons.RegistryPaths.GetValue(Microsoft.Win32.Registry.LocalMachine, Singletons.RegistryPaths.IntegritiBasePath, StringResources.GetString(19287), (object) 0) != 0)
                controller.ConnectionMode = IXLAVO.Integriti.DbObjects.Controller.ConnectionModes.DialIn;
            else
                controller.ConnectionMode = IXLAVO.Integriti.DbObjects.Controller.ConnectionModes.Standalone;

            // The primary connection type mirrors the path type of the channel the panel arrived
            // on.
            controller.PrimaryConnectionType = EnumMapper.ConvertEnumStrict<IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes>(pathType);

            return controller;
        }

        protected static ConnectionRequest BuildRequest(uint token,
            IXLAVO.Integriti.DbObjects.Controller controller,
            ConnectionRequest template) {
            // Copies the header and negotiated fields from the panel's request, overriding only
            // the token, the controller's stored address and number, and the license code.
            return new ConnectionRequest(template.Header) {
                Token = token,
                ProtocolVersion = template.ProtocolVersion,
                Flags = template.Flags,
                Capabilities = template.Capabilities,
                ControllerAddress = (uint) controller.Address,
                ControllerNumber = (uint) controller.Number,
                Options = template.Options,
                LicenseCode = LicenseService.Instance.GetLicenseCode()
            };
        }
    }
}
