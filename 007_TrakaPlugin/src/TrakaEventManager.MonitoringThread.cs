using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Features.Review;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
using static IXLAVO.Integriti.Features.Review.ReviewMonitor;

namespace TrakaPlugin
{
    /// <summary>
    /// Simple event manager class to handle connection and monitoring of Traka events and add them to the Integriti review queue
    /// </summary>
    public class TrakaEventManager
    {
        /// <summary>
        /// Every review is constructed with this transition; the Traka-specific transition is
        /// passed separately to ReportReview.
        /// </summary>
        private const ReviewBase.Transitions NewOnlineEvent = ReviewBase.Transitions.UserTrigger;
        
        // The Traka module registered with the connection
        private TrakaModule _trakaModule;

        // Device info object
        private DeviceInfo _deviceInfo;

        // The online module config
        private TrakaSystemData _onlineData;

        // The integriti API object we can use to get data from he api
        private IApi _integritiApi;

        // The connection to the Traka system
        private ITrakaConnection _connection;

        // The connection monitoring thread
        private Thread _monitoringThread;

        // Thread event used to signal shutting down or monitoring wait period
        private AutoResetEvent _stopEvent;

        // Realtime Event listener to listn for realtimeevents
        private TrakaRESTListener _eventListener;

        // The thread safe logging object
        private LoggingOracle _logSting;

        // Shuttingdown flag
        private bool _isRunning = true;

        

        /// <summary>
        /// This only stores the dependencies; no listener, module or thread exists until Start.
        /// </summary>
        public TrakaEventManager(DeviceInfo deviceInfo, LoggingOracle loggingOracle, TrakaSystemData systemData,
            IApi api, ITrakaConnection connection)
        {
            // Store the definition and details of our Traka System to monitor
            this._deviceInfo = deviceInfo;

            // Store the main integriti log sting object
            this._logSting = loggingOracle;

            // Store the onlien module config
            this._onlineData = systemData;

            // Store the api object
            this._integritiApi = api;
            
            this._connection = connection;
        }

        /// <summary>
        /// Start the eventmanager to start montoring for events
        /// </summary>
        public void Start()
        {
            string hostName = Dns.GetHostName();
            // The header value is the Base64 of "client_id=...:client_secret=..." in UTF-8,
            // prefixed with "Basic ".
            byte[] encodedAccess = Encoding.UTF8.GetBytes(
                $"client_id={this._onlineData.Settings.ClientId}:client_secret={this._onlineData.Settings.ClientSecret}");
            string basicAcces = "Basic " + Convert.ToBase64String(encodedAccess);

            // Create the REST listener from the connection
            _eventListener = new TrakaRESTListener(new[]
            {
                // Read from the module config for the port to listen on
                $"http://{hostName}:{this._onlineData.Settings.PortToListen}/"
            }, HttpListenerManager.SecurityTypes.Anonymous,
                this._onlineData.Settings.ClientId,this._onlineData.Settings.ClientSecret, this._logSting);
            
            // RequestBody carries the same URL the listener is bound to. The name uses the trimmed
            // display name, e.g. " Door 1 " gives "Door 1-Event Monitor".
            this._trakaModule = new TrakaModule
            {
                Name = $"{_deviceInfo.DisplayName.Trim()}-Event Monitor",
                EventName = "RequireGrantCheck",
                RequireGrantCheck = true,
                AutoGrantEvent = "AutoGrantOnBorrowPass",
                RequestBody = $"http://{hostName}:{this._onlineData.Settings.PortToListen}/",
                CustomHeaders = new List<TrakaCustomHeader>()
                {
                    new TrakaCustomHeader()
                    {
                        Name = "Authorization",
                        Value = basicAcces
                    }
                },
                BaseUri = null
            };
            
            // The handler is attached before the listener starts, so every event raised after
            // Start reaches it.
            this._eventListener.EventReceived += OnTrakaEventReceived;
            
            // If the listener fails to start, no module is registered and no thread is created.
            if (this._eventListener.Start())
            {
                try
                {
                    // Connect to the traka system and create our Monitoring Thread
                    this._connection.AddTrakaModule(this._trakaModule);
                }
                catch (Exception ex)
                {
                    this._logSting.WriteExceptionToLog(
                        $"[TrakaIntegrationInterface] Caught Exception trying to Connect to {_deviceInfo.DisplayName}:",ex);
                    // _trakaModule is already set here, so Shutdown still attempts RemoveModule;
                    // _stopEvent is still null, so no Set happens.
                    this.Shutdown();
                    return;
                }

                // The event must exist before the thread starts because the loop waits on it.
                this._stopEvent = new AutoResetEvent(false);
                this._monitoringThread = new Thread(MonitorThreadProcedure);
                this._monitoringThread.Start();
                this._isRunning = true;
            }
        }


        

