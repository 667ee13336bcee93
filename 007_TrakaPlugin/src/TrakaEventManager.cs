/*
 * Receives events from a Traka system over an HTTP listener, turns each into a review with a
 * transition type, and keeps a registered integration module alive by pinging it. Start builds the
 * listener and a module carrying Basic credentials, subscribes the event handler, registers the
 * module, then starts a thread that pings the module until Shutdown clears _running and signals
 * the wait handle. Incoming events are dispatched by runtime type to a realtime or an offline
 * handler. Both handlers use findUser, FormatEventTypeToIr4 and GetTransitionFromString, then pass
 * a Review factory delegate to the logger's SaveReview. Shutdown removes the module and stops the
 * listener, and Start also calls it when registration fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.Text;
using AssemblyMetadata;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace TrakaPlugin
{
  public class TrakaEventManager
  {
    /// <summary>
    /// Set in Start before the listener starts; while it is null, Shutdown skips module removal.
    /// </summary>
    private TrakaModule _trakaModule;
    private readonly DeviceInfo _deviceInfo;
    private readonly TrakaSystemData _systemData;
    private readonly IApi _api;

    private ITrakaConnection _connection;
    private Thread _reconnectionThread;
    /// <summary>
    /// Lets Shutdown wake the ping thread from its wait instead of leaving it to sleep out the full
    /// interval.
    /// </summary>
    private AutoResetEvent _reconnectTrigger;
    private TrakaRESTListener _listener;
    /// <summary>
    /// Starts true, so the ping loop runs as soon as its thread starts; Shutdown sets it false to
    /// end the loop.
    /// </summary>
    private bool _running = true;
    private LoggingOracle _logger;

    /// <summary>
    /// Every review is constructed with this transition, while the transition computed per event is
    /// passed to SaveReview separately.
    /// </summary>
    private const ReviewBase.Transitions TrakaOfflineTransition = ReviewBase.Transitions.CustomNonASDPlugin;


    public TrakaEventManager(DeviceInfo deviceInfo, LoggingOracle loggingOracle, TrakaSystemData systemData, IApi api, ITrakaConnection connection)
    {
      _deviceInfo = deviceInfo;
      _logger = loggingOracle;
      _systemData = systemData;
      _api = api;
      _connection = connection;
    }

    public void Start()
    {
      var hostname = System.Net.Dns.GetHostName();

      // For example, Name "dev" and Password "pw" give "dev:pw", so the header value becomes
      // "Basic ZGV2OnB3".
      byte[] bytes = Encoding.UTF8.GetBytes(string.Format("{0}:{1}", _systemData.DeviceData.Name, _systemData.DeviceData.Password));
      string plainCreds = "Basic " + Convert.ToBase64String(bytes);

      _listener = new TrakaRESTListener(
      new string[] { string.Format("http://{0}:{1}/", hostname, _systemData.DeviceData.EventListenerPort) },
      HttpListenerManager.SecurityTypes.None,
      _systemData.DeviceData.Name,
      _systemData.DeviceData.Password,
      _logger);

      var realtimeModule = new TrakaModule();

      realtimeModule.Name = "realtime_" + _deviceInfo.ToString() + "_module";
      realtimeModule.Key = "";
      realtimeModule.RegisterForEvents = true;
      realtimeModule.Type = "rs_modules";
      // Unlike the listener prefix, this has no scheme and no trailing slash, e.g. "srv1:8080".
      realtimeModule.EventCallbackUrl = string.Format("{0}:{1}", hostname, _systemData.DeviceData.EventListenerPort);

      List<TrakaCustomHeader> realtimeHeaders = new List<TrakaCustomHeader>();
      var authHeader = new TrakaCustomHeader();
      authHeader.Name = "Authorization";
      authHeader.Value = plainCreds;
      realtimeHeaders.Add(authHeader);
      realtimeModule.CustomHeaders = realtimeHeaders;
      realtimeModule.RawJsonEnvelope = null;

      // Set module
      _trakaModule = realtimeModule;

      // Accept and handle events in here.
      _listener.EventReceived += OnTrakaEventReceived;

      // On failure, Start returns without registering the module or starting the ping thread, but
      // _trakaModule is already set, so a later Shutdown still tries to remove it.
      if (!_listener.Start())
        return;

      try
      {
        _connection.RegisterIntegrationModule(_trakaModule);
      }
      catch (Exception ex)
      {
        // Shutdown here sets _running false, attempts to remove the module and stops the listener.
        _logger.WriteExceptionToLog($"Failed to register update module for controller {_deviceInfo}.", ex);
        Shutdown();
        return;
      }

      // start reconnection thread
      _reconnectTrigger = new AutoResetEvent(false);
      _reconnectionThread = new Thread(ReconnectionThreadFunction);
      _reconnectionThread.Start();

      _running = true;

    }

    public void Shutdown()
    {
      _running = false;

      // Waking the thread makes it re-check _running and leave its loop.
      if (_reconnectTrigger != null)
        _reconnectTrigger.Set();

      if (_trakaModule != null)
      {
        try
        {
          _connection.RemoveIntegrationModule(_trakaModule.Name);
        }
        catch (Exception ex)
        {
          _logger.WriteExceptionToLog($"Failed to delete realtime module {_trakaModule.Name}.", ex);
        }
      }

      if (_listener != null)
      {
        _listener.Stop();
        _listener.EventReceived -= OnTrakaEventReceived;
      }
    }

    private void ReconnectionThreadFunction()
    {
      _logger.WriteToLog(LogLevel.Debug, $"Reconnection thread started for controller {_deviceInfo} on {_running}");

      // Pings first and waits afterwards, so the first ping happens right after Start. Ping
      // failures are logged and the loop continues.
      while (_running)
      {
        _logger.WriteToLog(LogLevel.Debug, $"Attempting to update realtime module {_trakaModule?.Name ?? "none"}.");

        try
        {
          _connection.PingIntegrationModule(_trakaModule.Name);
        }
        catch (Exception ex)
        {
          _logger.WriteExceptionToLog($"Failed to update realtime module {_trakaModule?.Name}.", ex);
        }

        // Converts seconds to milliseconds, e.g. 30 becomes 30000. The wait returns early when
        // Shutdown sets the event.
        _reconnectTrigger.WaitOne(_systemData.DeviceData.ModulePingIntervalInSeconds * 1000);
      }
    }

    /// <summary>
    /// Realtime events are tested first, then offline events; any other type only produces a
    /// warning.
    /// </summary>
    public void OnTrakaEventReceived(object sender, IXLAVO.Util.EventArgs<TrakaEventBase> realtimeEventArgs)
    {
      
      var realtimeRealtimeEvent = realtimeEventArgs.Data as TrakaRealtimeEvent;
      if (realtimeRealtimeEvent != null)
      {
        ProcessRealtimeEvt(realtimeRealtimeEvent);
        return;
      }

      var offlineRealtimeEvent = realtimeEventArgs.Data as TrakaOfflineEvent;
      if (offlineRealtimeEvent != null)
      {
        ProcessOfflineEvt(offlineRealtimeEvent);
        return;
      }

      _logger.WriteToLog(LogLevel.Warning, $"Unhandled Traka Event: {realtimeEventArgs.Data.GetType().Name} {realtimeEventArgs.Data}, from {_deviceInfo} device");
    }

    /// <summary>
    /// Processes Traka RealTimeCollection events.
    /// </summary>
    private void ProcessRealtimeEvt(TrakaRealtimeEvent realtimeEvent)
    {
      // Process Events.
      List<string> formattedComments = new List<string>();

      // User name.
      var ir4User = findUser(realtimeEvent);
      // No line is added when no user is found; a found user with a null name is shown as
      // "Unknown".
      if (ir4User != null)
        formattedComments.Add($"User: {ir4User.Name ?? "Unknown"}");

      // Rfid/ Pin
      if (!string.IsNullOrWhiteSpace(realtimeEvent.IFobSerialNumber))
        formattedComments.Add($"Token Serial Number: {realtimeEvent.IFobSerialNumber}");

      // Adds the event number to formattedComments itself, so every other property must already be
      // in the list.
      string formattedComment = FormatEventTypeToIr4(realtimeEvent, formattedComments);
      // Realtime events never pass openAndClosed, so the door-open variants are not chosen here.
      var ir4TransitionType = GetTransitionFromString(realtimeEvent.EventCode.ToString());
      // A DateTime.MinValue timestamp counts as missing, and local current time is used instead.
      var time = realtimeEvent.Timestamp != DateTime.MinValue ? realtimeEvent.Timestamp : DateTime.Now;

      Func<Review> review = () => {

        var reviewObj = new Review(new DateTimeOffset(time), null, TrakaOfflineTransition, ReviewBase.Levels.High, formattedComment);

        // Falls back to 0 when no user was resolved.
        reviewObj.Entity_1_ID = ir4User?.ID ?? 0;
        reviewObj.Object_2 = realtimeEvent.LastCabinetSystemId;

        return reviewObj;
      };
      
      _logger.SaveReview(review, ir4TransitionType, _api);
    }

    private void ProcessOfflineEvt(TrakaOfflineEvent offlineEvent)
    {
      // Process Events.
      List<string> formattedComments = new List<string>();

      // User name.
      var ir4User = findUser(offlineEvent);
      if (ir4User != null)
      {
        // Unlike the realtime handler, a null name falls back to "Unknown" with the foreign key,
        // e.g. "Unknown (PadID:12)".
        var userName = ir4User.Name ?? $"Unknown ({offlineEvent?.UserForeignKey})";
        formattedComments.Add($"User: {userName}");
      }

      TrakaCabinetSystem cabin;
      // A cabinet line is added only when the key is non-blank and found in the map; a null
      // description falls back to the key.
      if (!string.IsNullOrWhiteSpace(offlineEvent.SystemPrimaryKey) && _systemData.TrakaCabinetsMap.TryGetValue(offlineEvent.SystemPrimaryKey, out cabin))
        formattedComments.Add($"Cabinet: {cabin?.Description ?? offlineEvent?.SystemPrimaryKey}");

      string formattedComment = FormatEventTypeToIr4(offlineEvent, formattedComments);
      // A null event code is passed on as null, which GetTransitionFromString treats as not found.
      // A DoorStatus of null or false gives false.
      var ir4TransitionType = GetTransitionFromString(offlineEvent.EventCode?.ToString(), offlineEvent.DoorStatus == true);

      Func<Review> review = () => {

        // Offline reviews are stamped with the current time, not with any time from the event.
        var reviewObj = new Review(DateTimeOffset.Now, null, TrakaOfflineTransition, ReviewBase.Levels.High, formattedComment);

        reviewObj.Entity_1_ID = ir4User?.ID ?? 0;
        reviewObj.Object_2 = offlineEvent.SystemPrimaryKey;

        return reviewObj;
      };

      _logger.SaveReview(review, ir4TransitionType, _api);
    }

    private string FormatEventTypeToIr4(TrakaEventBase eventProcessing, List<string> formattedComments)
    {
      StringBuilder str = new StringBuilder();
      TrakaEventDefinition eventData;

      // A known code gives its description, the controller and then the description again.
      // Otherwise the text says "Unknown Event Type", plus the timestamp for realtime events.
      if (_systemData.TrakaEventDefinitionMap != null && _systemData.TrakaEventDefinitionMap.TryGetValue(eventProcessing.EventCode.ToString(), out eventData))
      {
        str.Append($"{eventData.Description}\n\nController: {_deviceInfo}\n{eventData.Description}");
      }
      else
      {
        var rtEvt = eventProcessing as TrakaRealtimeEvent;
        var timeString = rtEvt != null ? $"\nEvent Time: {rtEvt.Timestamp}" : "";
        str.Append($"Unknown Event Type {eventProcessing.EventCode}\n\nController: {_deviceInfo}{timeString}");
      }

      // Adds to the caller's list, so this property is listed after the ones the caller added.
      if (eventProcessing.UserEventNo != null)
        formattedComments.Add($"Event No: {eventProcessing.UserEventNo.Value}");

      // Only the first property gets the "Properties:" heading. For example, ["User: A", "Event
      // No: 5"] appends "\n\nProperties:\nUser: A\nEvent No: 5". An empty list appends nothing.
      bool isFirstItem = true;
      foreach (var comment in formattedComments)
      {
        if (isFirstItem)
        {
          isFirstItem = false;
          str.Append($"\n\nProperties:\n{comment}");
        }
        else
          str.Append($"\n{comment}");
      }

      return str.ToString();
    }

    private User findUser(TrakaEventBase evt)
    {
      if (String.IsNullOrWhiteSpace(evt.UserForeignKey))
        return null;

      long userKey;

      // Strips an optional "PadID:" prefix, so "PadID:12" gives 12. Text that is not numeric after
      // stripping yields null.
      if (!long.TryParse(evt.UserForeignKey.Replace("PadID:", ""), out userKey))
        return null;

      return _api.GetObject<User>(userKey);
    }

    private Transitions GetTransitionFromString(string eventId, bool openAndClosed = false)
    {
      TrakaEventDefinition eventDefinition;
      // A null id, a missing map or an unknown code all log a warning and fall back to the generic
      // transitions.
      if (eventId == null || _systemData.TrakaEventDefinitionMap == null || !_systemData.TrakaEventDefinitionMap.TryGetValue(eventId, out eventDefinition))
      {
        _logger.WriteToLog(LogLevel.Warning, "Event ID " + eventId + " not found in proxy.");
        return openAndClosed ? Transitions.CustomNonASDPlugin_OpenDoor: Transitions.CustomNonASDPlugin;
      }

      // Event names
      if (eventDefinition.Description.Contains("Access Granted") || eventDefinition.Description.Contains("Access granted"))
        return openAndClosed ? Transitions.CustomNonASDPlugin_AccessGranted_OpenDoor : Transitions.CustomNonASDPlugin_AccessGranted;

      // Force Open
      if (eventDefinition.Description.Contains("Forced Open") || eventDefinition.Description.Contains("Forced open"))
        return Transitions.CustomNonASDPlugin_CoNetObh;

      // Force Closed
      if (eventDefinition.Description.Contains("Forced Closed"))
        return openAndClosed ? Transitions.CustomNonASDPlugin_ForcedClosed_OpenDoor : Transitions.CustomNonASDPlugin_ForcedClosed;

      // Only the exact casing "Door Closed" matches, as "Forced Closed" above is also matched in
      // one casing only.
      if (eventDefinition.Description.Contains("Door Closed"))
        return openAndClosed ? Transitions.CustomNonASDPlugin_DoorClosed_OpenDoor : Transitions.CustomNonASDPlugin_DoorClosed;

      return openAndClosed ? Transitions.CustomNonASDPlugin_OpenDoor : Transitions.CustomNonASDPlugin;
    }

  }
}
