/*
 * Sends CGI query requests to a recorder and turns its JSON replies into typed results, keeping
 * one request manager per recorder in a static, lock-guarded cache keyed by device id. Callers get
 * an instance through DetermineRequestManagerByRecorder, either from recorder data directly or
 * from a DeviceInfo whose attributes are deserialized first. DisableRequestManagerByRecorder
 * removes and disposes one cached instance, while ClearCache drops them all. Every request method
 * builds its query through CreateDefaultParamaters, which puts msubmenu and action first and then
 * the method's own parameters. The query is then sent as a GET through the wrapped
 * HttpRequestManager to the system, attributes, media, ptzcontrol or eventstatus endpoint.
 */
using HanwhaTechwinPlugin.PluginDescription;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace HanwhaTechwinPlugin
{
    /// <summary>
    /// One instance wraps one HTTP manager, so every request made through it shares that manager's
    /// connection settings and logging.
    /// </summary>
    public class HanwhaTechwinRequestManager
    {
        /// <summary>
        /// Created once in the constructor and disposed only when the recorder is disabled through
        /// DisableRequestManagerByRecorder.
        /// </summary>
        HttpRequestManager _httpRequestManager;
        public HanwhaTechwinRequestManager(LoggingOracle loggingOracle, HanwhaTechwinRecorderData recorderData)
        {
            // Replies are parsed as JSON, and requests use Basic authentication built from the
            // given recorder data.
            _httpRequestManager = new HttpRequestManager(loggingOracle, recorderData, HttpRequestManager.DataFormat.JSON, HttpRequestManager.AuthenticationType.Basic);
        }

        // The request managers of the recorders whose persisted connection has begun, by device.
        static readonly Dictionary<Guid, HanwhaTechwinRequestManager> _requestManagers = new Dictionary<Guid, HanwhaTechwinRequestManager>();

        /// <summary>
        /// The recorder's request manager: the one its persisted connection made, else a new one
        /// (kept only when the recorder data names its device).
        /// </summary>
        public static HanwhaTechwinRequestManager DetermineRequestManagerByRecorder(LoggingOracle loggingOracle, HanwhaTechwinRecorderData recorderData)
        {
            // The lock keeps two concurrent lookups for the same recorder from each creating and
            // storing their own manager.
            lock (_requestManagers)
            {
                if (_requestManagers.TryGetValue(recorderData.RecorderId, out var requestManager))
                    return requestManager;
                requestManager = new HanwhaTechwinRequestManager(loggingOracle, recorderData);
                // A recorder with an empty id is never stored, so each call for it builds a fresh
                // manager and HTTP manager.
                if (recorderData.RecorderId != Guid.Empty)
                    _requestManagers[recorderData.RecorderId] = requestManager;
                return requestManager;
            }
        }

        /// <summary>
        /// Builds the recorder data and logger from the device record, then defers to the cache
        /// lookup above.
        /// </summary>
        public static HanwhaTechwinRequestManager DetermineRequestManagerByRecorder(DeviceInfo recorder)
        {
            var recorderData = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinRecorderData>(recorder.Attributes);
            // The device's own ID overrides any id held in the attributes, so the cache key always
            // matches the device.
            recorderData.RecorderId = recorder.ID;
            // When a manager is already cached, this new logger and the freshly read attributes
            // are ignored, and the cached one keeps its original settings until the recorder is
            // disabled or the cache is cleared.
            return DetermineRequestManagerByRecorder(new LoggingOracle(HanwhaTechwinPluginDescription.IntegrationName, HanwhaTechwinPluginDescription.HostInterface, recorderData.LogVerbosity), recorderData);
        }

        /// <summary>
        /// Takes the recorder out of the cache so the next lookup creates a new manager.
        /// </summary>
        public static void DisableRequestManagerByRecorder(Guid recorderId)
        {
            lock (_requestManagers)
            {
                if (_requestManagers.TryGetValue(recorderId, out var requestManager))
                {
                    _requestManagers.Remove(recorderId);
                    // Disposal happens inside the lock after removal, so no other lookup can hand
                    // out this manager once it is being torn down.
                    requestManager._httpRequestManager.Dispose();
                }
            }
        }

        /// <summary>Forgets every recorder's request manager, so the next requests go through new ones.</summary>
        public static void ClearCache()
        {
            // Uses the same lock object as the lookups, so a clear cannot interleave with a lookup
            // that is storing a manager.
            lock (_requestManagers)
                _requestManagers.Clear();
        }

        /// <summary>
        /// For example, storage with view yields msubmenu=storage and action=view, followed by any
        /// custom pairs. Adding a custom key that already exists appends a second value under that
        /// key instead of replacing it.
        /// </summary>
        NameValueCollection CreateDefaultParamaters(SubMenuTypes subMenuType, ActionTypes actionType, NameValueCollection customParameters = null)
        {
            var _paramaters = new NameValueCollection { { "msubmenu", subMenuType.ToString() }, { "action", actionType.ToString() } };
            if (customParameters != null) { _paramaters.Add(customParameters); }
            return _paramaters;
        }

        public DeviceInformation GetDeviceInformation()
        {
            // Returns whatever the HTTP manager yields for the device info reply, with no null
            // check here.
            return _httpRequestManager.SendHttpGetRequest<DeviceInformation>("/stw-cgi/system.cgi", CreateDefaultParamaters(SubMenuTypes.deviceinfo, ActionTypes.view));
        }




        public List<RegisteredCamera> GetRegisteredCameras()
        {
            RegisteredCamerasCollection _result = _httpRequestManager.SendHttpGetRequest<RegisteredCamerasCollection>("/stw-cgi/attributes.cgi", CreateDefaultParamaters(SubMenuTypes.cameraregister, ActionTypes.view));

            // A missing reply is passed on as null rather than as an empty list. The other list
            // getters below behave the same way.
            if (_result == null) { return null; }

            return _result.RegisteredCameras;
        }

        public List<VideoSource> GetVideoSources()
        {

            VideoSourceCollection _result = _httpRequestManager.SendHttpGetRequest<VideoSourceCollection>("/stw-cgi/attributes.cgi", CreateDefaultParamaters(SubMenuTypes.videosource, ActionTypes.view));

            if (_result == null) { return null; }

            return _result.VideoSources;
        }

        public List<VideoProfileChannelCollection> GetVideoProfiles()
        {
            VideoProfileCollection _result = _httpRequestManager.SendHttpGetRequest<VideoProfileCollection>("/stw-cgi/attributes.cgi", CreateDefaultParamaters(SubMenuTypes.videoprofile, ActionTypes.view));

            if (_result == null) { return null; }

            return _result.VideoProfiles;
        }

        public List<VideoProfilePolicy> GetVideoProfilePolicies()
        {
            VideoProfilePolicyCollection _result = _httpRequestManager.SendHttpGetRequest<VideoProfilePolicyCollection>("/stw-cgi/attributes.cgi", CreateDefaultParamaters(SubMenuTypes.videoprofilepolicy, ActionTypes.view));

            if (_result == null) { return null; }

            return _result.VideoProfilePolicies;
        }

        public VideoSessionKey GetSessionKey()
        {
            // Uses the Try form, so a failed request comes back as null instead of going through
            // the plain send path.
            if (_httpRequestManager.TrySendHttpGetRequest<VideoSessionKey>("/stw-cgi/attributes.cgi", CreateDefaultParamaters(SubMenuTypes.sessionkey, ActionTypes.view), out var _result) == false) { return null; }

            return _result;
        }

        public StreamURI GetStreamUri(int channel, int profileId, MediaType mediaType, TransportProtocol transportProtocol, bool rtspOverHttp, bool isNVR)
        {
            // The channel and profile choose the stream, and the booleans and enums are sent as
            // their .NET ToString text.
            var _parameters = new NameValueCollection
            {
                    { "channel", channel.ToString() },
                    { "mediaType", mediaType.ToString() },
                    { "protocol", "RTSP" },//Needs to be set to RTSP to get data back.
                    { "profileId", profileId.ToString() },
                    { "sessionType", "Push" },
                    { "transportProtocol", transportProtocol.ToString() },
                    { "rtspOverHttp", rtspOverHttp.ToString() }
            };

            // Only recorders flagged as NVR get the extra pageId value.
            if (isNVR)
            {
                _parameters.Add("pageId", "viewer");//this is needed for NVR's but causes issues with IPCameras
            }
            // As with GetSessionKey, a failed request yields null.
            if (_httpRequestManager.TrySendHttpGetRequest<StreamURI>("/stw-cgi/attributes.cgi", CreateDefaultParamaters(SubMenuTypes.streamuri, ActionTypes.view, _parameters), out var _result) == false) { return null; }

            return _result;
        }

        public RecordingStorage GetRecordingStorage()
        {
            // Storage and general recording setup are both read from media.cgi and differ only in
            // msubmenu.
            return _httpRequestManager.SendHttpGetRequest<RecordingStorage>("/stw-cgi/media.cgi", CreateDefaultParamaters(SubMenuTypes.storage, ActionTypes.view));
        }

        public RecordingSetup GetRecordingSetup()
        {
            return _httpRequestManager.SendHttpGetRequest<RecordingSetup>("/stw-cgi/media.cgi", CreateDefaultParamaters(SubMenuTypes.general, ActionTypes.view));
        }

        public List<CalendarSearchResult> SearchCalendar(List<int> channelsToSearch, int year, int month)
        {
            // The month is zero-padded, so month 3 gives a value made of the four-digit year
            // followed by 03.
            var _parameters = new NameValueCollection { { "searchYearMonth", $"{year}{month.ToString("00")}" } };
            // Channels are joined with plus signs, so channels 1 and 4 become 1+4. An empty list
            // leaves searchChannel out entirely.
            if (channelsToSearch.Any()) { _parameters.Add("searchChannel", string.Join("+", channelsToSearch)); }
            // A null reply becomes an empty list, unlike SearchTimeline below, which passes null
            // through.
            return (_httpRequestManager.SendHttpGetRequest<CalendarSearch>("/stw-cgi/media.cgi", CreateDefaultParamaters(SubMenuTypes.calendarsearch, ActionTypes.view, _parameters)))?.CalendarSearchResults ?? new List<CalendarSearchResult>();
        }

        public List<TimelineSearchResult> SearchTimeline(List<int> channelsToSearch, RecordingType type, DateTimeOffset fromDate, DateTimeOffset toDate)
        {
            // The o format writes the round-trip form, including the offset, for both ends of the
            // range.
            var _parameters = new NameValueCollection { { "type", type.ToString() }, { "from", fromDate.ToString("o") }, { "to", toDate.ToString("o") } };
            if (channelsToSearch.Any()) { _parameters.Add("searchChannel", string.Join("+", channelsToSearch)); }
            return (_httpRequestManager.SendHttpGetRequest<Timeline>("/stw-cgi/media.cgi", CreateDefaultParamaters(SubMenuTypes.timeline, ActionTypes.view, _parameters)))?.TimeLineSearchResults;
        }

        public OverlappedRecording GetOverlappedRecordingIdList(List<int> channelsToSearch, DateTimeOffset fromDate, DateTimeOffset toDate)
        {
            var _parameters = new NameValueCollection { { "from", fromDate.ToString("o") }, { "to", toDate.ToString("o") } };
            if (channelsToSearch.Any()) { _parameters.Add("searchChannel", string.Join("+", channelsToSearch)); }
            // Uses the same channel and range handling as SearchTimeline, but without a recording
            // type.
            return _httpRequestManager.SendHttpGetRequest<OverlappedRecording>("/stw-cgi/media.cgi", CreateDefaultParamaters(SubMenuTypes.overlapped, ActionTypes.view, _parameters));
        }

        public void PTZControl(int channel, int pan, int tilt, int zoom)
        {
            var _parameters = new NameValueCollection { { "channel", channel.ToString() } };
            // Axes with a zero value are left out, so a call with all three at zero sends only the
            // channel.
            if (pan != 0) { _parameters.Add("pan", pan.ToString()); }
            if (tilt != 0) { _parameters.Add("tilt", tilt.ToString()); }
            if (zoom != 0) { _parameters.Add("zoom", zoom.ToString()); }

            // The reply is read as a string and discarded, so the caller gets no confirmation that
            // the camera moved.
            _httpRequestManager.SendHttpGetRequest<string>("/stw-cgi/ptzcontrol.cgi", CreateDefaultParamaters(SubMenuTypes.continuous, ActionTypes.control, _parameters));
        }
        public void StopPtzControl(int channel)
        {
           // This autofocus value is added under the same action key that CreateDefaultParamaters
           // later fills with control, so the collection holds both values for that key.
           var _parameters = new NameValueCollection { { "channel", channel.ToString() }, { "action", "autofocus" } };
            var _result = _httpRequestManager.SendHttpGetRequest<string>("/stw-cgi/ptzcontrol.cgi", CreateDefaultParamaters(SubMenuTypes.stop, ActionTypes.control, _parameters));

        }
        public void PTZFocusControl(int channel, FocusControlType controlType)
        {
            var _parameters = new NameValueCollection { { "channel", channel.ToString() }, { "focus", controlType.ToString() } };
            // Focus uses the same continuous submenu as pan, tilt and zoom, with only the focus
            // value beside the channel.
            _httpRequestManager.SendHttpGetRequest<string>("/stw-cgi/ptzcontrol.cgi", CreateDefaultParamaters(SubMenuTypes.continuous, ActionTypes.control, _parameters));

        }

        public void PTZBrarozoControl(int channel, BrarozoControlType controlType)
        {
            // The control type's enum name is sent as the brarozo value on the continuous submenu.
            var _parameters = new NameValueCollection { { "channel", channel.ToString() }, { "brarozo", controlType.ToString() } };
            var _result = _httpRequestManager.SendHttpGetRequest<string>("/stw-cgi/ptzcontrol.cgi", CreateDefaultParamaters(SubMenuTypes.continuous, ActionTypes.control, _parameters));

        }

        public void SendCameraToPtzPreset(int channel, string preset)
        {
            // The preset is passed through as given, with no check that it is a number.
            var _parameters = new NameValueCollection { { "channel", channel.ToString() }, { "presetNo", preset } };
            _httpRequestManager.SendHttpGetRequest<string>("/stw-cgi/ptzcontrol.cgi", CreateDefaultParamaters(SubMenuTypes.preset, ActionTypes.control, _parameters));

        }

        public void ControlPtzTourOnCamera(int channel, int tour, ControlType controlType)
        {
            // The control type is sent under the key protocol, next to the tour number.
            var _parameters = new NameValueCollection { { "channel", channel.ToString() }, { "tourNo", tour.ToString() }, { "protocol", controlType.ToString() } };
            var _result = _httpRequestManager.SendHttpGetRequest<string>("/stw-cgi/ptzcontrol.cgi", CreateDefaultParamaters(SubMenuTypes.tour, ActionTypes.control, _parameters));
        }

        public void SendCameraToHomePosition(int channel)
        {
            var _parameters = new NameValueCollection { { "channel", channel.ToString() }, };
            // Only the channel is sent, because the home submenu needs no other value.
            _httpRequestManager.SendHttpGetRequest<string>("/stw-cgi/ptzcontrol.cgi", CreateDefaultParamaters(SubMenuTypes.home, ActionTypes.control, _parameters));
        }

        public System.IO.Stream StartEventMonitoring()
        {
            // The monitordiff action asks eventstatus for an open stream of event changes, which
            // is returned unread for the caller to consume.
            return _httpRequestManager.GetStream("/stw-cgi/eventstatus.cgi", CreateDefaultParamaters(SubMenuTypes.eventstatus, ActionTypes.monitordiff));
        }

        public EventCollection GetEvents(DateTime fromDateTime, DateTime toDateTime)
        {
            // Both ends of the range pass through ConvertTime, so they are sent without an offset.
            return _httpRequestManager.SendHttpGetRequest<EventCollection>("/stw-cgi/system.cgi", CreateDefaultParamaters(SubMenuTypes.eventlog, ActionTypes.view, new NameValueCollection { { "from", ConvertTime(fromDateTime) }, { "to", ConvertTime(toDateTime) } }));
        }

        public SystemLogCollection GetSystemEvents(DateTime fromDateTime, DateTime toDateTime)
        {
            // Sends exactly the same request as GetEvents and differs only in the type the reply
            // is parsed into.
            return _httpRequestManager.SendHttpGetRequest<SystemLogCollection>("/stw-cgi/system.cgi", CreateDefaultParamaters(SubMenuTypes.eventlog, ActionTypes.view, new NameValueCollection { { "from", ConvertTime(fromDateTime) }, { "to", ConvertTime(toDateTime) } }));
        }

        /// <summary>
        /// No zone designator is written and the DateTime Kind is ignored, so a time of 14:05:00
        /// becomes T14:05:00 after the date, whether the value was local or UTC.
        /// </summary>
        string ConvertTime(DateTime time) { return time.ToString("yyyy-MM-ddTHH:mm:ss"); }
    }
}
