/*
 * Keeps a WebSocket connection to a lift system open, sends subscription requests over it, and
 * turns incoming messages into review entries, while caching lift floors and cars from the
 * database under custom-field keys. Start loads the custom field ids first, then floors and cars,
 * attaches OnMessageReceived to the server connection's data-change messages, and launches
 * RunAsync. RunAsync loops over ConnectAndSubscribeAsync, awaits the receive task each connection
 * starts, and backs off with jitter after failures. Data-change messages for floors or cars
 * trigger partial reloads into the same concurrent dictionaries. StopAsync clears the volatile
 * running flag that RunAsync checks, then releases the socket and cancellation source, which
 * CloseConnection also does between retries.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using LogLevel = IXLAVO.Logging.LogLevel;
namespace Singletons
{
    internal partial class SchindlerPortClient
    {
        /// <summary>
        /// Every review entry and the connected mark go through this service. The constructor
        /// rejects null for it and for the other two dependencies, so later code never checks them.
        /// </summary>
        private readonly SchindlerLiftService service;
        /// <summary>
        /// Supplies the endpoint string read through SelfInstanceHolder035, the two inputs for
        /// certificate loading, and the value that filters both the floor and the car queries.
        /// </summary>
        private readonly IXLAVO.Integriti.Common.Communication.SchindlerPORTIntegrationServiceSettings settings;
        /// <summary>
        /// Opens the sessions for every query, raises the data-change messages handled by
        /// OnMessageReceived, and receives the built reviews through CurrentProvider.
        /// </summary>
        private readonly DatabaseManager serverConnection;
        /// <summary>
        /// Used only to draw the jitter that RunAsync adds to each retry delay.
        /// </summary>
        private readonly System.Random random;
        /// <summary>
        /// A new socket is made on every connect attempt, and CloseConnection and StopAsync set
        /// this back to null. SendAsync and StopAsync check for null and for the Open state before
        /// using it.
        /// </summary>
        private System.Net.WebSockets.ClientWebSocket webSocket;
        /// <summary>
        /// One source per connect attempt. Its token is linked with the connect timeout, and
        /// StartReceiveLoop hands it to the receive loop. It is null after CloseConnection or
        /// StopAsync.
        /// </summary>
        private System.Threading.CancellationTokenSource cancellationSource;
        /// <summary>
        /// Set at the end of each successful ConnectAndSubscribeAsync. RunAsync awaits it, so the
        /// connection lasts until this task ends or faults.
        /// </summary>
        private System.Threading.Tasks.Task receiveTask;
        /// <summary>
        /// Volatile, so a write from Start or StopAsync on one thread is seen by RunAsync's loop
        /// condition on another. It also makes a repeated Start or StopAsync return at once.
        /// </summary>
        private volatile bool running;
        /// <summary>
        /// Upper bound that MinValueProxy applies to the exponential part of the retry delay,
        /// before jitter is added. The default is 10000 milliseconds.
        /// </summary>
        public int MaxReconnectDelayMs;
        /// <summary>
        /// Counts failed attempts since the last successful connect. It drives the Disconnected
        /// threshold and appears in each error log line.
        /// </summary>
        private int loggerErrorCount;
        /// <summary>
        /// Keys join the group key, a separator and the level key. LoadFloors and ReloadFloors
        /// write it, and FindFloor reads it. It is concurrent so that reloads dispatched from
        /// data-change messages can write while lookups read.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, IXLAVO.Integriti.DbObjects.LiftFloor> floors;
        /// <summary>
        /// A car can appear under two keys here: its primary custom-field value and, for the
        /// Schindler EMS type only, its alternate value.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, IXLAVO.Integriti.DbObjects.LiftCar> cars;
        /// <summary>
        /// Derived from the first loaded floor that has a non-null TokenHolder116 value. It is
        /// attached to reviews only when it is a Controller.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.ControllerBase controller;
        /// <summary>
        /// These five custom field definition ids are null when their definition was not found.
        /// Each load and reload gates on Sentinel108 for the ids it reads, so a missing definition
        /// skips that load rather than failing.
        /// </summary>
        private int? floorFieldId;
        private int? floorGroupFieldId;
        private int? floorLevelFieldId;
        private int? carFieldId;
        private int? carAlternateFieldId;
        /// <summary>
        /// Combined with 5 through MarkerBj and applied to each new socket's SingletonHolder04113
        /// object, so a change here takes effect from the next connection.
        /// </summary>
        public int ReceiveTimeoutSeconds;
        /// <summary>
        /// Each non-empty entry is sent as one request after every connect. The first two default
        /// names are the ones that get an options object.
        /// </summary>
        private string[] wsSubscriptions;
        /// <summary>
        /// Once LoggerErrorCount passes this value, Disconnected is raised. A negative value turns
        /// the event off, because of the check for a value of at least zero.
        /// </summary>
        public int MaxConsecutiveErrors;
        /// <summary>
        /// Base scale of the retry backoff in milliseconds. The default is 2000.
        /// </summary>
        public int BaseRetryDelayMs;
        /// <summary>
        /// Each dependency is checked before it is stored and a null one throws
        /// ArgumentNullException. The public tuning fields then get their defaults, which callers
        /// can overwrite before Start because they are only read inside RunAsync and
        /// ConnectAndSubscribeAsync.
        /// </summary>
        public SchindlerPortClient(
            SchindlerLiftService externalIntegrationServiceDefinition,
            IXLAVO.Integriti.Common.Communication.SchindlerPORTIntegrationServiceSettings schindlerSettings,
            DatabaseManager serverContext)
        {
            SchindlerLiftService
                definition = externalIntegrationServiceDefinition;
            if (externalIntegrationServiceDefinition == null)
            {
                throw new ArgumentNullException(ResourceStrings.FromMilliseconds(214931));
            }

            service = definition;
            IXLAVO.Integriti.Common.Communication.SchindlerPORTIntegrationServiceSettings
                portSettings = schindlerSettings;
            if (schindlerSettings == null)
            {
                throw new ArgumentNullException(ResourceStrings.FromMilliseconds(214946));
            }

            settings = portSettings;
            DatabaseManager
                context = serverContext;
            if (serverContext == null)
            {
                throw new ArgumentNullException(ResourceStrings.FromMilliseconds(214963));
            }

            serverConnection = context;
            random = new Random();
            MaxReconnectDelayMs = 10_000;
            floors = new ConcurrentDictionary<string, LiftFloor>(SingletonHolder1349.Invoke());
            cars = new ConcurrentDictionary<string, LiftCar>(SingletonHolder1349.Invoke());
            ReceiveTimeoutSeconds = 30;
            // ConnectAndSubscribeAsync compares entries by name against the same first two
            // resource strings, so those two requests carry options wherever they sit in a
            // replaced array.
            wsSubscriptions = new string[5]
            {
                ResourceStrings.FromMilliseconds(214982),
                ResourceStrings.FromMilliseconds(215011),
                ResourceStrings.FromMilliseconds(215048),
                ResourceStrings.FromMilliseconds(215083),
                ResourceStrings.FromMilliseconds(215126)
            };
            MaxConsecutiveErrors = 5;
            BaseRetryDelayMs = 2_000;
        }

        /// <summary>
        /// Public read and private write. RunAsync adds one after each failed attempt and sets it
        /// to zero on start and after every successful connect.
        /// </summary>
        public int LoggerErrorCount
        {
            get
            {
                return loggerErrorCount;
            }

            private set
            {
                loggerErrorCount = value;
            }
        }

        /// <summary>
        /// Raised on every failed attempt once the count passes MaxConsecutiveErrors, not just
        /// once. RunAsync keeps reconnecting after raising it.
        /// </summary>
        internal event System.EventHandler Disconnected;

        /// <summary>
        /// Read on every connect, so an assignment applies from the next connection. A null value
        /// sends no subscriptions, and the review then reports a count of zero.
        /// </summary>
        public string[] WsSubscriptions
        {
            get
            {
                return wsSubscriptions;
            }
            set
            {
                wsSubscriptions = value;
            }
        }

        /// <summary>
        /// RunAsync calls this after each successful connect. A call from outside delays the next
        /// Disconnected event by restarting the count.
        /// </summary>
        public void ResetErrorCount()
        {
            LoggerErrorCount = 0;
        }

        /// <summary>
        /// Returns at once if already running. The field ids are loaded before the floors and cars
        /// because both loaders gate on those ids. The handler is attached before RunAsync starts,
        /// so data changes during the first connect still reload the caches.
        /// </summary>
        public void Start()
        {
            if (running)
            {
                return;
            }

            running = true;
            LoadCustomFieldIds();
            LoadFloors();
            LoadCars();
            // StopAsync detaches with a new delegate for the same method and instance. Delegates
            // compare equal on target and method, so it matches this one.
            SharedHolder83.Call(InstanceHolder1336.Call(serverConnection), new EventHandler<MessageReceivedEventArgs>(OnMessageReceived));
            // The Task that SingletonHolder0511 returns is not kept, so nothing here observes when
            // RunAsync ends.
            SingletonHolder0511.Invoke(new Func<Task>(RunAsync));
            service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownload,
                InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(212664)));
        }

        /// <summary>
        /// Needs both car field ids. If either is missing, a debug line is logged and the cars
        /// dictionary is left as it was. The query is filtered by the same settings value that
        /// LoadFloors uses.
        /// </summary>
        private void LoadCars()
        {
            if (!Sentinel108.Invoke(ref carFieldId))
            {
                SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                    ResourceStrings.FromMilliseconds(212735), Array.Empty<object>());
                return;
            }

            if (!Sentinel108.Invoke(ref carAlternateFieldId))
            {
                SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                    ResourceStrings.FromMilliseconds(212889), Array.Empty<object>());
                return;
            }

            // The session stays open through the loop and the count log and is disposed by the
            // using block afterwards.
            using (ISession session = InstanceHolder0618.Call(serverConnection))
            {
                List<LiftCar> list = SingletonHolder12015.Call(SingletonHolder0695.Call(
                    session.CreateQuery<LiftCar>(),
                    LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(213045), SingletonHolder0746.Call(settings))));
                InstanceHolder1189.Call(cars);
                foreach (LiftCar item in list)
                {
                    // Each custom value is turned into text and then passed through LiftHolder34,
                    // and a null value stays a null key. For example, a Schindler car with no
                    // primary value but an alternate value is indexed only under the alternate
                    // key.
                    CustomValueAccessor customValueAccessor = SelfHolder120.Invoke(item);
                    object primaryValue = InstanceHolder0894.Call(customValueAccessor, TokenHolder019.Invoke(ref carFieldId));
                    string primaryKey = primaryValue == null ? null : StringBuilderText.Call(primaryValue);
                    primaryKey = primaryKey == null ? null : LiftHolder34.Invoke(primaryKey);
                    object alternateValue = InstanceHolder0894.Call(customValueAccessor, TokenHolder019.Invoke(ref carAlternateFieldId));
                    string alternateKey = alternateValue == null ? null : StringBuilderText.Call(alternateValue);
                    alternateKey = alternateKey == null ? null : LiftHolder34.Invoke(alternateKey);
                    // Keys that fail the InstanceHolder0484 check are skipped, so null keys never
                    // reach the dictionary.
                    if (!InstanceHolder0484.Invoke(primaryKey))
                    {
                        SingletonHolder324.Call(cars, primaryKey, item);
                    }

                    // The alternate key is only indexed for cars of the Schindler EMS type. Other
                    // cars are reachable only by their primary value.
                    if (InstanceHolder0945.Call(item) == LiftCar.EMSTypes.Schindler)
                    {
                        if (!InstanceHolder0484.Invoke(alternateKey))
                        {
                            SingletonHolder324.Call(cars, alternateKey, item);
                        }
                    }
                }

                SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                    SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(213082), SharedHolder1112.Call(cars)),
                    Array.Empty<object>());
            }
        }

        /// <summary>
        /// Stops the client: it clears running, detaches the data-change
        /// handler and tears down the socket. It is async void, so callers cannot await it and
        /// exceptions outside the inner catches are not seen by them.
        /// </summary>
        public async void StopAsync()
        {
            // Returns at once when not running, so a second stop, or a stop before Start, does
            // nothing.
            if (!running)
            {
                return;
            }

            // Cleared before the first await, so the next loop check in RunAsync, or its failure
            // path, sees it and exits instead of reconnecting.
            running = false;
            SelfInstanceHolder107.Call(InstanceHolder1336.Call(serverConnection),
                new EventHandler<MessageReceivedEventArgs>(OnMessageReceived));
            try
            {
                CancellationTokenSource source = cancellationSource;
                if (source != null)
                {
                    DualHolder131.Invoke(source);
                }

                // The close handshake is only tried on an Open socket. Any other state goes
                // straight to the finally block, which releases the socket.
                if (webSocket != null && SocketStateProxy.Call(webSocket) == WebSocketState.Open)
                {
                    try
                    {
                        // The close waits at most as long as the source built from
                        // Delay.Invoke(5d) allows. When that source fires, the
                        // OperationCanceledException is caught below.
                        using (CancellationTokenSource closeTimeout = SingletonHolder224.Invoke(Delay.Invoke(5d)))
                        {
                            await SocketCloseProxy.Call(webSocket, WebSocketCloseStatus.NormalClosure,
                                ResourceStrings.FromMilliseconds(292896), InstanceHolder023.Call(closeTimeout));
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        SingletonHolder12811.Invoke(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571),
                            ResourceStrings.FromMilliseconds(292929), Array.Empty<object>());
                        // After a close timeout the socket goes through StateHolder075, the same
                        // call CloseConnection makes, before the finally block releases it.
                        StateHolder075.Call(webSocket);
                    }
                    catch (WebSocketException ex)
                    {
                        // A protocol error during close is logged as a warning and shutdown
                        // continues in the finally block.
                        TabStrip.Invoke(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), ex,
                            ResourceStrings.FromMilliseconds(293002), Array.Empty<object>());
                    }
                }
            }
            finally
            {
                // Runs whether the close succeeded, timed out or threw. Socket and source are
                // released and nulled, so a later Start builds fresh ones, and the stop review is
                // written in every case.
                ClientWebSocket socket = webSocket;
                if (socket != null)
                {
                    SharedHolder032.Call(socket);
                }

                webSocket = null;
                CancellationTokenSource oldSource = cancellationSource;
                if (oldSource != null)
                {
                    Holder0813.Invoke(oldSource);
                }

                cancellationSource = null;
                service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownload,
                    InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(293107)));
            }
        }

        /// <summary>
        /// One loop pass is one connection attempt. reconnectAttempts feeds the backoff,
        /// LoggerErrorCount feeds the Disconnected threshold, and both restart from zero whenever a
        /// connect succeeds.
        /// </summary>
        private async Task RunAsync()
        {
            int reconnectAttempts = 0;
            LoggerErrorCount = 0;
            while (running)
            {
                Exception error;
                try
                {
                    // Any throw from connecting or subscribing lands in the catch below and counts
                    // as one failed attempt.
                    await ConnectAndSubscribeAsync();
                    reconnectAttempts = 0;
                    ResetErrorCount();
                    service.MarkAsConnected();
                    // The connection lives as long as the receive task. If it faults, the
                    // exception comes out of this await and is handled like a failed connect.
                    if (receiveTask != null)
                    {
                        await receiveTask;
                    }

                    // After a receive task ends without error while still running, the loop pauses
                    // through SharedHolder60 with 500 and reconnects. This path does not touch the
                    // error count or the backoff.
                    if (running)
                    {
                        SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                            ResourceStrings.FromMilliseconds(292526), Array.Empty<object>());
                        await SharedHolder60.Invoke(500);
                    }

                    // Skips the failure handling, so an ordinary end of connection is never
                    // counted as an error.
                    continue;
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                // A failure caused by StopAsync ends the loop without logging an error or waiting.
                if (!running)
                {
                    break;
                }

                LoggerErrorCount = LoggerErrorCount + 1;
                reconnectAttempts++;
                // Source and socket are released before the wait, so no half-open connection is
                // kept during the backoff.
                CloseConnection();
                TabStrip.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), error,
                    Sentinel1112.Invoke(ResourceStrings.FromMilliseconds(292641), LoggerErrorCount, MaxConsecutiveErrors),
                    Array.Empty<object>());
                // With the default of 5, failures one to five only log. The sixth consecutive
                // failure and every later one raise Disconnected, until a successful connect
                // resets the count.
                if (MaxConsecutiveErrors >= 0 && LoggerErrorCount > MaxConsecutiveErrors)
                {
                    RaiseDisconnected();
                }

                // The attempt count is capped at 3 through MinValueProxy before Holder013 is
                // applied with 2, so the growth stops after the third attempt. The product is then
                // held against MaxReconnectDelayMs.
                int delay = MinValueProxy.Invoke(BaseRetryDelayMs * (int)Holder013.Invoke(2d, MinValueProxy.Invoke(reconnectAttempts, 3)),
                    MaxReconnectDelayMs);
                // The jitter bounds are a tenth of the delay in integer division. A delay of 2000
                // gives bounds of -200 and 200, and a delay of 10000 gives -1000 and 1000.
                int jitter = StateHolder038.Call(random, -delay / 10, delay / 10);
                // MarkerBj with 1000 is applied to the jittered value before it is used as the
                // wait.
                delay = MarkerBj.Invoke(1000, delay + jitter);
                SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                    Sentinel1112.Invoke(ResourceStrings.FromMilliseconds(292722), delay, reconnectAttempts),
                    Array.Empty<object>());
                await SharedHolder60.Invoke(delay);
            }
        }

        /// <summary>
        /// Each step throws on failure, so RunAsync sees one exception per bad attempt: the
        /// endpoint check, source and socket renewal, certificate, URI, connect, and subscriptions.
        /// The receive task is started only after all of them succeed.
        /// </summary>
        private async Task ConnectAndSubscribeAsync()
        {
            // Checks the endpoint before any socket or source is created. A failure logs an error
            // and throws, which RunAsync counts as a failed attempt.
            if (InstanceHolder0484.Invoke(SelfInstanceHolder035.Call(settings)))
            {
                SingletonHolder12811.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571),
                    ResourceStrings.FromMilliseconds(289806), Array.Empty<object>());
                throw SingletonHolder13410.Invoke(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(289877)));
            }

            // The previous source is passed to DualHolder131 and then Holder0813, the same pair
            // CloseConnection and StopAsync use, before a new one replaces it.
            if (cancellationSource != null)
            {
                DualHolder131.Invoke(cancellationSource);
            }

            if (cancellationSource != null)
            {
                Holder0813.Invoke(cancellationSource);
            }

            cancellationSource = StaticHolder139.Invoke();
            ClientWebSocket oldSocket = webSocket;
            if (oldSocket != null)
            {
                SharedHolder032.Call(oldSocket);
            }

            // A ClientWebSocket instance can be connected only once, so every attempt needs a new
            // one. The old instance was released just above.
            webSocket = Holder08.Invoke();
            SingletonHolder09312.Call(SingletonHolder04113.Call(webSocket),
                Delay.Invoke(MarkerBj.Invoke(5, ReceiveTimeoutSeconds)));
            SingletonHolder0646.Call(SingletonHolder04113.Call(webSocket), ResourceStrings.FromMilliseconds(188470),
                ResourceStrings.FromMilliseconds(289934));
            // Holder0633 is called with Tls12 on every attempt, before the certificate is attached
            // and the connection opened.
            Holder0633.Invoke(SecurityProtocolType.Tls12);
            CertificateLoader.CertificateLoadResult certificateResult = CertificateLoader.LoadCertificate(
                MarkerBm.Call(settings), Holder1162.Call(settings));
            // A failed load logs, adds a review and then throws. The result's own exception is
            // thrown when it carries one, otherwise an exception built from SingletonHolder0615's
            // value.
            if (!InstanceHolder0779.Call(certificateResult))
            {
                SingletonHolder12811.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571),
                    SingletonHolder24.Invoke(ResourceStrings.FromMilliseconds(289953), SingletonHolder0615.Call(certificateResult)),
                    Array.Empty<object>());
                service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownloadError,
                    SingletonHolder14010.Invoke(ResourceStrings.FromMilliseconds(290020),
                        new object[] { SingletonHolder0615.Call(certificateResult) }));
                Exception error = TokenHolder139.Call(certificateResult);
                if (error == null)
                {
                    error = SingletonHolder13410.Invoke(SingletonHolder0615.Call(certificateResult));
                }

                throw error;
            }

            // The loaded certificate is attached through the socket's SingletonHolder04113 object
            // before connecting, and its two identifying values are logged at debug level.
            X509Certificate2 certificate = SingletonHolder0510.Call(certificateResult);
            SingletonHolder0969.Call(SharedHolder16.Call(SingletonHolder04113.Call(webSocket)), certificate);
            SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                InstanceHolder13010.Invoke(ResourceStrings.FromMilliseconds(290123), CertificateSubjectProxy.Call(certificate),
                    ResourceStrings.FromMilliseconds(290204), SingletonHolder0032.Call(certificate)),
                Array.Empty<object>());
            Uri uri;
            // A bad endpoint string is logged, reviewed and rethrown with a bare throw, so
            // RunAsync gets the original exception and stack.
            try
            {
                uri = Holder1242.Invoke(SelfInstanceHolder035.Call(settings));
            }
            catch (Exception ex)
            {
                TabStrip.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex,
                    SingletonHolder24.Invoke(ResourceStrings.FromMilliseconds(290231), SelfInstanceHolder035.Call(settings)),
                    Array.Empty<object>());
                service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownloadError,
                    InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(290288)));
                throw;
            }

            service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownload,
                SingletonHolder14010.Invoke(ResourceStrings.FromMilliseconds(290387),
                    new object[] { SelfInstanceHolder035.Call(settings) }));
            SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                SingletonHolder04011.Invoke(ResourceStrings.FromMilliseconds(290462), SelfInstanceHolder035.Call(settings),
                    ReceiveTimeoutSeconds, (WsSubscriptions?.Length ?? 0)),
                Array.Empty<object>());
            // The connect is cancelled when either the client's own source or the one built from
            // Delay.Invoke(20d) fires, because the linked source combines both tokens. Both the
            // timeout and the linked sources are disposed when this block ends.
            using (CancellationTokenSource connectTimeout = SingletonHolder224.Invoke(Delay.Invoke(20d)))
            using (CancellationTokenSource linkedSource = DefaultInstanceHolderAL.Invoke(
                       InstanceHolder023.Call(cancellationSource), InstanceHolder023.Call(connectTimeout)))
            {
                try
                {
                    await SingletonHolder1088.Call(webSocket, uri, InstanceHolder023.Call(linkedSource));
                    SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(290579),
                        SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(290618), SocketStateProxy.Call(webSocket)),
                        Array.Empty<object>());
                    service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownload,
                        InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(290669)));
                }
                catch (OperationCanceledException exception)
                {
                    // Tells the two cancellation causes apart by testing cancellationSource. The
                    // client's own cancellation is only logged at debug level, while the other
                    // case logs an error and adds a review. Either way the exception is rethrown.
                    if (SharedHolder1222.Call(cancellationSource))
                    {
                        SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                            ResourceStrings.FromMilliseconds(290758), Array.Empty<object>());
                    }
                    else
                    {
                        SingletonHolder12811.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571),
                            ResourceStrings.FromMilliseconds(290855), Array.Empty<object>());
                        service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownloadError,
                            InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(291113)));
                    }

                    throw exception;
                }
                catch (WebSocketException ex)
                {
                    TabStrip.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex,
                        ResourceStrings.FromMilliseconds(291301), Array.Empty<object>());
                    service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownloadError,
                        SingletonHolder14010.Invoke(ResourceStrings.FromMilliseconds(291549),
                            new object[] { InstanceHolder04210.Call(ex) }));
                    throw;
                }
                catch (Exception ex)
                {
                    TabStrip.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex,
                        ResourceStrings.FromMilliseconds(291628), Array.Empty<object>());
                    service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownloadError,
                        SingletonHolder14010.Invoke(ResourceStrings.FromMilliseconds(291549),
                            new object[] { InstanceHolder04210.Call(ex) ?? ResourceStrings.FromMilliseconds(46805) }));
                    throw;
                }

                try
                {
                    // A null array counts as empty, and entries failing the InstanceHolder0484
                    // check are skipped without sending anything.
                    string[] subscriptions = WsSubscriptions ?? Array.Empty<string>();
                    foreach (string subscription in subscriptions)
                    {
                        if (InstanceHolder0484.Invoke(subscription))
                        {
                            continue;
                        }

                        JObject request;
                        // The comparison ignores case using ordinal rules. These two names get a
                        // nested options object holding a boolean true, and every other name sends
                        // a request with the same two fields and no options.
                        if (ComponentSlot029.Invoke(subscription, ResourceStrings.FromMilliseconds(214982), StringComparison.OrdinalIgnoreCase)
                            || ComponentSlot029.Invoke(subscription, ResourceStrings.FromMilliseconds(215011), StringComparison.OrdinalIgnoreCase))
                        {
                            JObject options = SingletonHolder565.Invoke();
                            SingletonHolder0399.Call(options, ResourceStrings.FromMilliseconds(213413), SingletonHolder942.Invoke(true));
                            request = SingletonHolder565.Invoke();
                            SingletonHolder0399.Call(request, ResourceStrings.FromMilliseconds(242175),
                                ComponentSlot034.Invoke(ResourceStrings.FromMilliseconds(291733)));
                            SingletonHolder0399.Call(request, ResourceStrings.FromMilliseconds(291752),
                                ComponentSlot034.Invoke(subscription));
                            SingletonHolder0399.Call(request, ResourceStrings.FromMilliseconds(291775), options);
                        }
                        else
                        {
                            request = SingletonHolder565.Invoke();
                            SingletonHolder0399.Call(request, ResourceStrings.FromMilliseconds(242175),
                                ComponentSlot034.Invoke(ResourceStrings.FromMilliseconds(291733)));
                            SingletonHolder0399.Call(request, ResourceStrings.FromMilliseconds(291752),
                                ComponentSlot034.Invoke(subscription));
                        }

                        // Serialised as compact JSON with no converters, so each request is a
                        // single line of text.
                        string text = InstanceHolder0152.Call(request, Formatting.None, Array.Empty<JsonConverter>());
                        // SendAsync returns quietly when the socket is not Open and logs its own
                        // exceptions, so a send problem does not reach the catch below.
                        await SendAsync(text);
                        SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                            SingletonHolder24.Invoke(ResourceStrings.FromMilliseconds(291794), subscription),
                            Array.Empty<object>());
                    }

                    service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownload,
                        SingletonHolder14010.Invoke(ResourceStrings.FromMilliseconds(291837),
                            new object[] { (WsSubscriptions?.Length ?? 0) }));
                }
                catch (Exception ex)
                {
                    TabStrip.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex,
                        ResourceStrings.FromMilliseconds(291932), Array.Empty<object>());
                    service.AddReviewEntry(ReviewBase.Levels.Info, ReviewBase.Transitions.FmControllerCfgDownloadError,
                        SingletonHolder14010.Invoke(ResourceStrings.FromMilliseconds(292059),
                            new object[] { InstanceHolder04210.Call(ex) ?? ResourceStrings.FromMilliseconds(46805) }));
                    throw;
                }

                // Started last, inside the using blocks. StartReceiveLoop reads cancellationSource
                // at that moment, so the loop gets this attempt's token, and RunAsync awaits the
                // stored task.
                receiveTask = SingletonHolder0511.Invoke(new Func<Task>(StartReceiveLoop));
            }
        }

        /// <summary>
        /// Parses one raw message, reads the type field and the data object, then dispatches on the
        /// normalised type. The first two types go to their handlers, the next three become reviews
        /// at Error level with fixed transitions, and any other type becomes an unknown-message
        /// review.
        /// </summary>
        private void HandleMessage(string message)
        {
            try
            {
                JObject jsonData = JsonParseProxy.Invoke(message);
                JToken jToken = InstanceHolder0389.Call(jsonData, ResourceStrings.FromMilliseconds(155120));
                // A missing type field becomes an empty string, which NormalizeMessageType maps to
                // its fallback value.
                string text = (jToken != null ? StringBuilderText.Call(jToken) : null) ?? "";
                JObject jObject = InstanceHolder0389.Call(jsonData, ResourceStrings.FromMilliseconds(92696)) as JObject;
                // Without a data object no handler can run, so the message is reviewed as unknown
                // with a fixed reason.
                if (jObject == null)
                {
                    AddUnknownMessageReview(message, ResourceStrings.FromMilliseconds(213199));
                    return;
                }

                string messageType = NormalizeMessageType(text);
                if (SingletonHolder0932.Invoke(messageType, ResourceStrings.FromMilliseconds(173183)))
                {
                    HandleFirstMessageType(jObject, message);
                }
                else if (SingletonHolder0932.Invoke(messageType, ResourceStrings.FromMilliseconds(213224)))
                {
                    HandleSecondMessageType(jObject, message);
                }
                else if (SingletonHolder0932.Invoke(messageType, ResourceStrings.FromMilliseconds(213245)))
                {
                    AddMessageReview(messageType, jObject, message, ReviewBase.Transitions.FmSeaIdInvalidDetail,
                        ReviewBase.Levels.Error);
                }
                else if (SingletonHolder0932.Invoke(messageType, ResourceStrings.FromMilliseconds(213264)))
                {
                    AddMessageReview(messageType, jObject, message, ReviewBase.Transitions.FmControllerCfgDownload,
                        ReviewBase.Levels.Error);
                }
                else if (SingletonHolder0932.Invoke(messageType, ResourceStrings.FromMilliseconds(213291)))
                {
                    AddMessageReview(messageType, jObject, message, ReviewBase.Transitions.FmSeaIdInvalidDetail,
                        ReviewBase.Levels.Error);
                }
                else
                {
                    AddUnknownMessageReview(message, messageType);
                }
            }
            catch (Exception ex)
            {
                // Parse errors and handler failures are only logged and not rethrown, so one bad
                // message does not leave this method with an exception.
                TabStrip.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex,
                    ResourceStrings.FromMilliseconds(213344), Array.Empty<object>());
            }
        }

        /// <summary>
        /// Returns null both for a key that fails the InstanceHolder0484 check and for one that is
        /// not in the dictionary.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.LiftCar FindCar(string carKey)
        {
            if (!InstanceHolder0484.Invoke(carKey) && InstanceHolder1018.Call(cars, carKey, out var value))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// The review's fields are set through the action given to ThenApply. The controller is
        /// added only when the cached one is a Controller, and the description joins the message
        /// type with the compact JSON of the data object alone, not the whole message.
        /// </summary>
        private void AddMessageReview(
            string messageType, Newtonsoft.Json.Linq.JObject data, string floorName, IXLAVO.Integriti.DbObjects.ReviewBase.Transitions transition,
            IXLAVO.Integriti.DbObjects.ReviewBase.Levels level)
        {
            ReviewBuilder builder = new ReviewBuilder();
            builder.ThenApply(new Action<ReviewBuilder>(review =>
            {
                PebbleHandle.Call(review, SingletonHolder1236.Call(SingletonHolder1362.Call(serverConnection)));
                ValueHolder138.Call(review, floorName);
                InstanceHolder0074.Call(review, level);
                SharedHolder113.Call(review, transition);
                InstanceHolder1059.Call(review, new DateTimeOffset?(Singleton005.Invoke(InstanceHolder354.Invoke())));
            }));
            Controller liftController = controller as Controller;
            if (liftController != null)
            {
                SingletonHolder0966.Call(builder, liftController);
            }

            string json = InstanceHolder0152.Call(data, Formatting.None, Array.Empty<JsonConverter>());
            builder.AppendDescription(InstanceHolder13010.Invoke(ResourceStrings.FromMilliseconds(213963),
                messageType, ResourceStrings.FromMilliseconds(168901), json));
            serverConnection.CurrentProvider.TrackReview(builder.WithTimeGenerated()
                .Build());
        }

        /// <summary>
        /// Uses a fixed Error level and transition. The reason is placed in the description between
        /// two resource strings, and the controller is added under the same Controller check as
        /// AddMessageReview.
        /// </summary>
        private void AddUnknownMessageReview(string floorName, string reason)
        {
            ReviewBuilder builder = new ReviewBuilder();
            builder.ThenApply(new Action<ReviewBuilder>(review =>
            {
                PebbleHandle.Call(review, SingletonHolder1236.Call(SingletonHolder1362.Call(serverConnection)));
                ValueHolder138.Call(review, floorName);
                InstanceHolder0074.Call(review, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Error);
                SharedHolder113.Call(review, IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.FmFksAuthChallengeError);
                InstanceHolder1059.Call(review, new DateTimeOffset?(Singleton005.Invoke(InstanceHolder354.Invoke())));
            }));
            Controller liftController = controller as Controller;
            if (liftController != null)
            {
                SingletonHolder0966.Call(builder, liftController);
            }

            builder.AppendDescription(TokenHolder084.Invoke(ResourceStrings.FromMilliseconds(213974), reason,
                ResourceStrings.FromMilliseconds(11049)));
            serverConnection.CurrentProvider.TrackReview(builder.WithTimeGenerated()
                .Build());
        }

        /// <summary>
        /// Only DataChangedMessage instances are handled. The checks run in a fixed order, so a
        /// message that SingletonHolder356 matches for both floor and car reloads floors only.
        /// </summary>
        private void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs args)
        {
            IXLAVO.ORM.DataChangedMessage dataChangedMessage = SingletonHolder1395.Call(args) as IXLAVO.ORM.DataChangedMessage;
            if (dataChangedMessage == null)
            {
                return;
            }

            // A message that matches both types under InstanceHolder11110 is ignored entirely.
            if (InstanceHolder11110.Invoke(Holder91.Call(dataChangedMessage), typeof(LiftFloor)))
            {
                if (InstanceHolder11110.Invoke(Holder91.Call(dataChangedMessage), typeof(LiftCar)))
                {
                    return;
                }
            }

            if (SingletonHolder356.Invoke(Holder91.Call(dataChangedMessage), typeof(LiftFloor)))
            {
                // OfType<long> drops ids that are not boxed longs, and ToList takes a copy, so the
                // deferred reload works on a fixed list.
                List<long> floorIds = (ServiceHolder139.Call(dataChangedMessage)).OfType<long>().ToList();
                System.Action action = () => ReloadFloors(floorIds);
                // The reload runs through DefaultInstanceHolderAJ, not inline in this handler, so
                // the database query happens outside the message callback itself.
                DefaultInstanceHolderAJ.Invoke(action, Array.Empty<object>());
                return;
            }

            if (SingletonHolder356.Invoke(Holder91.Call(dataChangedMessage), typeof(LiftCar)))
            {
                List<long> carIds = (ServiceHolder139.Call(dataChangedMessage)).OfType<long>().ToList();
                System.Action action2 = () => ReloadCars(carIds);
                DefaultInstanceHolderAJ.Invoke(action2, Array.Empty<object>());
            }
        }

        /// <summary>
        /// An empty or null id list returns at once. Only keys derived from the reloaded cars are
        /// written, so entries for all other cars stay untouched.
        /// </summary>
        private void ReloadCars(System.Collections.Generic.List<long> carIds)
        {
            if (carIds == null || IdListCountProxy.Call(carIds) == 0)
            {
                return;
            }

            // Only the primary car field id gates this reload.
            if (!Sentinel108.Invoke(ref carFieldId))
            {
                return;
            }

            using (ISession session = InstanceHolder0618.Call(serverConnection))
            {
                // The query selects only the changed cars by id. The settings filter used in
                // LoadCars is not applied here.
                List<LiftCar> list = SingletonHolder12015.Call(SingletonHolder0695.Call(
                    session.CreateQuery<LiftCar>(),
                    MarkerFf.Invoke(ResourceStrings.FromMilliseconds(3385), carIds)));
                foreach (LiftCar item in list)
                {
                    CustomValueAccessor customValueAccessor = SelfHolder120.Invoke(item);
                    object primaryValue = InstanceHolder0894.Call(customValueAccessor, TokenHolder019.Invoke(ref carFieldId));
                    string primaryKey = primaryValue == null ? null : StringBuilderText.Call(primaryValue);
                    primaryKey = primaryKey == null ? null : LiftHolder34.Invoke(primaryKey);
                    object alternateValue = InstanceHolder0894.Call(customValueAccessor, TokenHolder019.Invoke(ref carAlternateFieldId));
                    string alternateKey = alternateValue == null ? null : StringBuilderText.Call(alternateValue);
                    alternateKey = alternateKey == null ? null : LiftHolder34.Invoke(alternateKey);
                    if (!InstanceHolder0484.Invoke(primaryKey))
                    {
                        SingletonHolder324.Call(cars, primaryKey, item);
                    }

                    if (InstanceHolder0945.Call(item) == LiftCar.EMSTypes.Schindler)
                    {
                        if (!InstanceHolder0484.Invoke(alternateKey))
                        {
                            SingletonHolder324.Call(cars, alternateKey, item);
                        }
                    }
                }

                // Logs how many cars the query returned, not the dictionary size.
                SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                    SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(214019), ComponentSlot047.Call(list)),
                    Array.Empty<object>());
            }
        }

        /// <summary>
        /// Looks up the five definitions by pairing the same first resource key with a different
        /// value each time. The ids are stored, or set to null when a definition is absent.
        /// </summary>
        private void LoadCustomFieldIds()
        {
            using (ISession session = InstanceHolder0618.Call(serverConnection))
            {
                CustomFieldDefinition floorDefinition = SentinelHolder089.Call(Holder74.Call(session.CreateQuery<CustomFieldDefinition>(),
                    LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(187320), ResourceStrings.FromMilliseconds(205106))));
                CustomFieldDefinition floorGroupDefinition = SentinelHolder089.Call(Holder74.Call(session.CreateQuery<CustomFieldDefinition>(),
                    LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(187320), ResourceStrings.FromMilliseconds(202973))));
                CustomFieldDefinition floorLevelDefinition = SentinelHolder089.Call(Holder74.Call(session.CreateQuery<CustomFieldDefinition>(),
                    LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(187320), ResourceStrings.FromMilliseconds(202934))));
                CustomFieldDefinition carDefinition = SentinelHolder089.Call(Holder74.Call(session.CreateQuery<CustomFieldDefinition>(),
                    LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(187320), ResourceStrings.FromMilliseconds(188134))));
                CustomFieldDefinition carAlternateDefinition = SentinelHolder089.Call(Holder74.Call(session.CreateQuery<CustomFieldDefinition>(),
                    LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(187320), ResourceStrings.FromMilliseconds(207517))));
                floorFieldId = floorDefinition == null ? null : StaticHolder001.Invoke(floorDefinition);
                floorGroupFieldId = floorGroupDefinition == null ? null : StaticHolder001.Invoke(floorGroupDefinition);
                floorLevelFieldId = floorLevelDefinition == null ? null : StaticHolder001.Invoke(floorLevelDefinition);
                carFieldId = carDefinition == null ? null : StaticHolder001.Invoke(carDefinition);
                carAlternateFieldId = carAlternateDefinition == null ? null : StaticHolder001.Invoke(carAlternateDefinition);
                // A missing definition only logs a warning. Each loader gates on the ids it needs,
                // so Start still continues.
                if (!Sentinel108.Invoke(ref floorFieldId) ||
                    !Sentinel108.Invoke(ref floorGroupFieldId) ||
                    !Sentinel108.Invoke(ref floorLevelFieldId) ||
                    !Sentinel108.Invoke(ref carFieldId) ||
                    !Sentinel108.Invoke(ref carAlternateFieldId))
                {
                    SingletonHolder12811.Invoke(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571),
                        ResourceStrings.FromMilliseconds(214128), Array.Empty<object>());
                }
            }
        }

        /// <summary>
        /// Rebuilds the floor index from floors that match the settings filter, and picks the
        /// controller used by reviews from those floors.
        /// </summary>
        private void LoadFloors()
        {
            // The level field id is checked here as well, since it is read in the loop below.
            if (!Sentinel108.Invoke(ref floorFieldId) || !Sentinel108.Invoke(ref floorGroupFieldId) ||
                !Sentinel108.Invoke(ref floorLevelFieldId))
            {
                SingletonHolder12811.Invoke(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571),
                    ResourceStrings.FromMilliseconds(214266), Array.Empty<object>());
                return;
            }

            using (ISession session = InstanceHolder0618.Call(serverConnection))
            {
                List<LiftFloor> list = SharedHolder1382.Call(InstanceHolder12812.Call(
                    session.CreateQuery<LiftFloor>(),
                    LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(213045), SingletonHolder0746.Call(settings))));
                // controller is reset here so it is derived again from this load's floors rather
                // than kept from an earlier one.
                SingletonHolder0878.Call(floors);
                controller = null;
                foreach (LiftFloor item in list)
                {
                    CustomValueAccessor customValueAccessor = SelfHolder120.Invoke(item);
                    object groupValue = InstanceHolder0894.Call(customValueAccessor, TokenHolder019.Invoke(ref floorGroupFieldId));
                    string groupKey = groupValue == null ? null : StringBuilderText.Call(groupValue);
                    groupKey = groupKey == null ? null : LiftHolder34.Invoke(groupKey);
                    object floorValue = InstanceHolder0894.Call(customValueAccessor, TokenHolder019.Invoke(ref floorLevelFieldId));
                    string floorKey = floorValue == null ? null : StringBuilderText.Call(floorValue);
                    floorKey = floorKey == null ? null : LiftHolder34.Invoke(floorKey);
                    // Both parts must pass the check. For example, group A and level 3 are joined
                    // with the separator resource string into one key. A floor missing either part
                    // is not indexed but can still supply the controller.
                    if (!InstanceHolder0484.Invoke(groupKey) && !InstanceHolder0484.Invoke(floorKey))
                    {
                        string key = TokenHolder084.Invoke(groupKey, ResourceStrings.FromMilliseconds(163419), floorKey);
                        SingletonHolder1025.Call(floors, key, item);
                    }

                    // The first floor with a non-null TokenHolder116 value wins, and later floors
                    // cannot replace it within this load.
                    if (controller == null)
                    {
                        if (TokenHolder116.Call(item) != null)
                        {
                            controller = TokenHolder116.Call(item);
                        }
                    }
                }

                SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                    SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(214375), InstanceHolder0128.Call(floors)),
                    Array.Empty<object>());
            }
        }

        /// <summary>
        /// Releases the source and the socket in two separate try blocks, so a failure on the first
        /// step still lets the socket be released. Both fields end up null in either case.
        /// </summary>
        private void CloseConnection()
        {
            try
            {
                CancellationTokenSource source = cancellationSource;
                if (source != null)
                {
                    DualHolder131.Invoke(source);
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged at Info level and not rethrown, because RunAsync calls
                // this in the middle of its failure handling.
                TabStrip.Invoke(LogLevel.Info, ResourceStrings.FromMilliseconds(1571), ex,
                    ResourceStrings.FromMilliseconds(214488), Array.Empty<object>());
            }
            finally
            {
                CancellationTokenSource oldSource = cancellationSource;
                if (oldSource != null)
                {
                    Holder0813.Invoke(oldSource);
                }

                cancellationSource = null;
            }

            try
            {
                if (webSocket != null)
                {
                    // StateHolder075 runs before SharedHolder032 on the same socket, the same
                    // order StopAsync uses after a close timeout.
                    StateHolder075.Call(webSocket);
                    SharedHolder032.Call(webSocket);
                }
            }
            catch (Exception ex)
            {
                TabStrip.Invoke(LogLevel.Info, ResourceStrings.FromMilliseconds(1571), ex,
                    ResourceStrings.FromMilliseconds(214601), Array.Empty<object>());
            }
            finally
            {
                webSocket = null;
            }
        }

        /// <summary>
        /// Same key scheme and checks as LoadFloors, but limited to the given ids and without the
        /// settings filter. Entries for other floors are left alone.
        /// </summary>
        private void ReloadFloors(System.Collections.Generic.List<long> floorIds)
        {
            if (floorIds == null || IdListCountProxy.Call(floorIds) == 0)
            {
                return;
            }

            if (!Sentinel108.Invoke(ref floorFieldId) ||
                !Sentinel108.Invoke(ref floorGroupFieldId) ||
                !Sentinel108.Invoke(ref floorLevelFieldId))
            {
                return;
            }

            using (ISession session = InstanceHolder0618.Call(serverConnection))
            {
                List<LiftFloor> list = SharedHolder1382.Call(InstanceHolder12812.Call(
                    session.CreateQuery<LiftFloor>(),
                    MarkerFf.Invoke(ResourceStrings.FromMilliseconds(3385), floorIds)));
                foreach (LiftFloor item in list)
                {
                    CustomValueAccessor customValueAccessor = SelfHolder120.Invoke(item);
                    object groupValue = InstanceHolder0894.Call(customValueAccessor, TokenHolder019.Invoke(ref floorGroupFieldId));
                    string groupKey = groupValue == null ? null : StringBuilderText.Call(groupValue);
                    groupKey = groupKey == null ? null : LiftHolder34.Invoke(groupKey);
                    object floorValue = InstanceHolder0894.Call(customValueAccessor, TokenHolder019.Invoke(ref floorLevelFieldId));
                    string floorKey = floorValue == null ? null : StringBuilderText.Call(floorValue);
                    floorKey = floorKey == null ? null : LiftHolder34.Invoke(floorKey);
                    if (!InstanceHolder0484.Invoke(groupKey) && !InstanceHolder0484.Invoke(floorKey))
                    {
                        string key = TokenHolder084.Invoke(groupKey, ResourceStrings.FromMilliseconds(163419), floorKey);
                        SingletonHolder1025.Call(floors, key, item);
                    }

                    // The controller is only filled here if it is still null, so a reload never
                    // replaces one that is already set.
                    if (controller == null)
                    {
                        if (TokenHolder116.Call(item) != null)
                        {
                            controller = TokenHolder116.Call(item);
                        }
                    }
                }

                SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571),
                    SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(214684), SingletonHolder007.Call(list)),
                    Array.Empty<object>());
            }
        }

        /// <summary>
        /// The lookup needs both a floor key and a group key in the same joined format the loaders
        /// use. A floor key alone returns null.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.LiftFloor FindFloor(
            string floorKey, string groupKey = null)
        {
            if (InstanceHolder0484.Invoke(floorKey))
            {
                return null;
            }

            if (!InstanceHolder0484.Invoke(groupKey))
            {
                string key = TokenHolder084.Invoke(groupKey,
                    ResourceStrings.FromMilliseconds(163419), floorKey);
                if (SingletonHolder14015.Call(floors, key, out var value))
                {
                    return value;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the entity id linked to a third-party id by the first matching row, or null.
        /// </summary>
        private long? FindEntityIdByThirdPartyId(string thirdPartyId)
        {
            if (InstanceHolder0484.Invoke(thirdPartyId))
            {
                return null;
            }

            try
            {
                using (ISession session = InstanceHolder0618.Call(serverConnection))
                {
                    // The ThirdPartyId comparison runs through the LINQ provider from
                    // CreateLinqQuery.
                    IXLAVO.ORM.LinqProvider.QueryableORMData<ThirdPartyEntityId>
                        queryableORMData = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId>();
                    IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId
                        thirdPartyEntityId = System.Linq.Queryable.FirstOrDefault<ThirdPartyEntityId>(
                            queryableORMData,
                            entity => entity.ThirdPartyId == thirdPartyId);
                    // ComponentSlot059 supplies the id from the matched row.
                    return thirdPartyEntityId != null ? new long?(ComponentSlot059.Invoke(thirdPartyEntityId)) : null;
                }
            }
            catch (Exception ex)
            {
                TabStrip.Invoke(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), ex,
                    SingletonHolder24.Invoke(ResourceStrings.FromMilliseconds(214789), thirdPartyId),
                    Array.Empty<object>());
                return null;
            }
        }

        /// <summary>
        /// Returns without sending when there is no socket or it is not Open. Send failures are
        /// logged as warnings and not rethrown.
        /// </summary>
        private async Task SendAsync(string message)
        {
            if (webSocket == null || SocketStateProxy.Call(webSocket) != WebSocketState.Open)
            {
                return;
            }

            try
            {
                byte[] buffer = SelfHolder055.Call(Utf8EncodingProxy.Invoke(), message);
                // The whole message goes out as a single text frame with the end-of-message flag
                // set.
                await InstanceHolder554.Call(webSocket, new ArraySegment<byte>(buffer), WebSocketMessageType.Text, true,
                    DialogPresenter.Invoke());
            }
            catch (Exception ex)
            {
                TabStrip.Invoke(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), ex,
                    ResourceStrings.FromMilliseconds(292833), Array.Empty<object>());
            }
        }

        /// <summary>
        /// Null text returns false. Otherwise the match is an ordinal, case-insensitive search for
        /// value anywhere in text.
        /// </summary>
        private static bool ContainsIgnoreCase(string text, string value)
        {
            if (text == null)
            {
                return false;
            }

            return InstanceHolder1173.Invoke(text, value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Empty input gives the fallback value. The known types are tested by containment in a
        /// fixed order and the first match wins, so a type whose name contains an earlier one maps
        /// to that earlier type.
        /// </summary>
        private static string NormalizeMessageType(string messageType)
        {
            if (InstanceHolder0484.Invoke(messageType))
            {
                return ResourceStrings.FromMilliseconds(46805);
            }

            // The value goes through LiftHolder34, and then InstanceHolder423 with '/' is applied
            // before matching.
            messageType = InstanceHolder423.Call(LiftHolder34.Call(messageType), new char[] { '/' });
            if (ContainsIgnoreCase(messageType, ResourceStrings.FromMilliseconds(173183)))
            {
                return ResourceStrings.FromMilliseconds(173183);
            }

            if (ContainsIgnoreCase(messageType, ResourceStrings.FromMilliseconds(213224)))
            {
                return ResourceStrings.FromMilliseconds(213224);
            }

            if (ContainsIgnoreCase(messageType, ResourceStrings.FromMilliseconds(213245)))
            {
                return ResourceStrings.FromMilliseconds(213245);
            }

            if (ContainsIgnoreCase(messageType, ResourceStrings.FromMilliseconds(213264)))
            {
                return ResourceStrings.FromMilliseconds(213264);
            }

            if (ContainsIgnoreCase(messageType, ResourceStrings.FromMilliseconds(213291)))
            {
                return ResourceStrings.FromMilliseconds(213291);
            }

            // An unknown type falls back to the first element that SingletonHolder12216 returns
            // for ':'. An empty first element gives the same fallback as empty input.
            string prefix = SingletonHolder12216.Call(messageType, new char[] { ':' })[0];
            if (!InstanceHolder0484.Invoke(prefix))
            {
                return prefix;
            }

            return ResourceStrings.FromMilliseconds(46805);
        }

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot leave it null. Handler exceptions are logged as warnings and do not reach
        /// RunAsync.
        /// </summary>
        private void RaiseDisconnected()
        {
            try
            {
                EventHandler handler = Disconnected;
                if (handler != null)
                {
                    SingletonHolder0235.Call(handler, this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                TabStrip.Invoke(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), ex,
                    ResourceStrings.FromMilliseconds(214866), Array.Empty<object>());
            }
        }

        /// <summary>
        /// Reads cancellationSource when it is called. ConnectAndSubscribeAsync calls it only after
        /// creating that attempt's source, so the receive loop is tied to the current connection.
        /// </summary>
        private Task StartReceiveLoop()
        {
            return ReceiveLoopAsync(InstanceHolder023.Call(cancellationSource));
        }
    }
}