        /// <summary>
        /// Stop monitoring and Shutdown
        /// </summary>
        public void Shutdown()
        {
            // set the running flag to false
            this._isRunning = false;

            // Null when Start never reached thread creation.
            if (this._stopEvent != null)
            {
                //stop our monitoring thread by triggering the waitone
                this._stopEvent.Set();
            }
            
            // Remove our module
            if (this._trakaModule != null)
            {
                try
                {
                    this._connection.RemoveModule(this._trakaModule.GetUUID());
                }
                catch (Exception e)
                {
                    this._logSting.WriteExceptionToLog($"[TrakaIntegrationInterface] Caught Exception trying to Connect to {_trakaModule.GetUUID()}:", e);
                }
            }
            
            // The listener is stopped before the handler is detached.
            if (this._eventListener != null)
            {
                this._eventListener.Stop();
                this._eventListener.EventReceived -= OnTrakaEventReceived;
            }
        }

        /// <summary>
        /// The actual monitoring procedure run inside of a thread
        /// Every x amount of seconds, asks the connection to refresh our traka module
        /// </summary>
        private void MonitorThreadProcedure()
        {
            this._logSting.WriteToLog(LogLevel.Information, $"[TrakaIntegrationInterface] {_deviceInfo.DisplayName}: _isRunning: {_isRunning}");
            // Shutdown clears _isRunning and then sets _stopEvent, so the wait ends at once
            // instead of running the full delay. The delay is in seconds, so 30 waits 30000 ms.
            while (this._isRunning)
            {
                this._logSting.WriteToLog(LogLevel.Information, $"[TrakaIntegrationInterface] {this._trakaModule?.GetUUID() ?? "null"}: sending refresh event");
                try
                {
                    // A failed refresh is logged and the loop keeps going, so one error does not
                    // end monitoring.
                    this._connection.TriggerRefresh(this._trakaModule.GetUUID());
                }
                catch (Exception e)
                {
                    this._logSting.WriteExceptionToLog($"[TrakaIntegrationInterface] {this._trakaModule?.GetUUID()}: sending refresh event:", e);
                }
                // Wait 
                this._stopEvent.WaitOne(this._onlineData.Settings.MonitoringDelayInSeconds * 1000);
            }
        }

        /// <summary>
        /// Callback called by the REST listener when a traka event is recieved.
        /// </summary>
        /// <param name="sender">The Object that raised the event</param>
        /// <param name="realtimeEventArgs">The received traka event</param>
        public void OnTrakaEventReceived(object sender, IXLAVO.Util.EventArgs<TrakaEventBase> realtimeEventArgs)
        {
            // Realtime is tested before offline; any other event type is logged as a warning and
            // never reported.
            var realTimeEvent = realtimeEventArgs.Value as TrakaRealtimeEvent;
            if (realTimeEvent != null)
            {
                ProcessRealtimeEvent(realTimeEvent);
                return; // Exit trhe process data function:
            }
            
            var offlineEvent = realtimeEventArgs.Value as TrakaOfflineEvent;
            if (offlineEvent != null)
            {
                ProcessOfflineEvent(offlineEvent);
                return ; // Exit trhe process data function:
            }
            _logSting.WriteToLog(LogLevel.Warning, $"[TrakaIntegrationInterface] {realtimeEventArgs.Value.GetType().Name} : {realtimeEventArgs.Value} not supported from  {_deviceInfo.DisplayName}");

        }
        
