using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace IXLAVO.Integriti.Client
{
    /// <summary>
    /// Names of the desktop client's executable, its project folder and its login option, as
    /// Util.LaunchLogViewer builds the client's command line from them.
    /// </summary>
    public static class IRConstants
    {
        public const string EXE_CLIENT = "GateKeeper.exe";

        public const string PROJECT_CLIENT = "GateKeeper";

        public const string CLIENT_LOGIN_ARGUMENT = "-login";
    }

    /// <summary>
    /// Folder the running application was started from.
    /// </summary>
    public static class AppDomainConstants
    {
        public static string BaseDirectory => AppDomain.CurrentDomain.BaseDirectory;
    }

    /// <summary>
    /// Texts the client shows or passes on the command line.
    /// </summary>
    public static class ClientStrings
    {
        public const string LogViewerSessionType = "LogViewer";

        public const string MessageBoxCaption = "Integriti";
    }

    /// <summary>
    /// Addresses of this machine's network interfaces.
    /// </summary>
    public static class Network
    {
        /// <summary>
        /// The IPv6 addresses of the interfaces that are up, as text.
        /// </summary>
        public static IEnumerable<string> GetIPv6Addresses()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetworkV6)
                .Select(a => a.Address.ToString());
        }
    }
}
