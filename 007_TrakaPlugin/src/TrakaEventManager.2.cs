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
    private TrakaModule _trakaModule;
    private readonly DeviceInfo _deviceInfo;
    private readonly TrakaSystemData _systemData;
    private readonly IApi _api;

    private ITrakaConnection _connection;
    private Thread _reconnectionThread;
    private AutoResetEvent _reconnectTrigger;
    private TrakaRESTListener _listener;
    private bool _running = true;
    private LoggingOracle _logger;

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

      byte[] bytes = Encoding.UTF8.GetBytes(string.Format("{0}:{1}", _systemData.Settings.Username, _systemData.Settings.Password));
      string plainCreds = "Basic " + Convert.ToBase64String(bytes);

      _listener = new TrakaRESTListener(
      new string[] { string.Format("http://{0}:{1}/", hostname, _systemData.Settings.TrakaListenerPort) },
      HttpListenerManager.SecurityTypes.None,
      _systemData.Settings.Username,
      _systemData.Settings.Password,
      _logger);

      var realtimeModule = new TrakaModule();

      realtimeModule.Name = "realtime_" + _deviceInfo.ToString() + "_module";
      realtimeModule.Key = "";
      realtimeModule.Active = true;
      realtimeModule.Type = "rs_modules";
      realtimeModule.Url = string.Format("{0}:{1}", hostname, _systemData.Settings.TrakaListenerPort);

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

      if (!_listener.Start())
        return;

      try
      {
        _connection.CreateRealtimeModule(_trakaModule);
      }
      catch (Exception ex)
      {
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

      if (_reconnectTrigger != null)
        _reconnectTrigger.Set();

      if (_trakaModule != null)
      {
        try
        {
          _connection.DestoryRealtimeModule(_trakaModule.Id);
        }
        catch (Exception ex)
        {
          _logger.WriteExceptionToLog($"Failed to delete realtime module {_trakaModule.Id}.", ex);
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

      while (_running)
      {
        _logger.WriteToLog(LogLevel.Debug, $"Attempting to update realtime module {_trakaModule?.Id ?? "none"}.");

        try
        {
          _connection.UpdateRealtimeModule(_trakaModule.Id);
        }
        catch (Exception ex)
        {
          _logger.WriteExceptionToLog($"Failed to update realtime module {_trakaModule?.Id}.", ex);
        }

        _reconnectTrigger.WaitOne(_systemData.Settings.ReconnectionInterval * 1000);
      }
    }

    public void OnTrakaEventReceived(object sender, CacheUpdateArgs<TrakaEventBase> realtimeEventArgs)
    {
      
      var realtimeRealtimeEvent = realtimeEventArgs.Value as TrakaRealtimeEvent;
      if (realtimeRealtimeEvent != null)
      {
        ProcessRealtimeEvt(realtimeRealtimeEvent);
        return;
      }

      var offlineRealtimeEvent = realtimeEventArgs.Value as TrakaOfflineEvent;
      if (offlineRealtimeEvent != null)
      {
        ProcessOfflineEvt(offlineRealtimeEvent);
        return;
      }

      _logger.WriteToLog(LogLevel.Warning, $"Unhandled Traka Event: {realtimeEventArgs.Value.GetType().Name} {realtimeEventArgs.Value}, from {_deviceInfo} device");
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
      if (ir4User != null)
        formattedComments.Add($"User: {ir4User.Name ?? "Unknown"}");

      // Rfid/ Pin
      if (!string.IsNullOrWhiteSpace(realtimeEvent.UserRfid))
        formattedComments.Add($"Token Serial Number: {realtimeEvent.UserRfid}");

      string formattedComment = FormatEventTypeToIr4(realtimeEvent, formattedComments);
      var ir4TransitionType = GetTransitionFromString(realtimeEvent.EventTypeId.ToString());
      var time = realtimeEvent.EventTime != DateTime.MinValue ? realtimeEvent.EventTime : DateTime.Now;

      Func<Review> review = () => {

        var reviewObj = new Review(time: time,
                                           userField: null,
                                        transition: TrakaOfflineTransition,
                                          severity: ReviewBase.Levels.High, 
                                           comment: formattedComment);

        reviewObj.SetObject(ir4User?.Key ?? 0);
        reviewObj.SetStringTwo(realtimeEvent.CabinetGuid);

        return reviewObj;
      };
      
      IXLAVO.Integration.Util.HttpListenerManager.AddReviewToContx(_logger, review, ir4TransitionType, _api);
    }

    private void ProcessOfflineEvt(TrakaOfflineEvent offlineEvent)
    {
      // Process Events.
      List<string> formattedComments = new List<string>();

      // User name.
      var ir4User = findUser(offlineEvent);
      if (ir4User != null)
      {
        var userName = ir4User.Name ?? $"Unknown ({offlineEvent?.UserGuid})";
        formattedComments.Add($"User: {userName}");
      }

      TrakaCabinetSystem cabin;
      if (!string.IsNullOrWhiteSpace(offlineEvent.CabinetGuid) && _systemData.TrakaCabinetSystems.TryGetValue(offlineEvent.CabinetGuid, out cabin))
        formattedComments.Add($"Cabinet: {cabin?.Name ?? offlineEvent?.CabinetGuid}");

      string formattedComment = FormatEventTypeToIr4(offlineEvent, formattedComments);
      var ir4TransitionType = GetTransitionFromString(offlineEvent.EventTypeId?.ToString(), offlineEvent.DoorStatus == true);

      Func<Review> review = () => {

        var reviewObj = new Review(time: DateTime.Now,
                                           userField: null,
                                        transition: TrakaOfflineTransition,
                                          severity: ReviewBase.Levels.High,
                                           comment: formattedComment);

        reviewObj.SetObject(ir4User?.Key ?? 0);
        reviewObj.SetStringTwo(offlineEvent.CabinetGuid);

        return reviewObj;
      };

      IXLAVO.Integration.Util.HttpListenerManager.AddReviewToContx(_logger, review, ir4TransitionType, _api);
    }

    private string FormatEventTypeToIr4(TrakaEventBase eventProcessing, List<string> formattedComments)
    {
      StringBuilder str = new StringBuilder();
      TrakaEventDefinition eventData;

      if (_systemData.TrakaEventDefinitions != null && _systemData.TrakaEventDefinitions.TryGetValue(eventProcessing.EventTypeId.ToString(), out eventData))
      {
        str.Append($"{eventData.Description}\n\nController: {_deviceInfo}\n{eventData.Name}");
      }
      else
      {
        var rtEvt = eventProcessing as TrakaRealtimeEvent;
        var timeString = rtEvt != null ? $"\nEvent Time: {rtEvt.EventTime}" : "";
        str.Append($"Unknown Event Type {eventProcessing.EventTypeId}\n\nController: {_deviceInfo}{timeString}");
      }

      if (eventProcessing.UserEventNo != null)
        formattedComments.Add($"Event No: {eventProcessing.UserEventNo.Value}");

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
      if (String.IsNullOrWhiteSpace(evt.UserGuid))
        return null;

      long userKey;

      if (!long.TryParse(evt.UserGuid.Replace("PadID:", ""), out userKey))
        return null;

      return _api.GetObject<User>(userKey);
    }

    private Transitions GetTransitionFromString(string eventId, bool openAndClosed = false)
    {
      TrakaEventDefinition eventDefinition;
      if (eventId == null || _systemData.TrakaEventDefinitions == null || !_systemData.TrakaEventDefinitions.TryGetValue(eventId, out eventDefinition))
      {
        _logger.WriteToLog(LogLevel.Warning, "Event ID " + eventId + " not found in proxy.");
        return openAndClosed ? Transitions.CustomNonASDPlugin_OpenDoor: Transitions.CustomNonASDPlugin;
      }

      // Event names
      if (eventDefinition.Name.Contains("Access Granted") || eventDefinition.Name.Contains("Access granted"))
        return openAndClosed ? Transitions.CustomNonASDPlugin_AccessGranted_OpenDoor : Transitions.CustomNonASDPlugin_AccessGranted;

      // Force Open
      if (eventDefinition.Name.Contains("Forced Open") || eventDefinition.Name.Contains("Forced open"))
        return Transitions.CustomNonASDPlugin_CoNetObh;

      // Force Closed
      if (eventDefinition.Name.Contains("Forced Closed"))
        return openAndClosed ? Transitions.CustomNonASDPlugin_ForcedClosed_OpenDoor : Transitions.CustomNonASDPlugin_ForcedClosed;

      if (eventDefinition.Name.Contains("Door Closed"))
        return openAndClosed ? Transitions.CustomNonASDPlugin_DoorClosed_OpenDoor : Transitions.CustomNonASDPlugin_DoorClosed;

      return openAndClosed ? Transitions.CustomNonASDPlugin_OpenDoor : Transitions.CustomNonASDPlugin;
    }

  }
}
