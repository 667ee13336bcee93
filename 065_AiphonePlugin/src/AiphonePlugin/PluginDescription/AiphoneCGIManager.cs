using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using IXLAVO.Integration.Util;

namespace AiphonePlugin.PluginDescription
{
    /// <summary>
    /// One station's CGI interface over HTTP(S), with the station's address, login and certificate
    /// settings. A function is a GET of its name with its parameters; the typed calls name
    /// functions the source does not give, so each stops with NotSupportedException naming it.
    /// </summary>
    public class AiphoneCGIManager : IDisposable, IHttpConnectionOptions
    {
        public enum StationStatus { Idle, Offline, Call, Called, Talk, Monitor, Monitored, Paging, Paged, Hold, Transfer, Alarm, DisplayingError }

        public enum CGIFunctionResponse { Normal, Error }

        private readonly AiphoneStationDetails station;

        private readonly HttpRequestManager requestManager;

        public AiphoneCGIManager(LoggingOracle logger, AiphoneStationDetails station)
        {
            this.station = station;
            requestManager = new HttpRequestManager(logger, this);
        }

        public AiphoneCGIManager(Guid connectionId, AiphoneStationDetails station)
            : this(AiphonePersistedConnection.GetPersistedConnectionForDevice(connectionId)?.LoggingOracle, station)
        {
        }

        /// <summary>The station's status as last reported; none is read until a function reports it.</summary>
        public StationStatus LastKnownStationStatus { get; set; }

        public CGIFunctionResponse AttemptAdvancedCommand(string function, NameValueCollection parameters)
        {
            using (var response = requestManager.RetrieveGetRequestResponse(function, parameters))
            {
                return response.IsSuccessStatusCode ? CGIFunctionResponse.Normal : CGIFunctionResponse.Error;
            }
        }

        public bool SendCGICommand(string target) => throw Unpinned("selecting a call target");
        public bool TriggerAutoCall(AiphoneCallPriority priority) => throw Unpinned("an automatic call");
        public bool EndCall() => throw Unpinned("ending a call");
        public bool Talk() => throw Unpinned("answering a call");
        public bool SetDoorReleaseAbility(bool enable) => throw Unpinned("the door release ability");
        public bool SetLightOnOff(int contactNumber, ContactStatus status, ContactType kind) => throw Unpinned("a contact's state");
        public bool RestartStation() => throw Unpinned("a restart");
        public bool SetRinging(SoundType kind, string stationNumber, int fileNumber) => throw Unpinned("a sound");
        public List<AiphoneStationDetails> RetrieveStations() => throw Unpinned("the address book");

        private static NotSupportedException Unpinned(string what)
        {
            return new NotSupportedException("The station's CGI function for " + what + " is not in the source.");
        }

        public void Stop()
        {
            Dispose();
        }

        public void Dispose()
        {
            requestManager.Dispose();
        }

        string IHttpConnectionOptions.Address => station.IPAddress;
        int IHttpConnectionOptions.Port => station.UseHttps ? 443 : 80;
        string IHttpConnectionOptions.Name => station.Username;
        string IHttpConnectionOptions.Password => station.Password;
        string IHttpConnectionOptions.Prefix => "";
        bool IHttpConnectionOptions.UseHttps => station.UseHttps;
        HttpRequestManager.CertificateValidationMode IHttpConnectionOptions.CertificateValidationMode =>
            (HttpRequestManager.CertificateValidationMode)station.CertificateValidationMode;
        string IHttpConnectionOptions.CertificateThumbprint => station.CertificateThumbprint;
        TimeSpan IHttpConnectionOptions.RequestTimeout => TimeSpan.FromSeconds(30);
    }
}