        private void ProcessRealtimeEvent(TrakaRealtimeEvent trakaEvent)
        {
            // First make sure we process the traka user data into useable Integriti user objects
            List<string> debugMsgs = new List<string>();
            User user = GetIntegritiUserObject(trakaEvent);
            if (user != null)
            {
                debugMsgs.Add($"{user.Name ?? "Unknown"}");
            }
            // If no username was available but we got the card id
            if (!String.IsNullOrWhiteSpace(trakaEvent.Token))
            {
                debugMsgs.Add($"cardnumber = {trakaEvent.Token}");
            }
            
            
            var description = GetDescriptionOfTrakaEvent(trakaEvent, debugMsgs);
            
            // CAlculate our transition type
            var realtimeTransition = GetTransitionForTraaka(trakaEvent.EventType.ToString());

            // Generate our review date time
            var reviewDateTime = trakaEvent.EventDateTime != DateTime.MinValue ?
                trakaEvent.EventDateTime : DateTime.Now;
            
            // The review is only built when ReportReview invokes this factory. An EventDateTime of
            // MinValue is treated as unset and replaced by local now; with no matched user the
            // user subject is 0.
            var report = new Func<Review>(() =>
            {
                Review review = new Review(new DateTimeOffset(reviewDateTime), null, 
                    NewOnlineEvent, ReviewBase.Levels.UserTrigger, description, null);
                review.SetUserSubject(user?.ID ?? 0L);
                review.SetSourceSubject(trakaEvent.SourceId);
                return review;
            });

            ReportReview(_logSting, report, realtimeTransition, _integritiApi);

        }
        

        private void ProcessOfflineEvent(TrakaOfflineEvent trakaEvent)
        {
            // First make sure we process the traka user data into useable Integriti user objects
            List<string> debugMsgs = new List<string>();
            User user = GetIntegritiUserObject(trakaEvent);
            if (user != null)
            {
                // Only reached when a user matched; a user with no name is shown by its reference
                // instead.
                string userName = user.Name ?? $"cardnumber = {trakaEvent?.UserReference}";
                debugMsgs.Add(ReplaceRestrictedContent(userName));
            }
            
            if (!String.IsNullOrWhiteSpace(trakaEvent.DeviceId))
            {
                // A cabinet entry is added only when DeviceId is set and found in the map; a
                // missing short name falls back to the DeviceId.
                if (this._onlineData.EventDefinitionByCabinetIds.TryGetValue(trakaEvent.DeviceId,
                        out var trakaCabinetSystem))
                {
                    debugMsgs.Add(ReplaceRestrictedContent($"Cabinet = {trakaCabinetSystem?.CabinetShortName ?? trakaEvent?.DeviceId}"));
                }
            }

            
            var description = GetDescriptionOfTrakaEvent(trakaEvent, debugMsgs);
            
            // A null Granted counts as not granted, so the fallback transition is deny.
            var realtimeTransition = GetTransitionForTraaka(trakaEvent.EventType?.ToString(), trakaEvent.Granted != null && trakaEvent.Granted.Value);

            var report = new Func<Review>(() =>
            {
                // Offline events are always stamped with local receipt time, never with a time
                // taken from the event.
                Review review = new Review(new DateTimeOffset(DateTime.Now), null, 
                    NewOnlineEvent, ReviewBase.Levels.UserTrigger, description, null);
                review.SetUserSubject(user?.ID ?? 0L);
                review.SetSourceSubject(trakaEvent.DeviceId);
                return review;
            });

            ReportReview(_logSting, report, realtimeTransition, _integritiApi);
        }


