/*
 * Listens for tab-separated UDP datagrams, parses each into a ServiceMessage, and turns it into
 * tracked reviews, log entries and user location updates. Datagrams are queued under
 * ProcessingLock, and a one-second debounced ProcessMessages drains that queue. It then refreshes
 * the IDTranslator cache for every hardware key in the batch from User, Area and Location custom
 * fields, and dispatches each message by its category. A background thread separately drains
 * ProcessMessageDB, which data-changed notifications for those entity types fill, so the cache
 * follows edits to the custom fields. TryStart must run first, loading the persisted service data
 * and creating the field definitions before the socket opens; Reset unhooks notifications, wakes
 * the thread and closes the socket.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    public class EkoTekListenerService : CommunicationServiceBase
    {
        /// <summary>
        /// Persisted per-service data holding the unassociated repeater and pager fob lists;
        /// LoadKeyIdentifierFromDatabase reads it from the status row's ServiceData text and
        /// SendEkoTekServiceData serializes it back out.
        /// </summary>
        private EkoTekServiceData EkoServiceData;
        private UDPSocket udpSocket;
        /// <summary>
        /// Runs IPPRThread, which keeps looping only while currentState2 is Running.
        /// </summary>
        private Thread ProcessThread;
        /// <summary>
        /// Wakes IPPRThread when a lookup request is queued or when Reset stops the service; being
        /// auto-reset, each Set releases a single wait.
        /// </summary>
        private AutoResetEvent ProcessEvent;
        /// <summary>
        /// Set whenever service data is sent out; the next change notification for this service's
        /// status row clears it and is ignored instead of reloading from the database.
        /// </summary>
        private bool JsonShutdownFlag;
        /// <summary>
        /// Built with a one-second span; every queued datagram calls Debounce on it, which is why
        /// ProcessMessages drains the whole queue instead of one message.
        /// </summary>
        private IXLAVO.Util.ThrottledAction _throttledAction;
        /// <summary>
        /// Guards ProcessMessageUDP between the socket receive callback and ProcessMessages.
        /// </summary>
        private object ProcessingLock = new object();
        /// <summary>
        /// Lookup requests raised by data-changed notifications; IPPRThread drains them and
        /// refreshes the cache for each changed entity.
        /// </summary>
        private Queue<LookupRequest> ProcessMessageDB;
        private Queue<ServiceMessage> ProcessMessageUDP;
        /// <summary>
        /// Maps a hardware key, the hardware number joined to the serial number (hardware "AB" and
        /// serial "12" give "AB12"), to the entities it is assigned to. One entry can carry a user
        /// in UserID/UserName and an area or location in ID/Name at the same time.
        /// </summary>
        private ConcurrentDictionary<string, EntityReference> IDTranslator;
        /// <summary>
        /// One custom field key per entity type: User, Area and Location. The entity's type selects
        /// which KeyName holds its comma-separated hardware keys.
        /// </summary>
        private System.Collections.Generic.List<CustomFieldKey> DescriptionLookups;


        public EkoTekListenerService()
        {
            // Starts unsignalled so IPPRThread blocks until work or a stop request arrives.
            ProcessEvent = new AutoResetEvent(false);
            _throttledAction = new ThrottledAction(TimeSpan.FromSeconds(1));

            ProcessMessageDB = new Queue<LookupRequest>();
            ProcessMessageUDP = new Queue<ServiceMessage>();
            IDTranslator = new ConcurrentDictionary<string, EntityReference>();

            // Area and Location share a display name but use different key names, so each type
            // keeps its own custom field.
            DescriptionLookups = new System.Collections.Generic.List<CustomFieldKey>()
            {

                new CustomFieldKey()
                {
                    Name = Strings.EkoTekUserFob,
                    KeyName = EkoTekListenerSettings.EKOTEK_USER_CF_KEYNAME,
                    Category = ResourceStrings.FromMilliseconds(132070),
                    EntityType = typeof(User),
                },
                new CustomFieldKey()
                {
                    Name = Strings.EkoTekAreaDuress,
                    KeyName = EkoTekListenerSettings.EKOTEK_AREA_CF_KEYNAME,
                    Category = ResourceStrings.FromMilliseconds(132070),
                    EntityType = typeof(Area),
                },
                new CustomFieldKey()
                {
                    Name = Strings.EkoTekAreaDuress,
                    KeyName = EkoTekListenerSettings.EKOTEK_LOCATION_CF_KEYNAME,
                    Category = ResourceStrings.FromMilliseconds(132070),
                    EntityType = typeof(Location),
                },
            };
        }

        /// <summary>
        /// Casts the base class's settings; this throws InvalidCastException if they are of another
        /// type.
        /// </summary>
        private EkoTekListenerSettings Settings { get { return (EkoTekListenerSettings)settings; } }

        /// <summary>
        /// Any exception on the way marks the service Faulted, logs it, raises a Failure state and
        /// returns false, leaving whatever was opened before the failure in place.
        /// </summary>
        protected override bool TryStart()
        {
            try
            {
                // Tears down an earlier run first so a restart does not attach a second receive
                // handler or notification subscription.
                this.Reset();

                // Set before ProcessThread starts, because IPPRThread leaves its loop at once if
                // the state is anything but Running.
                currentState2 = Level2.Running;

                using (var session = context.GetSession())
                {
                    // Loaded before the socket opens so the first datagrams find EkoServiceData
                    // and the three custom field definitions already in place.
                    LoadKeyIdentifierFromDatabase(session);
                    SendJsonsFromDatabase(session);
                }

                ProcessThread = new Thread(IPPRThread);
                // Background so this thread does not keep the process alive on shutdown.
                ProcessThread.IsBackground = true;

                CreateUdpSocket();

                udpSocket.Open();
                udpSocket.AsyncReceive();

                // Subscribed just before the thread starts; Reset removes this handler again.
                context.MessagingServices.MessageReceived += _orm_MessageReceived;
                ProcessThread.Start();

                RaiseStateChanged(new ServiceStateEventArgs(Settings.ID, RunningStates.Correct,
                                                            string.Format(Strings.CommunicationServicePreparingToListen, Settings.ListeningPort)), true);
                
                return true;
            }
            catch (Exception  ex)
            {
                currentState2 = Level2.Faulted;

                Log.WriteException(LogLevel.Error, ex, Strings.EkoTekServiceCouldNotStart, settings.Name);
                
                RaiseStateChanged(new ServiceStateEventArgs(Settings.ID, RunningStates.Failure, ex.Message), true);
                return false;
            }
        }

        /// <summary>
        /// Ensures a text custom field definition exists for each DescriptionLookups key, creating
        /// and saving any that is missing. Existing definitions are left unchanged even if their
        /// name or category differ.
        /// </summary>
        private void SendJsonsFromDatabase(ISession session)
        {
            foreach (var id in  DescriptionLookups)
            {
                var cf = session.CreateLinqQuery<CustomFieldDefinition>().Where(x => x.KeyIdentifier == id.KeyName).FirstOrDefault();

                if(cf == null)
                {
                    cf = new CustomFieldDefinition();

                    cf.Name = id.Name;
                    cf.KeyIdentifier = id.KeyName;
                    cf.Category = id.Category;
                    cf.EntityType = id.EntityType;
                    cf.FieldType = CustomFieldEditorType.Text;

                    session.Save(cf);
                }
            }
        }

        /// <summary>
        /// Reads this service's status row by Settings.ID. Without a row, EkoServiceData keeps its
        /// current value; empty ServiceData gives fresh data, and a deserialization failure logs a
        /// warning and also starts fresh.
        /// </summary>
        private void LoadKeyIdentifierFromDatabase(ISession session)
        {
            var fobCf = session.GetObject<CommunicationServiceStatus>(Settings.ID);
            if (fobCf == null)
                return;

            if (string.IsNullOrEmpty(fobCf.ServiceData))
            {
                EkoServiceData = new EkoTekServiceData();
                return;
            }

            try
            {
                EkoServiceData = SerializeHelper.DeserializeItem<EkoTekServiceData>(fobCf.ServiceData);
            }
            catch (Exception ex)
            {
                EkoServiceData = new EkoTekServiceData();
                Log.WriteException(LogLevel.Warning, ex, Strings.EkoTekFailedToLoadServiceDataFromDatabase, Settings.Name, Settings.ID);
            }
        }


        private void SendEkoTekServiceData()
        {
            // Raised before the notification so the matching status-change message for this
            // service is skipped in _orm_MessageReceived rather than triggering a reload.
            JsonShutdownFlag = true;
            RaiseNotification(new ServiceDataEventArgs(Settings.ID, SerializeHelper.SerializeItem<EkoTekServiceData>(EkoServiceData)));
        }

        private void CreateUdpSocket()
        {
            // Binds to every local interface on the configured listening port.
            var endPoint = new IPEndPoint(IPAddress.Any, Settings.ListeningPort);
            udpSocket = new UDPSocket(endPoint);
            udpSocket.DataReceived += new UDPReceiveDataHandler(UdpDataReceived);
        }

        /// <summary>
        /// Returns without doing anything while currentState2 still holds its default value.
        /// Otherwise each teardown step runs inside one try, so a failure in an earlier step skips
        /// the later ones; it is logged, and Stopped is raised regardless.
        /// </summary>
        public override void Reset()
        {
            if (currentState2 == default(Level2))
                return;

            // Set before ProcessEvent is signalled so the woken IPPRThread sees a state other than
            // Running and leaves its loop.
            currentState2 = Level2.Stopping;

            try
            {
                context.MessagingServices.MessageReceived -= _orm_MessageReceived;

                var addreturn = ProcessEvent.Set();

                udpSocket.Close();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, Strings.EkoTekServiceDisposeFailed, settings.Name);
            }

            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, null), true);
        }

        /// <summary>
        /// Decodes the bytes as ASCII and ignores any datagram lacking "!IPPR" (case-insensitive).
        /// The payload is the text after the first '&gt;', with spaces trimmed and split on tabs,
        /// and must have exactly ten fields. For example "...&gt;1\t5\t2\tAB\t12\tCD\t34\tP\tS\tM"
        /// gives category 1 (Alarm), type 5, reason 2, primary key "AB12" and secondary key "CD34".
        /// </summary>
        private void UdpDataReceived(UDPSocket client, EndPoint endpoint, byte[] data, int bytes)
        {
            var convert = ASCIIEncoding.ASCII.GetString(data, 0, bytes);

            if (convert.IndexOf("!IPPR", StringComparison.OrdinalIgnoreCase) < 0)
                return;

            // Without a '>', IndexOf returns -1, so the substring starts at 0 and the whole text
            // is split.
            var parts = convert.Substring(convert.IndexOf('>') + 1).Trim(' ').Split('\t');

            if (parts.Length != 10)
                return;

            var msg = new ServiceMessage();
            // The category field has no empty-string default like the next two, so int.Parse
            // throws on an empty or non-numeric value.
            msg.LogType = (MessageCategory)int.Parse(parts[0]);
            msg.MessageType = string.IsNullOrEmpty(parts[1]) ? 0 : int.Parse(parts[1]);
            msg.ReasonCode = string.IsNullOrEmpty(parts[2]) ? 0 : int.Parse(parts[2]);
            msg.PrimaryHardware = parts[3];
            msg.PrimarySerialNo = parts[4];
            msg.SecondaryHardware = parts[5];
            msg.SecondarySerialNo = parts[6];
            msg.PrimaryName = parts[7];
            msg.SecondaryName = parts[8];
            msg.Message = parts[9];

            // Locked because ProcessMessages may be moving items out of this queue on another
            // thread.
            lock (ProcessingLock)
                ProcessMessageUDP.Enqueue(msg);
            
            _throttledAction.Debounce(() => ProcessMessages(), false);
        }

        /// <summary>
        /// Moves the queued messages into a local queue under the lock, so database work runs
        /// without blocking the receive callback. Before dispatch, it refreshes the cache for every
        /// key named in the batch so the handlers see current assignments.
        /// </summary>
        private void ProcessMessages()
        {
            var messages = new Queue<ServiceMessage>();

            lock (ProcessingLock)
            {
                while (ProcessMessageUDP.Any())
                    messages.Enqueue(ProcessMessageUDP.Dequeue());

                ProcessMessageUDP.Clear();
            }

            // Union removes duplicates, so several messages from the same fob or repeater produce
            // one key.
            var names = messages.Select(x => x.PrimaryHardware + x.PrimarySerialNo)
                                .Union(messages.Select(x => x.SecondaryHardware + x.SecondarySerialNo))
                                .ToList();

            using (var session = context.GetSession())
            {
                var entities = new List<Entity>();

                // Users match only when their custom field value equals a key exactly.
                entities.AddRange(session.CreateLinqQuery<User>().Where(x => names.Contains(LinqHelper.StringCF(x, EkoTekListenerSettings.EKOTEK_USER_CF_KEYNAME))));

                // Areas and locations are queried once per key with a substring match, because
                // their field can hold several keys joined by SetEntityKey.
                foreach (var name in names)
                    entities.AddRange(session.CreateLinqQuery<Area>().Where(x => LinqHelper.StringCF(x, EkoTekListenerSettings.EKOTEK_AREA_CF_KEYNAME).Contains(name)));

                foreach (var name in names)
                    entities.AddRange(session.CreateLinqQuery<Location>().Where(x => LinqHelper.StringCF(x, EkoTekListenerSettings.EKOTEK_LOCATION_CF_KEYNAME).Contains(name)));

                // An entity matched through several keys is refreshed several times; each call
                // removes and re-adds all its keys, so the result is the same.
                foreach (var entity in entities)
                    UpdateEntityCache(entity);
            }

            // Categories other than the four cases are dropped without any output.
            foreach (var message in messages)
            {
                switch (message.LogType)
                {
                    case MessageCategory.Alarm:
                        ProcessEkoTekAlarmEvent(message);
                        break;
                    case MessageCategory.UserAssignment:
                        ProcessEkoTekEventEvent(message);
                        break;
                    case MessageCategory.Maintenance:
                        ProcessEkoTekMaintenanceEvent(message);
                        break;
                    case MessageCategory.Paging:
                        ProcessEkoTekPagingEvent(message);
                        break;
                }
            }
        }

        /// <summary>
        /// Handles only DataChangedMessage. Changes to User, Area or Location queue a lookup
        /// request and wake IPPRThread. A change to this service's status row reloads the service
        /// data unless JsonShutdownFlag is set, in which case the flag is cleared and that one
        /// reload is skipped.
        /// </summary>
        private void _orm_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var message = e.Message as DataChangedMessage;
            if (message == null)
                return;

            // Contains compares Type objects exactly, so only these three runtime types qualify,
            // not types derived from them.
            if (DescriptionLookups.Select(x => x.EntityType).Contains(message.EntityType))
            {
                ProcessMessageDB.Enqueue(new LookupRequest(message.Identities, message.EntityType));

                ProcessEvent.Set();
                return;
            }

            if (typeof (CommunicationServiceStatus).IsAssignableFrom(message.EntityType))
            {
                if (message.Identities.Contains(Settings.ID))
                {
                    if (JsonShutdownFlag)
                    {
                        JsonShutdownFlag = false;
                        return;
                    }

                    using (var session = context.GetSession())
                    {
                        LoadKeyIdentifierFromDatabase(session);
                    }
                }
            }
        }

        /// <summary>
        /// Proceeds only when both the reason code and the message type are enabled in the
        /// settings. Names come from the loaded entity first, then from the cached reference, then
        /// from the datagram. After the review is tracked, a primary User with a cached Area or
        /// Location secondary has their location moved there.
        /// </summary>
        private void ProcessEkoTekAlarmEvent(ServiceMessage logLine)
        {
            var alarmReason = (EkoTekAlarmReason)logLine.ReasonCode;

            if (!Settings.ValidAlarmReasons.IsReasonEnabled(alarmReason))
                return;

            var alarmState = (EkoTekAlarmType) logLine.MessageType;

            if (!Settings.ValidAlarmTypes.IsTypeEnabled(alarmState))
                return;

            using (var session = context.GetSession())
            {
                var primaryKey = logLine.PrimaryHardware + logLine.PrimarySerialNo;
                var secondaryKey = logLine.SecondaryHardware + logLine.SecondarySerialNo;

                var primaryFob = GetCachedEntity(primaryKey);
                var secondaryFob = GetCachedEntity(secondaryKey);

                Entity primaryEntity = null;

                if(primaryFob != null)
                {
                    // A reference of User type is loaded through UserID; any other type is loaded
                    // through ID.
                    if(primaryFob.Type == EntityType.User)
                    {
                        primaryEntity = session.GetObject<User>(primaryFob.UserID);
                    }
                    else
                    {
                        primaryEntity = session.GetObject<Entity>(primaryFob.ID);
                    }
                }

                string primaryName;

                // Name order: the datagram name when the key is not cached, the loaded entity's
                // name when it exists, otherwise the name stored in the cache entry.
                if (primaryFob == null)
                    primaryName = logLine.PrimaryName;
                else if (primaryEntity != null)
                    primaryName = primaryEntity.Name;
                else
                    primaryName = primaryFob.Type == EntityType.User ? primaryFob.UserName : primaryFob.Name;

                string eventMessage;

                // For these two types the secondary name is part of the main message; other types
                // add it only as a suffix.
                if (alarmState == EkoTekAlarmType.USER_PANIC || alarmState == EkoTekAlarmType.USER_PPA)
                {
                    eventMessage = string.Format(Strings.EkoTekAlarmUserMessage, alarmReason.Description(), alarmState.Description(), primaryName, secondaryFob == null ? logLine.SecondaryName : secondaryFob.Type == EntityType.User ? secondaryFob.UserName : secondaryFob.Name);
                }
                else
                {
                    eventMessage = string.Format(Strings.EkoTekAlarmMessage, alarmReason.Description(), alarmState.Description(), primaryName);
                    // The key is empty only when both the secondary hardware and serial fields are
                    // empty; a suffix identical to the primary key is also left out.
                    if (!string.IsNullOrEmpty(secondaryKey))
                    {
                        if (primaryKey != secondaryKey)
                            eventMessage = eventMessage + string.Format(Strings.EkoTekSecondaryInformationSuffix, secondaryFob == null ? logLine.SecondaryName : secondaryFob.Type == EntityType.User ? secondaryFob.UserName : secondaryFob.Name);
                    }
                }

                // Only USER_ALARM uses the user transition; every other alarm type uses the event
                // transition.
                var review = new Review(DateTimeOffset.Now, context.ServerInstance.Actor,
                                        alarmState == EkoTekAlarmType.USER_ALARM ? Transitions.EventMonitoringEkoTekAlarmUser : Transitions.EventMonitoringEkoTekAlarmEvent,
                                        Levels.Verbose,
                                        eventMessage,
                                        null);

                if (primaryEntity != null)
                    review.AddEntity(primaryEntity.ID);

                // A non-user reference contributes its ID and a user reference its UserID, both
                // added through AddUser.
                if (secondaryFob != null)
                    review.AddUser(secondaryFob.Type != EntityType.User ? secondaryFob.ID.Value : secondaryFob.UserID.Value);

                context.CurrentProvider.TrackReview(review);

                // Only an area or location secondary can serve as the user's new location; a user
                // secondary never does.
                var isValid = secondaryFob != null && (secondaryFob.Type == EntityType.Area || secondaryFob.Type == EntityType.Location);
                var primaryUser = primaryEntity as User;

                if (primaryUser == null || !isValid)
                    return;

                var location = session.GetObject<Entity>(secondaryFob.ID);
                UpdateUserLocation(primaryUser, location, session);
            }
        }

        /// <summary>
        /// Handles the UserAssignment category and returns while the service is disabled in
        /// settings. The primary hardware is recorded as a pager fob and the secondary as a
        /// repeater, then the review links the user and the area or location found. The user's
        /// location is updated only when both ends resolve.
        /// </summary>
        private void ProcessEkoTekEventEvent(ServiceMessage logLine)
        {
            if (!Settings.Enabled)
                return;

            using (var session = context.GetSession())
            {
                AddUnassociatedHardware(logLine.PrimaryHardware, logLine.PrimarySerialNo, logLine.PrimaryName, EkoTekHardwareType.PagerFob);
                AddUnassociatedHardware(logLine.SecondaryHardware, logLine.SecondarySerialNo, logLine.SecondaryName, EkoTekHardwareType.Repeater);

                var primaryFob = GetCachedEntity(logLine.PrimaryHardware + logLine.PrimarySerialNo);
                var secondaryFob = GetCachedEntity(logLine.SecondaryHardware + logLine.SecondarySerialNo);

                // An uncached repeater can be linked by name when the setting allows;
                // AssociateByName also writes the key into the chosen entity's custom field.
                if (secondaryFob == null)
                {
                    if(Settings.AutoAssociateAreasWithRepeaters)
                        secondaryFob = AssociateByName(logLine.SecondaryName, logLine.SecondaryHardware + logLine.SecondarySerialNo, session);
                }

                // The primary is described by the cached user name together with the datagram
                // name, or by the datagram name alone when uncached.
                var review = new Review(DateTimeOffset.Now, context.ServerInstance.Actor,
                                        Transitions.EventMonitoringEkoTekEvent,
                                        Levels.Verbose,
                                        string.Format(Strings.EkoTekEventMessage,
                                                      primaryFob == null ? string.Concat(ResourceStrings.FromMilliseconds(131232), logLine.PrimaryName)
                                                                         : string.Concat(ResourceStrings.FromMilliseconds(131188), primaryFob.UserName, ResourceStrings.FromMilliseconds(131199), logLine.PrimaryName),
                                                      secondaryFob == null ? logLine.SecondaryName : secondaryFob.Name),
                                        null);

                if (primaryFob != null && primaryFob.UserID.HasValue)
                {
                    review.AddUser(primaryFob.UserID.Value);
                }

                if (secondaryFob != null)
                {
                    if (secondaryFob.Type == EntityType.Area && secondaryFob.ID.HasValue)
                        review.AddArea(secondaryFob.ID.Value);
                    else if (secondaryFob.Type == EntityType.Location)
                        review.AddLocation(secondaryFob.ID.Value);
                }

                context.CurrentProvider.TrackReview(review);

                if (primaryFob == null || secondaryFob == null)
                    return;

                // The user is loaded through UserID; if no user is found, the location update is
                // skipped.
                var user = session.GetObject<User>(primaryFob.UserID);
                if (user == null)
                    return;

                var location = session.GetObject<Entity>(secondaryFob.ID);
                UpdateUserLocation(user, location, session);
            }

        }

        /// <summary>
        /// Runs only for maintenance types enabled in the settings and writes an Error-level log
        /// entry, with no review. The entity is resolved the same way as in the alarm handler.
        /// </summary>
        private void ProcessEkoTekMaintenanceEvent(ServiceMessage logLine)
        {
            var state = (EkoTekMaintenanceType)logLine.MessageType;

            if (!Settings.ValidMaintenanceTypes.IsTypeEnabled(state))
                return;
            
            using (var session = context.GetSession())
            {            
                var primaryFob = GetCachedEntity(logLine.PrimaryHardware + logLine.PrimarySerialNo);
                
                Entity primaryEntity = null;

                if(primaryFob != null)
                {
                    if(primaryFob.Type == EntityType.User)
                    {
                        primaryEntity = session.GetObject<User>(primaryFob.UserID);
                    }
                    else
                    {
                        primaryEntity = session.GetObject<Entity>(primaryFob.ID);
                    }
                }

                Log.Write(LogLevel.Error, Strings.EkoTekMaintenanceMessage,
                        primaryEntity == null ? logLine.PrimaryName : string.Concat(ResourceStrings.FromMilliseconds(131340), primaryEntity.Name, ResourceStrings.FromMilliseconds(131367), logLine.PrimaryName),
                        state.Description());
            }
        }

        /// <summary>
        /// A primary hardware field equal to the test marker marks a test page. A serial that also
        /// equals the marker gives Primary with fixed test text; any other serial gives Secondary
        /// with the test user text plus the serial. Only a real page (Both) looks up the fob and
        /// can link its user to the review.
        /// </summary>
        private void ProcessEkoTekPagingEvent(ServiceMessage logLine)
        {
            var state = (EkoTekPagingType)logLine.MessageType;

            if (!Settings.ValidPagingTypes.IsTypeEnabled(state))
                return;

            var testType = EkoTekPagingRecipient.Both;
            
            if (logLine.PrimaryHardware == Strings.EkoTekPagingTest)
            {
                if (logLine.PrimarySerialNo == Strings.EkoTekPagingTest)
                {
                    testType = EkoTekPagingRecipient.Primary;
                }
                else
                {
                    testType = EkoTekPagingRecipient.Secondary;
                }
            }

            EntityReference pagerFob = null;

            if (testType == EkoTekPagingRecipient.Both)
            {
                pagerFob = GetCachedEntity(logLine.PrimaryHardware + logLine.PrimarySerialNo);
            }

            string printNameText;
            if (testType == EkoTekPagingRecipient.Primary)
            {
                printNameText = Strings.EkoTekPagingTestString;
            }
            else if (testType == EkoTekPagingRecipient.Secondary)
            {
                printNameText = string.Concat(Strings.EkoTekPagingTestUser, logLine.PrimarySerialNo);
            }
            else
            {
                printNameText = pagerFob == null ? logLine.PrimaryName : string.Concat(pagerFob.UserName, ResourceStrings.FromMilliseconds(131436));
            }

            var review = new Review(DateTimeOffset.Now, context.ServerInstance.Actor,
                Transitions.EventMonitoringEkoTekPaging,
                Levels.Verbose,
                string.Concat(new[]
                {
                    Strings.EkoPagingMessageStart,
                    state.Description(),
                    Strings.EkoPagingMessageMiddle,
                    printNameText,
                    Strings.EkoPagingMessageEnd,
                    logLine.Message,
                    Strings.EkoPagingMessageMessageSend
                }),
                null);

            if (pagerFob != null && pagerFob.UserID.HasValue)
            {
                review.AddEntity(pagerFob.UserID.Value);
            }

            context.CurrentProvider.TrackReview(review);
        }

        /// <summary>
        /// While Running, it waits on ProcessEvent when nothing is queued, otherwise it drains
        /// every queued request inside one session. Each identity is loaded as an Entity and
        /// refreshed in the cache; identities that load as null are skipped. After Reset the
        /// wake-up leads to a state check that ends the loop.
        /// </summary>
        private void IPPRThread()
        {
            while (currentState2 == Level2.Running)
            {
                if (ProcessMessageDB.Count == 0)
                {
                    ProcessEvent.WaitOne();
                    continue;
                }

                using (var linqSession = context.GetSession())
                {
                    while (ProcessMessageDB.Count > 0)
                    {
                        foreach (var id in ProcessMessageDB.Dequeue().Identities)
                        {
                            Entity fob = linqSession.GetObject<Entity>(id);

                            if (fob != null)
                                UpdateEntityCache(fob);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The key name is chosen by the entity's exact runtime type. All current mappings of this
        /// entity are removed before its comma-separated keys are added back, so keys deleted from
        /// the field vanish from the cache. A value such as "AB12,CD34", with nothing for the
        /// Replace call to remove, maps both "AB12" and "CD34" to the entity.
        /// </summary>
        private void UpdateEntityCache(Entity entity)
        {
            var value = (string)entity.CustomFieldAccessor.GetValue(DescriptionLookups.Where(x => x.EntityType == entity.GetType()).FirstOrDefault().KeyName);

            RemoveFromCache(entity);

            if (string.IsNullOrEmpty(value))
                return;

            foreach (var name in value.Replace(ResourceStrings.FromMilliseconds(13032), "").Split(',').ToList())
            {
                AddToCache(name, entity);
            }
        }

        /// <summary>
        /// Reuses an existing entry so a user and an area or location can share one key: users fill
        /// UserID/UserName and other entities fill ID/Name. Type is overwritten with the type of
        /// the entity written last.
        /// </summary>
        private EntityReference AddToCache(string name, Entity entity)
        {
            EntityReference reference;
            bool exists = IDTranslator.TryGetValue(name, out reference);

            if (!exists)
                reference = new EntityReference();

            if (entity.Type == EntityType.User)
            {
                reference.UserID = entity.ID;
                reference.UserName = entity.Name;
            }
            else
            {
                reference.ID = entity.ID;
                reference.Name = entity.Name;
            }

            reference.Type = entity.Type;

            if (!exists)
                IDTranslator.TryAdd(name, reference);

            return reference;
        }

        /// <summary>
        /// Clears this entity from every entry that points to it in the slot matching its kind,
        /// UserID for users and ID otherwise. A key is dropped only when both slots are empty: if
        /// "AB12" holds UserID 5 and ID 9, removing user 5 keeps the entry for ID 9.
        /// </summary>
        private void RemoveFromCache(Entity entity)
        {
            EntityReference removed;
            var entityType = entity.Type;

            // Lazily evaluated over the live dictionary, so Any and the foreach each scan it
            // again.
            var matches = IDTranslator.Where(x => entityType != EntityType.User
                                                      ? x.Value.ID.HasValue && x.Value.ID.Value == entity.ID
                                                      : x.Value.UserID.HasValue && x.Value.UserID.Value == entity.ID);

            if (!matches.Any())
                return;

            foreach (var match in matches)
            {
                if (entity.Type == EntityType.User)
                {
                    match.Value.UserID = null;
                    match.Value.UserName = null;
                }
                else
                {
                    match.Value.ID = null;
                    match.Value.Name = null;
                }

                if (match.Value.ID.HasValue || match.Value.UserID.HasValue)
                    continue;

                // ConcurrentDictionary allows this removal while its entries are being enumerated.
                IDTranslator.TryRemove(match.Key, out removed);
            }
        }

        /// <summary>
        /// Null means the key is not assigned; callers then fall back to the names sent in the
        /// datagram.
        /// </summary>
        private EntityReference GetCachedEntity(string key)
        {
            EntityReference reference;
            if (IDTranslator.TryGetValue(key, out reference))
                return reference;

            return null;
        }

        /// <summary>
        /// Lists every candidate name, putting a separator before all but the first (checked
        /// through builder.Length == 0). It raises a Warning state but does not stop the
        /// association.
        /// </summary>
        private void ReportDuplicateMatches(List<Entity> entities, string key, string name)
        {
            var builder = new StringBuilder();

            foreach (var entity in entities)
            {
                builder.Append(string.Format(ResourceStrings.FromMilliseconds(10844), builder.Length == 0 ? "" : ResourceStrings.FromMilliseconds(2954), entity.Name));
            }

            var status = new ServiceStateEventArgs(Settings.ID, RunningStates.Warning, string.Format(ResourceStrings.FromMilliseconds(131555), name, key, builder.ToString()));
            RaiseStateChanged(status, true);
        }

        /// <summary>
        /// Uses the user's existing state or a new one for the user's ID, changes it only when
        /// ShouldUpdateRTLSAreaOrLocation allows, then stamps the local time and saves.
        /// </summary>
        private void UpdateUserLocation(User user, Entity location, ISession session)
        {
            var state = user.State ?? new UserState(user.ID);

            if (!state.ShouldUpdateRTLSAreaOrLocation(location))
                return;

            state.UpdateRTLSAreaOrLocation(location, true);
            state.LastRTLSAreaLocationUpdate = DateTime.Now;
            session.Save(state);
        }

        /// <summary>
        /// Adds the pair to the matching unassociated list unless an entry with the same hardware
        /// number and serial already exists. For Repeater and PagerFob the data is sent even when
        /// nothing was added; other types return without sending.
        /// </summary>
        private void AddUnassociatedHardware(string hardwareName, string serialNo, string name, EkoTekHardwareType hardwareType)
        {
            if (hardwareType == EkoTekHardwareType.Repeater)
            {
                if (!EkoServiceData.UnassociatedRepeaters.Any(x => x.HardwareNo == hardwareName && x.SerialNo == serialNo))
                {
                    EkoServiceData.UnassociatedRepeaters.Add(new EkoTekUnassociatedRepeater()
                    {
                        HardwareNo = hardwareName,
                        SerialNo = serialNo,
                        Name = name,
                    });
                }
            }
            else if (hardwareType == EkoTekHardwareType.PagerFob)
            {
                if (!EkoServiceData.UnassociatedPagerFobs.Any(x => x.HardwareNo == hardwareName && x.SerialNo == serialNo))
                {
                    EkoServiceData.UnassociatedPagerFobs.Add(new EkoTekUnassociatedPagerFob()
                    {
                        HardwareNo = hardwareName,
                        SerialNo = serialNo,
                        Name = name,
                    });
                }
            }
            else
            {
                return;
            }

            SendEkoTekServiceData();
        }

        /// <summary>
        /// Strips one leading character when the name starts with either of two resource strings,
        /// then picks areas and locations whose name starts with the resource prefix. It keeps
        /// those whose name, minus its first six characters and trimmed, begins the stripped name:
        /// a remainder "12" matches "12B". An empty remainder matches any name, since
        /// StartsWith("") is true.
        /// </summary>
        private EntityReference AssociateByName(string name, string key, ISession session)
        {
            var prefix = name;

            if (prefix.StartsWith(ResourceStrings.FromMilliseconds(132017)) || prefix.StartsWith(ResourceStrings.FromMilliseconds(21188)))
                prefix = prefix.Remove(0, 1);

            var namePrefix = ResourceStrings.FromMilliseconds(132020);

            // The first filter runs as a database query; the ToList pulls the rows into memory so
            // Remove and Trim run in .NET.
            var areas = session.CreateLinqQuery<Area>().Where(x => x.Name.StartsWith(namePrefix)).ToList()
                               .Where(x => prefix.StartsWith(x.Name.Remove(0, 6).Trim())).ToList();

            var locations = session.CreateLinqQuery<Location>().Where(x => x.Name.StartsWith(namePrefix)).ToList()
                                   .Where(x => prefix.StartsWith(x.Name.Remove(0, 6).Trim())).ToList();

            var entities = areas.Cast<Entity>().ToList();
            entities.AddRange(locations.Cast<Entity>().ToList());

            if (!entities.Any())
                return null;

            if (entities.Count > 1)
                ReportDuplicateMatches(entities, key, name);

            Entity entity;
            Type entityType;

            // Areas take precedence over locations, and the first match of the chosen kind wins
            // even when duplicates were reported.
            if (areas.Any())
            {
                entity = areas[0];
                entityType = typeof(Area);
            }
            else
            {
                entity = locations[0];
                entityType = typeof(Location);
            }

            SetEntityKey(entity, entityType, key, session);

            // The returned reference is not put into IDTranslator here; the cache only learns the
            // key when the saved entity is refreshed later.
            return new EntityReference()
            {
                Name = entity.Name,
                ID = entity.ID,
                Type = entity.Type,
            };
        }

        /// <summary>
        /// Non-user entities with an existing value get the key appended after a separator, so one
        /// repeater list can grow; users, and entities with an empty value, get the key alone,
        /// replacing what was there.
        /// </summary>
        private void SetEntityKey(Entity entity, Type entityType, string key, ISession session)
        {
            var keyName = DescriptionLookups.Where(x => x.EntityType == entityType).FirstOrDefault().KeyName;
            var value = (string)entity.CustomFieldAccessor.GetValue(keyName);

            if (!typeof(User).IsAssignableFrom(entityType) && !string.IsNullOrEmpty(value))
                value = string.Concat(value, ResourceStrings.FromMilliseconds(2954), key);
            else
                value = key;

            entity.CustomFieldAccessor.SetValue(keyName, value, FieldType.String);
            session.Save(entity);
        }


        /// <summary>
        /// One parsed datagram, with properties in the order of its ten tab-separated fields.
        /// </summary>
        private class ServiceMessage
        {
            public MessageCategory LogType { get; set; }
            public int MessageType { get; set; }
            public int ReasonCode { get; set; }
            public string PrimaryHardware { get; set; }
            public string PrimarySerialNo { get; set; }
            public string SecondaryHardware { get; set; }
            public string SecondarySerialNo { get; set; }
            public string PrimaryName { get; set; }
            public string SecondaryName { get; set; }
            public string Message { get; set; }
        }

        private class CustomFieldKey
        {
            public string Name { get; set; }
            public string KeyName { get; set; }
            public string Category { get; set; }
            public Type EntityType { get; set; }
        }

        /// <summary>
        /// Cache entry for one hardware key; the area or location slot and the user slot are filled
        /// and cleared independently.
        /// </summary>
        private class EntityReference
        {
            public string Name { get; set; }
            public long? ID { get; set; }
            public EntityType Type { get; set; }
            public string UserName { get; set; }
            public long? UserID { get; set; }
        }

        /// <summary>
        /// Built from a data-changed message; IPPRThread reads only Identities.
        /// </summary>
        private class LookupRequest
        {
            public LookupRequest(List<object> identities, Type entityType)
            {
                Identities = identities;
                EntityType = entityType;
            }

            public List<object> Identities { get; set; }
            public Type EntityType { get; set; }
        }

        /// <summary>
        /// Values match the numeric first field of a datagram; any other number reaches no handler.
        /// </summary>
        private enum MessageCategory
        {
            Alarm = 1,
            UserAssignment = 2,
            Maintenance = 3,
            Paging = 4,
        }
    }
}
