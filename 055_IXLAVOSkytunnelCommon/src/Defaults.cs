/*
 * Shared numeric defaults: port numbers and device heartbeat intervals in seconds, as compile-time
 * constants inlined into callers.
 */
namespace IXLAVO.Skytunnel.Common {
    public class Defaults {

        public const int DefaultListeningPort = 40844;
        public const int DefaultHTTPPort = 80;
        public const int DefaultHTTPSPort = 443;
        public const int DefaultProxyHTTPPort = 8944;
        public const int UnmonitoredDeviceHeartBeatSecs = 120;
        public const int MonitoredDeviceHeartBeatSecs = 50;
    }
}