        private string GetDescriptionOfTrakaEvent(TrakaEventBase trakaEvent, List<string> debugMsgs)
        {
            StringBuilder description = new StringBuilder();
            
            TrakaEventDefinition eventDef = null;
            if (_onlineData?.EventDefinitions != null)
            {
                // eventDef stays null when the event type has no definition, which selects the
                // generic wording below.
                if (_onlineData.EventDefinitions.TryGetValue(trakaEvent.EventType.ToString(), out eventDef))
                {
                }
            }

            if (eventDef == null)
            {
                var realtimeMethod = "";
                if (trakaEvent is TrakaRealtimeEvent rtEvent)
                {
                    realtimeMethod = $" [Realtime Method = {rtEvent.RealtimeMethod}]";
                }
                description.Append(
                    ReplaceRestrictedContent($"Received ({trakaEvent.EventType}) Traka Event from {_deviceInfo.DisplayName}.{realtimeMethod}"));
            }
            else
            {
                description.Append(ReplaceRestrictedContent($"{eventDef.Description} between {_deviceInfo.DisplayName} & {eventDef.Name}"));
            }

            // This adds to the caller's list, so it is part of the joined output below.
            if (trakaEvent.EventTypeId != null)
            {
                debugMsgs.Add($"EventTypeId = {trakaEvent.EventTypeId.Value}");
            }

            // Messages are joined by single spaces after an opening " [", e.g. ["A", "EventTypeId
            // = 5"] gives " [A EventTypeId = 5". An empty list appends nothing.
            bool first = true;
            foreach (string debugMsg in debugMsgs)
            {
                string debugData = debugMsg;
                if (first)
                {
                    first = false;
                    description.Append($" [{debugData}");
                }
                else
                {
                    description.Append($" {debugData}");
                }
            }

            return description.ToString();
        }
        
        /// <summary>
        /// Perform a lookup from Traka user details to Integriti users
        /// </summary>
        /// <param name="eventBase"></param>
        /// <returns>The Matching Integriti User, otherwise null</returns>
        private User GetIntegritiUserObject(TrakaEventBase eventBase)
        {
            if (String.IsNullOrWhiteSpace(eventBase.UserReference))
            {
                return null;
            }

            // Replace strips every "P-" in the reference, not just a leading one, e.g. "P-1234"
            // gives 1234; anything still non-numeric yields no user.
            if (!long.TryParse(eventBase.UserReference.Replace("P-", ""), out long data))
            {
                return null;
            }

            return _integritiApi.GetObject<User>(data);
        }
        
        private Transitions GetTransitionForTraaka(string trakaEvent, bool grant = false)
        {
            // First,  get the event rule definition for the object.
            if (trakaEvent == null || _onlineData?.EventDefinitions == null ||!_onlineData.EventDefinitions.TryGetValue(trakaEvent, out var eventDef))
            {
                // no definition
                _logSting.WriteToLog(LogLevel.Warning, $"No traka event definition found for event id:{trakaEvent} while processing queued events in monitor");
                // Realtime events never pass grant, so an unmatched realtime event always becomes
                // TrakaGenericDenyAccess; offline events use their Granted value.
                return grant == false ? Transitions.TrakaGenericDenyAccess : Transitions.TrakaGenericGrantAccess;
            }
            
            _logSting.WriteToLog(LogLevel.Debug, $"Processing Traka Gen Event {trakaEvent}({eventDef.Name})");
            
            // int.Parse throws FormatException for a non-numeric GenericEventId; the exception
            // leaves this method, so ReportReview is never reached for that event.
            int value = int.Parse(eventDef.GenericEventId);

            // Only the generic ids listed here get a specific transition; any other id falls back
            // to grant or deny, as when no definition exists.
            switch (value)
            {
                case 1010:
                case 2130:
                    return Transitions.TrakaGenericBorrow;
                case 1012:
                case 1015:
                case 1169:
                case 1225:
                    return Transitions.TrakaGenericTake;
                case 1013:
                case 2162:
                    return Transitions.TrakaGenericReturn;
                case 1120:
                    return Transitions.TrakaBorrowOverdue;
                case 1121:
                    return Transitions.TrakaReturnOverdue;
                case 1100:
                    return Transitions.TrakaGenericLogin;
                case 1101:
                    return Transitions.TrakaGenericLogout;
                default:
                    return grant == false ? Transitions.TrakaGenericDenyAccess : Transitions.TrakaGenericGrantAccess;
            }
        }
    }
}
