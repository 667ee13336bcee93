/*
 * Keeps the communication service handlers that should run on this machine, creating each one from
 * its database row and stored settings and moving it between a checking map and an active map. New
 * or failed handlers wait in the checking map; a periodic pass promotes those that report
 * connected, keeps enabled but disconnected ones for the next pass, and drops disabled ones. A
 * second timer finds unfinished messages owned by active message gateways and resends them or
 * marks them failed, following each gateway's retry settings. Configuration change messages from
 * the server connection rebuild, remove or refresh handlers on background tasks, and handler
 * status events update per-server status rows and warnings. Initialize must run before Current is
 * used; it builds the instance, loads handlers, starts both timers and subscribes to messages.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using Action = System.Action;

namespace Singletons
{
    public class CommunicationServiceManager : IDisposable
    {
        public void Dispose()
        {
            dispose();
        }

        #region Singleton
        /// <summary>
        /// Null until Initialize runs; later calls to Initialize replace it with a new instance.
        /// </summary>
        public static CommunicationServiceManager Current { get; private set; }
        public static void Initialize(IStorageSource source)
        {
            // Current is assigned before init runs, so during init it already refers to the new,
            // partly set-up instance.
            Current = new CommunicationServiceManager();
            Current.init(source);
        }
        #endregion

        #region Variables
        IStorageSource _controller;
        /// <summary>
        /// The database connection taken from the storage source; every session, query and message
        /// subscription in this class goes through it.
        /// </summary>
        DatabaseManager serverConnection;
        /// <summary>
        /// Active handlers keyed by service ID. A handler only lands here from
        /// retryCheckingInstances, once it reports connected.
        /// </summary>
        ConcurrentDictionary<Guid, ICommunicationService> _instances = new ConcurrentDictionary<Guid, ICommunicationService>();
        /// <summary>
        /// Handlers that are started but not yet confirmed connected, plus active ones moved back
        /// after an error. retryCheckingInstances drains it on each pass.
        /// </summary>
        ConcurrentDictionary<Guid, ICommunicationService> _checkingInstances = new ConcurrentDictionary<Guid, ICommunicationService>();

        /// <summary>
        /// Drives checkHandlerRestarts. init sets its first run, and handleCommunicationMessageData
        /// brings it forward when message data changes.
        /// </summary>
        IXLAVO.Util.NonReEntrantTimer _timer;

        /// <summary>
        /// Drives the retry pass over the checking map. RetryNow, queueServiceForRetry and
        /// configuration loads reschedule it sooner than its regular period.
        /// </summary>
        IXLAVO.Util.NonReEntrantTimer _servicesStatusTimer;
        #endregion

        public IStorageSource Settings
        {
            get { return _controller; }
        }

        #region Methods
        /// <summary>
        /// Reads only the active map, so handlers still in the checking map are not returned, even
        /// ones that are already started.
        /// </summary>
        public IEnumerable<T> GetServicesOfType<T>() where T : ICommunicationService
        {
            return _instances.Values.Where(s => s is T).Cast<T>();
        }

        void init(IStorageSource source)
        {
            _controller = source;
            serverConnection = source.Current;

            using (var session = serverConnection.GetSession())
            {
                // Loads only rows assigned to this machine whose run mode is not AllServers.
                // shouldRunServiceForThisServer then also skips disabled ones and records a
                // Stopped state for them.
                var services = session.CreateLinqQuery<CommunicationService>().Where(o => o.RunMode != CommsServiceRunMode.AllServers && o.Server != null && o.Server.ID == MachineSettings.MachineId).ToList();
                foreach (var s in services)
                {
                    // Each row gets its own try block, so one row whose handler fails to build
                    // doesn't stop the others from loading.
                    try
                    {
                        if (!shouldRunServiceForThisServer(s, MachineSettings.MachineId))
                            continue;

                        var handler = createHandler(s);
                        // Handlers start in the checking map, not the active one; a retry pass
                        // promotes them once they report connected.
                        if (handler != null)
                            _checkingInstances[s.ID] = handler;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.WARNING, ex, "Error creating communication service handler");
                    }
                }
            }
            _timer = new NonReEntrantTimer(checkHandlerRestarts, "CheckRestartTimer", null, -1);
            _timer.ChangeDueTime(60000);
            _servicesStatusTimer = new NonReEntrantTimer(updateCommunicationServicesStatus, "UpdateCommServicesStatus", null, -1);
            // A due time of -1 with a period of 300000. Sooner passes come from the calls that
            // reschedule this timer.
            _servicesStatusTimer.Change(-1, 300000);
            // Subscribes last, after both timers exist, because the change handlers reschedule
            // those timers.
            serverConnection.MessagingServices.MessageReceived += onCommunicationConfigurationChanged;
        }

        /// <summary>
        /// Runs a retry pass right away.
        /// </summary>
        public void RetryNow()
        {
            // Goes through updateCommunicationServicesStatus, the same callback that the periodic
            // check uses.
            _servicesStatusTimer.ChangeDueTime(0);
        }

        public void StopAllServices()
        {
            foreach (var service in _instances.Values)
            {
                // Each service is reset and disposed on its own task, so a slow or throwing
                // service doesn't hold up the rest. The method returns without waiting, and the
                // services stay in the active map.
                Action stop = delegate
                {
                    try
                    {
                        service.Reset();
                        service.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.WARNING, ex, ResourceStrings.FromMilliseconds(282605));
                    }
                };
                Task.Factory.StartNew(stop);
            }
        }

        /// <summary>
        /// Moves an active handler that reported an error back into the checking map. Disabled
        /// handlers are left alone. Every enabled handler is reset, even when the move then doesn't
        /// happen because it isn't active, is already being checked, or fails its license check.
        /// </summary>
        void queueServiceForRetry(ICommunicationService service)
        {
            if (!service.IsEnabled)
                return;

            service.Reset();

            if (!_instances.ContainsKey(service.Id) || _checkingInstances.ContainsKey(service.Id) || !service.CheckLicense())
                return;

            ICommunicationService removed;
            _instances.TryRemove(service.Id, out removed);
            _checkingInstances[service.Id] = service;
            // Brings the next retry pass forward to a due time of 10000 while keeping the 300000
            // period.
            _servicesStatusTimer.Change(10000, 300000);
        }

        void updateCommunicationServicesStatus(object state)
        {
            retryCheckingInstances();
        }

        /// <summary>
        /// One pass over the checking map. Per handler: connected goes to the active map; not
        /// connected but enabled is reset and put back for the next pass; disabled is reset and
        /// dropped from both maps.
        /// </summary>
        void retryCheckingInstances()
        {
            Log.Write(LogLevel.INFORMATION, ResourceStrings.FromMilliseconds(128161));

            ICommunicationService service;
            // The keys are copied with ToList first because entries are removed and re-added
            // during the loop.
            foreach (Guid id in _checkingInstances.Keys.ToList())
            {
                Log.Write(LogLevel.TRACE, ResourceStrings.FromMilliseconds(128210), id.ToString());
                try
                {
                    Log.Write(LogLevel.TRACE, ResourceStrings.FromMilliseconds(128267), id.ToString());
                    // TryRemove fails when stopService took the entry between the key snapshot and
                    // this point; that ID is then skipped.
                    if (!_checkingInstances.TryRemove(id, out service))
                        continue;

                    if (service.IsConnected())
                    {
                        // If the active map already holds an entry for this ID, the newcomer is
                        // only reset and is dropped.
                        if (!_instances.TryAdd(service.Id, service))
                            service.Reset();
                    }
                    else if (service.IsEnabled)
                    {
                        service.Reset();
                        // Re-added under the same ID so the next pass checks it again.
                        _checkingInstances.TryAdd(id, service);
                    }
                    else
                    {
                        service.Reset();
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.WARNING, ex, ResourceStrings.FromMilliseconds(128346));
                }
            }
        }

        void checkHandlerRestarts(object state)
        {
            try
            {
                // Only active handlers that are message gateways take part; with none, the
                // database isn't queried at all.
                List<Guid> itemIds = _instances.Where(kvp => kvp.Value is IMessageGateway).Select(kvp => kvp.Key).ToList();
                if (!itemIds.Any())
                    return;
                using (var session = serverConnection.GetSession())
                {
                    // Selects messages for those gateways whose status is neither Sent nor Failed
                    // and whose resource-keyed date field is earlier than now, in ascending order
                    // of another resource-keyed field. Each one goes through
                    // restartCommunicationService in this same session.
                    var communicationMessages = session.CreateQuery<CommunicationMessage>()
                        .Where(IXLAVO.ORM.Filter.And(new FilterExpression[]
                        {
                            IXLAVO.ORM.Filter.AnyOf(ResourceStrings.FromMilliseconds(128423), itemIds),
                            IXLAVO.ORM.Filter.DoesNotEqual(ResourceStrings.FromMilliseconds(54560), CommunicationMessageStatus.Sent),
                            IXLAVO.ORM.Filter.DoesNotEqual(ResourceStrings.FromMilliseconds(54560), CommunicationMessageStatus.Failed),
                            IXLAVO.ORM.Filter.Less(ResourceStrings.FromMilliseconds(128446), DateTime.UtcNow)
                        }))
                        .OrderBy(ResourceStrings.FromMilliseconds(3385), SortOrder.Ascending)
                        .List();
                    foreach (var communicationMessage in communicationMessages)
                    {
                        restartCommunicationService(communicationMessage, session);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole pass; messages not yet handled in this pass are
                // left as they are.
                Log.WriteException(LogLevel.ERROR, ex, ResourceStrings.FromMilliseconds(128465));
            }
        }

        /// <summary>
        /// Returns without changes when the message's sender isn't an active handler, isn't a
        /// gateway, or has no settings.
        /// </summary>
        void restartCommunicationService(CommunicationMessage dbItem, ISession session)
        {
            ICommunicationService handler;

            if (!_instances.TryGetValue(dbItem.SenderToUse.ID, out handler))
                return;

            IMessageGateway managedHandler = handler as IMessageGateway;
            if (managedHandler == null)
                return;

            var settings = managedHandler.GetSettings();
            if (settings == null)
                return;

            DateTime now = DateTime.UtcNow;

            // Marks the message failed once its retry time is older than StopRetryAfter minutes
            // minus half a minute. Example: StopRetryAfter 60 at 12:00 gives a cutoff of 11:00:30,
            // so a retry time of 10:59 fails and 11:10 is retried.
            if (dbItem.RetryTime < now.AddMinutes(-settings.StopRetryAfter + 0.5))
            {
                dbItem.Status = CommunicationMessageStatus.Failed;
                updateEmailMessage(dbItem);
                session.Save(dbItem);
                return;
            }

            // The new retry time and count are saved before the send attempt, so they persist
            // whether or not the handler is On. Example: RetryRate 5 at 12:00 gives 12:05.
            dbItem.RetryTime = DateTime.UtcNow.AddMinutes(settings.RetryRate);

            dbItem.RetryCount = dbItem.RetryCount + 1;
            session.Save(dbItem);

            // Only a handler whose Status is On gets the message; otherwise only a debug line is
            // written, and the message waits for a later pass.
            if (handler.Status == Level2.On)
            {
                managedHandler.SendMessage(dbItem);
                return;
            }

            Log.Write(LogLevel.DEBUG, string.Format(ResourceStrings.FromMilliseconds(128556), dbItem.Destination, (byte)handler.Status, dbItem.RetryCount, dbItem.CreationDate.ToString()));
        }

        #region Handle config changes

        void onCommunicationConfigurationChanged(object sender, MessageReceivedEventArgs e)
        {
            // The two type checks run independently; a message that matches neither is ignored.
            DataChangedMessage baseMessage = e.Message as DataChangedMessage;
            if (baseMessage != null)
            {
                applyCommunicationServicesChange(baseMessage);
            }
            RestartCommunicationHandlerMessage msg = e.Message as RestartCommunicationHandlerMessage;
            if (msg != null)
            {
                restartCommunicationServicesFromMessage(msg);
            }
        }

        /// <summary>
        /// A single notification can enter more than one branch if its entity type derives from
        /// several of these types.
        /// </summary>
        void applyCommunicationServicesChange(DataChangedMessage notification)
        {
            if (typeof(LicenseKeyData).IsAssignableFrom(notification.EntityType))
            {
                // A license change refreshes every active handler, each on its own task; handlers
                // in the checking map are not refreshed.
                foreach (var instance in _instances.Values)
                {
                    Action s = delegate { instance.Refresh(); };
                    Task.Factory.StartNew(s);
                }
            }

            // A change to message data only brings the restart check forward; the query in
            // checkHandlerRestarts does the work.
            if (typeof(CommunicationMessage).IsAssignableFrom(notification.EntityType))
            {
                handleCommunicationMessageData(notification);
            }

            if (typeof(CommunicationService).IsAssignableFrom(notification.EntityType))
            {
                switch (notification.ChangeType)
                {
                    case IXLAVO.ORM.ChangeType.Create:
                    case IXLAVO.ORM.ChangeType.Update:
                        {
                            // Create and Update share one path: any existing handler for each
                            // identity is stopped and a fresh one is built. OfType drops
                            // identities that aren't Guids.
                            Action starter3 = delegate
                            {
                                loadCommunicationServicesFromMessageData(notification.Identities.OfType<Guid>());
                            };
                            Task.Factory.StartNew(starter3);
                        }
                        break;
                    case IXLAVO.ORM.ChangeType.Delete:
                        {
                            // Delete stops the handlers on a background task; stopServiceById
                            // casts each identity to Guid.
                            Action starter4 = delegate
                            {
                                cleareCommunicationServices(notification);
                            };
                            Task.Factory.StartNew(starter4);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        void restartCommunicationServicesFromMessage(RestartCommunicationHandlerMessage msg)
        {
            // Rebuilds the single handler named by the message on a background task, using the
            // same path as a configuration update.
            Action starter = delegate
            {
                List<Guid> ids = new List<Guid>();
                ids.Add(msg.CommunicationHandlerId);
                loadCommunicationServicesFromMessageData(ids);
            };
            Task.Factory.StartNew(starter);
        }

        private void handleCommunicationMessageData(DataChangedMessage notification)
        {
            _timer.ChangeDueTime(0);
        }

        /// <summary>
        /// For each ID the old handler is stopped first, even when the row no longer qualifies to
        /// run here, so a service moved to another server or disabled ends up stopped. A new
        /// handler goes into the checking map; if at least one was created, the retry pass is
        /// scheduled at once.
        /// </summary>
        void loadCommunicationServicesFromMessageData(IEnumerable<Guid> idCollection)
        {
            Log.Write(LogLevel.TRACE, "Received communication services configuration change information");
            bool restart = false;

            foreach (Guid serviceId in idCollection)
            {
                Log.Write(LogLevel.TRACE, "Configuration change ID is {0}", serviceId.ToString());
                stopService(serviceId);

                ICommunicationService newHandler;
                using (var session = serverConnection.GetSession())
                {
                    CommunicationService dbItem = session.GetObject<CommunicationService>(serviceId);

                    // continue leaves the using block, so the session is still disposed.
                    if (!this.shouldRunServiceForThisServer(dbItem, MachineSettings.MachineId))
                        continue;

                    newHandler = createHandler(dbItem);
                }

                if (newHandler != null)
                {
                    _checkingInstances[serviceId] = newHandler;
                    restart = true;
                }
            }

            if (restart)
            {
                _servicesStatusTimer.ChangeDueTime(0);
            }
        }

        void cleareCommunicationServices(DataChangedMessage notification)
        {
            notification.Identities.ForEach(stopServiceById);
        }

        /// <summary>
        /// A service with no server or with run mode AllServers counts as running here; otherwise
        /// its server ID must equal serverId. Example: a service tied to another server gives
        /// false, and an AllServers service that isn't disabled gives true.
        /// </summary>
        bool shouldRunServiceForThisServer(CommunicationService service, Guid serverId)
        {
            bool runsHere;
            if (service.Server != null && service.RunMode != CommsServiceRunMode.AllServers)
                runsHere = service.Server.ID == serverId;
            else
                runsHere = true;

            // A disabled service that would run here has its state recorded as Stopped, which
            // clears its connection warning in UpdateCommunicationServiceRunningState.
            if (runsHere && service.RunMode == CommsServiceRunMode.Disabled)
            {
                UpdateCommunicationServiceRunningState(service.ID, RunningStates.Stopped, TS.Translate(ResourceStrings.FromMilliseconds(18567)));
            }

            // & on two bools gives the same result as && here, since both operands are already
            // computed.
            return !(service.RunMode == CommsServiceRunMode.Disabled) & runsHere;
        }

        /// <summary>
        /// The handler is reset and disposed whether it is active or sitting in the checking map.
        /// </summary>
        void stopService(Guid id)
        {
            ICommunicationService removed;
            // An ID that is in neither map does nothing beyond this trace line.
            Log.Write(LogLevel.TRACE, "stopService {0}", id.ToString());

            if (_instances.TryRemove(id, out removed))
            {
                removed.Reset();
                removed.Dispose();
                Log.Write(LogLevel.TRACE, "Disposed {0}", id.ToString());
            }

            if (_checkingInstances.TryRemove(id, out removed))
            {
                removed.Reset();
                removed.Dispose();
            }
        }

        /// <summary>
        /// Takes object to match the identity list's ForEach. The unboxing cast throws if an
        /// identity isn't a Guid.
        /// </summary>
        void stopServiceById(object id)
        {
            stopService((Guid)id);
        }

        /// <summary>
        /// Returns a started handler, or null when the settings can't be read or have a type with
        /// no handler. Callers choose which map it goes into; this method adds it to neither.
        /// </summary>
        private ICommunicationService createHandler(CommunicationService dbItem)
        {
            string settingsString = dbItem.XmlSenderSettings;
            CommunicationServiceSettings settings = null;

            try
            {
                settings = SerializeHelper.DeserializeItem<CommunicationServiceSettings>(settingsString);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Unable to load service '{0}' from settings data '{1}'", new object[] { dbItem.Name, dbItem.ID, });
            }

            // A failed deserialization is recorded as an Error state. An unrecognised settings
            // type later returns null with no state update.
            if (settings == null)
            {
                UpdateCommunicationServiceRunningState(dbItem.ID, RunningStates.Error, TS.Translate(ResourceStrings.FromMilliseconds(129159)));
                return null;
            }

            // The ID, name and enabled flag come from the database row and override whatever the
            // serialized settings held.
            settings.ID = dbItem.ID;
            settings.Name = dbItem.Name;
            settings.Enabled = dbItem.RunMode != CommsServiceRunMode.Disabled;
            loadSettingsReferences(settings);

            ICommunicationService newHandler = null;

            // The first matching type wins, so a settings class derived from another must be
            // tested above its base class.
            if (settings is EmailServiceSettings)
                newHandler = new SmtpEmailService();
            else if (settings is TextMessageServiceSettings)
                newHandler = new ClickatellMessageService();
            else if (settings is MessageMediaTextMessageServiceSettings)
                newHandler = new MessageMediaSmsService();
            else if (settings is ReviewReceiverServiceSettings)
                newHandler = new ReviewReceiverHost();
            else if (settings is ReviewSenderServiceSettings)
                newHandler = new ReviewSenderService();
            else if (settings is XMLWebServiceServiceSettings)
                newHandler = new WebServiceListener();
            else if (settings is RestApiServiceSettings)
                newHandler = new RestApiServiceHost();
            else if (settings is DUIMServiceSettings)
                newHandler = new CsvImportService();
            else if (settings is PagerServiceSettings)
                newHandler = new PagerCommunicationService();
            else if (settings is global::IXLAVO.Integriti.Common.Communication.ActiveDirectorySettings)
                newHandler = new ActiveDirectoryUserSyncService();
            else if (settings is SchindlerLiftIntegrationServiceSettings)
                newHandler = new SchindlerLiftService2();
            else if (settings is SchindlerPORTIntegrationServiceSettings)
                newHandler = new SchindlerLiftService();
            else if (settings is SmartPhoneXMLServiceSettings)
                newHandler = new SmartPhoneXmlService();
            else if (settings is WebInterfaceServiceSettings)
                newHandler = new WebInterfaceService();
            else if (settings is SNMPTrapReceiverServiceSettings)
                newHandler = new SnmpTrapReceiverService();
            else if (settings is IPXmitServiceSettings)
                newHandler = new PXmitMessagingService();
            else if (settings is EkoTekListenerSettings)
                newHandler = new EkoTekListenerService();
            else if (settings is CloudCredentialServiceSettings)
                newHandler = new CloudCommunicationService();
            else if (settings is ModbusTcpSlaveServiceSettings)
                newHandler = new ModbusTcpSlaveService();
            else if (settings is VeldadexElevatorIntegrationServiceSettings)
                newHandler = new VeldadexElevatorService();
            else if (settings is SkytunnelWebRequestForwarderSettings)
                newHandler = new SkytunnelWebRequestForwarder();
            else if (settings is SkycommandshipServiceSettings)
                newHandler = new SkycommandshipCommunicationService();
            else if (settings is Veldadex1KElevatorIntegrationServiceSettings)
                newHandler = new VeldadexElevatorService2();
            else
                return null;

            // The events below are wired only after Start, so events raised synchronously during
            // Start don't reach this manager.
            newHandler.Start(settings, serverConnection);

            var setupAlarm = newHandler.GetSecurityWarning();

            if (setupAlarm != null)
            {
                // The handler's own warning is tied to the database row and labelled with the
                // service name before it is cached.
                setupAlarm.AffectedCommunicationHandler = dbItem;
                setupAlarm.Text = dbItem.Name;
                WarningCache.Instance.AddOrUpdateWarning(setupAlarm);
            }
            else
            {
                // With no warning returned, any platform licensing warning already set for this
                // handler is cleared.
                WarningCache warningCache = WarningCache.Instance;
                SystemSecurityWarning setupWarning = new SystemSecurityWarning(WarningType.PlatformLicensing);
                setupWarning.AffectedCommunicationHandler = dbItem;
                warningCache.ClearWarnings(setupWarning);
            }

            newHandler.StatusChanged += NewHandler_DiagnosticHelper;
            newHandler.ErrorOccurred += NewHandler_ExceptionNotice;

            // Gateways also report the status of the messages they send, which
            // ManagedHandlerOnCommunicationQueued stores.
            var managedHandler = newHandler as IMessageGateway;
            if (managedHandler != null)
            {
                managedHandler.MessageReceived += ManagedHandlerOnCommunicationQueued;
            }

            return newHandler;
        }

        /// <summary>
        /// Replaces serialized references with objects loaded by ID: the import settings for CSV
        /// import services, and the operator for XML web service and REST API services. Each load
        /// uses its own short session, and a null reference leaves the field untouched.
        /// </summary>
        private void loadSettingsReferences(CommunicationServiceSettings settings)
        {
            DUIMServiceSettings importSettings = settings as DUIMServiceSettings;
            if (importSettings != null && importSettings.CSVImportSettingsSerialized != null)
            {
                using (var session = serverConnection.GetSession())
                {
                    importSettings.CSVImportSettings = session.GetObject<ImportSettingsCSV>(importSettings.CSVImportSettingsSerialized.ID);
                }
            }

            XMLWebServiceServiceSettings webServiceSettings = settings as XMLWebServiceServiceSettings;
            if (webServiceSettings != null && webServiceSettings.OperatorSerialized != null)
            {
                using (var session = serverConnection.GetSession())
                {
                    webServiceSettings.Operator = session.GetObject<Operator>(webServiceSettings.OperatorSerialized.ID);
                }
            }

            RestApiServiceSettings restApiSettings = settings as RestApiServiceSettings;
            if (restApiSettings != null && restApiSettings.OperatorSerialized != null)
            {
                using (var session = serverConnection.GetSession())
                {
                    restApiSettings.Operator = session.GetObject<Operator>(restApiSettings.OperatorSerialized.ID);
                }
            }
        }

        private void NewHandler_ExceptionNotice(object sender, ServiceDataEventArgs e)
        {
            // Stores the handler's service data on this machine's status entry. If the service row
            // no longer exists, nothing is saved.
            using (var session = serverConnection.GetSession())
            {
                var serverStatus = GetCommunicationServiceServerStatus(session, e.ServiceId);
                if (serverStatus == null)
                    return;

                serverStatus.ServiceStatus.ServiceData = e.ServiceData;
                session.Save(serverStatus.ServiceStatus);
            }
        }

        void UpdateCommunicationServiceRunningState(Guid servicesId, RunningStates serviceState, string errorMessage = null)
        {
            using (var session = serverConnection.GetSession())
            {
                // A service row that no longer exists makes this a no-op, with no status saved and
                // no warning changed.
                var dbItem = session.GetObject<CommunicationService>(servicesId);

                if (dbItem == null)
                    return;

                if (dbItem.Status == null)
                    dbItem.Status = new CommunicationServiceStatus(dbItem);

                // Each service keeps one status entry per server; the entry for this machine is
                // created on first use.
                var status = dbItem.Status.ServerStatuses.FirstOrDefault(o => o.Server != null && o.Server.ID == MachineSettings.MachineId);

                if (status == null)
                {
                    status = new CommunicationServiceServerStatus(dbItem.Status, new ServerInstance(MachineSettings.MachineId));
                    dbItem.Status.ServerStatuses.Add(status);
                }

                status.RunningState = serviceState;
                // The status text is the state name, with the resource separator and the message
                // appended when the message isn't blank; for example, Error with "timeout" gives
                // "Error", the separator, then "timeout".
                status.Status = string.Concat(serviceState.ToString(), string.IsNullOrWhiteSpace(errorMessage) ? "" : string.Concat(ResourceStrings.FromMilliseconds(127922), errorMessage));

                session.Save(dbItem.Status);
                // Any state other than Running adds or updates a connection error warning unless
                // the service is disabled. Running, and any state of a disabled service, clear
                // that warning instead.
                if ((serviceState != RunningStates.Running))
                {
                    if (dbItem.RunMode != CommsServiceRunMode.Disabled)
                    {
                        WarningCache warningCache = WarningCache.Instance;
                        IntegrationWarning runWarning = new IntegrationWarning(dbItem, WarningType.PlatformConnectionError);
                        runWarning.Text = TS.TranslateFS(ResourceStrings.FromMilliseconds(20715), new object[] { dbItem.Name });
                        runWarning.Details = TS.TranslateFS(ResourceStrings.FromMilliseconds(129218), new object[] { Misc.Description(dbItem.HandlerType), dbItem.Name, errorMessage });
                        warningCache.AddOrUpdateWarning(runWarning);
                        return;
                    }
                }
                WarningCache.Instance.ClearWarnings(new IntegrationWarning(dbItem, WarningType.PlatformConnectionError));
            }
        }

        /// <summary>
        /// Returns this machine's status entry for the service, creating and saving the status and
        /// the entry when they are missing. The status object is looked up by the service's own ID,
        /// so the two share an ID.
        /// </summary>
        CommunicationServiceServerStatus GetCommunicationServiceServerStatus(ISession session, Guid servicesId)
        {
            var serverStatus = session.CreateLinqQuery<CommunicationServiceServerStatus>()
                .Where(o => o.ServiceStatus.ID == servicesId && o.Server.ID == MachineSettings.MachineId)
                .FirstOrDefault();

            if (serverStatus == null)
            {
                var dbItem = session.GetObject<CommunicationService>(servicesId);
                if (dbItem == null)
                    return null;

                var serviceStatus = session.GetObject<CommunicationServiceStatus>(servicesId);
                if (serviceStatus == null)
                    serviceStatus = new CommunicationServiceStatus(dbItem);

                serverStatus = new CommunicationServiceServerStatus(serviceStatus, new ServerInstance(MachineSettings.MachineId));
                serviceStatus.ServerStatuses.Add(serverStatus);
                session.Save(serviceStatus);
            }

            return serverStatus;
        }

        void NewHandler_DiagnosticHelper(object state, ServiceStateEventArgs e)
        {
            ICommunicationService current;
            // Ignores events from a handler that isn't the one currently active under that ID,
            // such as a replaced handler. When no active entry exists, as for a handler still
            // being checked, the event is applied.
            if (_instances.TryGetValue(e.ServiceId, out current) && current != state)
                return;

            UpdateCommunicationServiceRunningState(e.ServiceId, e.State, e.ExtraInfo);

            ICommunicationService handler = state as ICommunicationService;
            // Only an Error state triggers a retry, and queueServiceForRetry acts only on handlers
            // that are in the active map.
            if (handler != null && e.State == RunningStates.Error)
                queueServiceForRetry(handler);
        }

        #endregion

        #region Messages

        /// <summary>
        /// Copies a gateway's report onto the stored message. Failed and Error are logged as
        /// warnings first.
        /// </summary>
        private void ManagedHandlerOnCommunicationQueued(object sender, MessageStatusEventArgs e)
        {
            if (e.Status == CommunicationMessageStatus.Failed || e.Status == CommunicationMessageStatus.Error)
            {
                Log.Write(LogLevel.WARNING, ResourceStrings.FromMilliseconds(129315), e.StatusText);
            }

            using (var session = serverConnection.GetSession())
            {
                CommunicationMessage dm = session.GetObject<CommunicationMessage>(e.MessageId);
                dm.Status = e.Status;
                // A Sent status also stamps the send time, this machine's name and, for email
                // messages, the user domain.
                if (dm.Status == CommunicationMessageStatus.Sent)
                {
                    dm.DateSent = DateTime.UtcNow;
                    dm.SentBy = Environment.MachineName;
                    updateEmailMessage(dm);
                }
                session.Save(dm);
            }
        }

        void updateEmailMessage(CommunicationMessage dbItem)
        {
            EmailCommunicationMessage emailMessage = (dbItem as EmailCommunicationMessage);
            if (emailMessage != null)
            {
                emailMessage.SenderDomain = Environment.UserDomainName;
            }
        }

        /// <summary>
        /// Timers and the message subscription go first. The active handlers are then stopped on
        /// background tasks that Dispose does not wait for.
        /// </summary>
        void dispose()
        {
            _checkingInstances.Clear();
            _servicesStatusTimer.Dispose();
            serverConnection.MessagingServices.MessageReceived -= onCommunicationConfigurationChanged;
            _timer.Dispose();
            StopAllServices();
        }
        #endregion
        #endregion
    }
}
