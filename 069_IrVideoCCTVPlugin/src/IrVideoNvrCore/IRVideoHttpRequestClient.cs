using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using IXLAVO.Integration.Util;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataParser;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;

namespace IrVideoCCTVPlugin.IrVideoNvrCore
{
    /// <summary>
    /// Every HTTP call to one recorder: a GET of http://{Address}/cgi-bin/{page}.cgi whose query
    /// holds the parameters object's properties under their own names, sent with the recorder's
    /// login. A reply carrying ERROR_CODE throws (IRVideoErrorHandler); any other reply is the
    /// recorder's key/value text, read by IRVideoDataParser.
    /// </summary>
    public class IRVideoHttpRequestClient : HttpRequestManager
    {
        public IRVideoHttpRequestClient(RecorderConnectionDetails details)
            : base(null, new ConnectionOptions { Address = details.Address, Name = details.Name, Password = details.Password })
        {
            Address = details.Address;
        }

        public string Address { get; }

        public Task<DeviceDto> GetDeviceInformationAsync() => GetAsync<DeviceDto>("deviceInfo", null);

        public Task<ChannelInfoDto> GetChannelInformationAsync() => GetAsync<ChannelInfoDto>("channelInfo", null);

        public Task<IRVideoAlarmListDto> GetNvrAlarmsAsync() => GetAsync<IRVideoAlarmListDto>("nvrAlarm", null);

        public Task<IRVideoAlarmListDto> GetCameraAlarmsAsync() => GetAsync<IRVideoAlarmListDto>("cameraAlarm", null);

        public Task<PtzCapabilitiesDto> GetCameraPtzCapabilitiesAsync(IRVideoPtzCapabilitiesParameters parameters) => GetAsync<PtzCapabilitiesDto>("ptz", parameters);

        public Task<PtzPresetListDto> GetCameraPresetsAsync(IRVideoPtzParametersBase parameters) => GetAsync<PtzPresetListDto>("ptz", parameters);

        public Task<PtzTourListDto> GetPtzTourListAsync(IRVideoPtzParametersBase parameters) => GetAsync<PtzTourListDto>("ptz", parameters);

        public Task GoToPtzPresetAsync(IRVideoPtzPresetParameters parameters) => SendAsync("ptz", parameters);

        public Task AddOrUpdatePresetAsync(IRVideoPtzAddPresetParameters parameters) => SendAsync("ptz", parameters);

        public Task RemovePresetAsync(IRVideoPtzPresetParameters parameters) => SendAsync("ptz", parameters);

        public Task RunPtzTourAsync(IRVideoPtzTourParameters parameters) => SendAsync("ptz", parameters);

        public Task RunPtzStopCommandAsync(IRVideoPtzParametersBase parameters) => SendAsync("ptz", parameters);

        public Task RunPanTiltCommandAsync(IRVideoPtzParameters parameters) => SendAsync("ptz", parameters);

        public Task RunZoomCommandAsync(IRVideoZoomParameters parameters) => SendAsync("ptz", parameters);

        public Task RunFocusCommandAsync(IRVideoFocusParameters parameters) => SendAsync("ptz", parameters);

        public Task RunBrarozoCommandAsync(IRVideoBrarozoParameters parameters) => SendAsync("ptz", parameters);

        public async Task<bool> ControlAlarmOutAsync(string outputId, bool set)
        {
            await SendAsync("alarmOut", new IrVideoNvrControlOutputParameters(outputId, set ? "1" : "0"));
            return true;
        }

        public async Task<bool> ControlRecordingAsync(string channelId, bool startRecording)
        {
            await SendAsync("record", new { channelId, action = startRecording ? "start" : "stop" });
            return true;
        }

        public async Task<bool> ControlWhiteLightAsync(string channelId, bool turnOn, int durationS)
        {
            await SendAsync("whiteLight", new { channelId, action = turnOn ? "on" : "off", duration = durationS });
            return true;
        }

        public async Task<bool> ControlDayNightModeAsync(string channelId, string mode)
        {
            await SendAsync("dayNight", new { channelId, mode });
            return true;
        }

        public async Task<bool> ControlAudibleAlarmAsync(string channelId, string fileId, string cycle)
        {
            await SendAsync("audioAlarm", new { channelId, fileId, cycle });
            return true;
        }

        private async Task<T> GetAsync<T>(string page, object parameters)
        {
            return IRVideoDataParser.Parse<T>(await SendAsync(page, parameters));
        }

        private async Task<string> SendAsync(string page, object parameters)
        {
            var url = "http://" + Address + "/cgi-bin/" + page + ".cgi";
            var query = ToQuery(parameters);
            var response = await SendHttpGetRequestAsync<string>(url, query);
            IRVideoErrorHandler.ProcessErrorResponse(response, BuildUri(url, query).ToString());
            return response;
        }

        private static NameValueCollection ToQuery(object parameters)
        {
            if (parameters == null) return null;
            var query = new NameValueCollection();
            foreach (var property in parameters.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                query.Add(property.Name, Convert.ToString(property.GetValue(parameters), CultureInfo.InvariantCulture));
            return query;
        }
    }
}
