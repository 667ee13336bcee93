using System.Collections.Generic;
using System.Net;

namespace Holders
{

    /// <summary>
    /// Represents a probe to a controller that has been made by the scanning processes. This can hold information related
    /// to a particular controllerID or IP address.
    /// </summary>
    public sealed class ControllerInfo
    {
        /// <summary>
        /// Holds either a controller ID or a server address; both default to zero or null, so
        /// callers cannot tell an unset ID from controller zero.
        /// </summary>
        public int ControllerId { get; set; }
        public IPAddress ServerIPAddress { get; set; }
    }

    /// <summary>
    /// Represents an entry in the probe-list that is usable by the legacy integriti network scanning system. The major difference between this and the
    /// new <see cref="ControllerInfo"/> are an explicit list of all the server IPs that the controller can have.
    /// </summary>
    public sealed class ServerInfo
    {
        public System.Guid ServerId { get; set; }
        /// <summary>
        /// One entry per address the controller may use, held as strings rather than parsed
        /// IPAddress values.
        /// </summary>
        public List<string> ServerIPAddresses { get; set; }
        public int ControllerCount { get; set; }
    }
}
