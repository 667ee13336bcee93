using System;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>Host calls that plug-ins name and the host holds under other names, or not at all.</summary>
    public static class HostConnectionExtensions
    {
        /// <summary>The name plug-ins use for the host's API of a device (IAPIProvider.GetAPI).</summary>
        public static IApi GetHostConnection(this IHostInterface host, Guid deviceId) => (host as IAPIProvider)?.GetAPI(deviceId) as IApi;

        /// <summary>
        /// A card number read on an external reader, for a credential asked for without one. No part of
        /// the host reads cards from external readers, so no number is ever read: the request fails.
        /// </summary>
        public static string RetrieveCardNumberFromExternalReader(this IApiSession session, ExternalReaderDeviceInfo reader, object options)
            => throw new InvalidOperationException("No card number was read from the external reader " + reader?.Name + ".");
    }
}
