using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Holders
{
    /// <summary>
    /// Balances controller connections across servers and retries connections to controllers that have disconnected.
    /// </summary>
    public sealed class ControllerConnection
    {
        private readonly Singletons.DatabaseManager _dataStore;
        private readonly Singletons.LicenseManager2 _licenseService;
        private int _connectedControllerCount;
        private int _connectedControllersTolerance;

        // Used for tracking connection reconnection timer.
        private readonly Dictionary<int, NonReEntrantTimer> _retryOnFailureTimers = new Dictionary<int, NonReEntrantTimer>();

        public ControllerConnection(Singletons.DatabaseManager dataStore, Singletons.LicenseManager2 licenseService, Guid currentServerId, string currentServerName = "")
        {
            _dataStore = dataStore;
            _licenseService = licenseService;
            CurrentServerId = currentServerId;
            CurrentServerName = currentServerName;
            // Replaces currentServerId with the id stored in the database and reads the load
            // balance tolerance. This opens a session, so the data store must be usable at
            // construction time.
            LoadCurrentServer();
        }

        private static string LogSender => StringResources.GetString(4295);

        /// <summary>
        /// Gets boolean indicating whether controller scale licensing options (controller retention, etc.) are available.
        /// </summary>
        private bool ControllerScaleLicensedFeaturesAreAvailable => _licenseService.HasFeature(FeatureType.ControllerScaleAllocationOptions);

        private int ConnectedControllersTolerance
        {
            get => _connectedControllersTolerance;
            set => _connectedControllersTolerance = value;
        }

        /// <summary>
        /// Gets the id of the current server. 
        /// </summary>
        private Guid CurrentServerId { get; set; }

        /// <summary>
        /// Gets the name of the current server.
        /// </summary>
        private string CurrentServerName { get; set; }

        /// <summary>
        /// Raised when a controller should be directed to connect to another server.
        /// </summary>
        public event EventHandler<ControllerInfo> ServerChanged;

        /// <summary>
        /// Increments the counter tracking connected controllers.
        /// </summary>
        public void IncrementOpenCount()
        {
            _connectedControllerCount++;
        }

        /// <summary>
        /// Decrements the counter tracking connected controllers.
        /// </summary>
        public void DecrementOpenCount()
        {
            // Unguarded. If decrements outnumber increments, the count goes negative, and a
            // negative count never exceeds the tolerance.
            _connectedControllerCount--;
        }

        /// <summary>
        /// Tries to direct the controller to a less loaded server. Returns true when another server was selected and the change was raised.
        /// </summary>
        /// <param name="controller">The controller connection to move.</param>
        /// <returns>True when the controller was directed to another server, otherwise false.</returns>
        public bool TryConnect(ControllerConnection3 controller)
        {
            // A tolerance of 0 turns balancing off. The tolerance comes from the system settings
            // and is read again whenever they change.
            if (Controller.IsNullOrEmpty(controller.Controller) || ConnectedControllersTolerance == 0)
            {
                return false;
            }

            string controllerName = controller.Controller.Name;
            Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(4552), controllerName), LogSender);

            // Controllers with firmware earlier than 25.1.45839 are never redirected.
            if (FirmwareVersionHelper.IsEarlierThan(controller.Controller.FirmwareVersionFormatted, 25, 1, 45839))
            {
                Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(4609), controllerName, StringResources.GetString(4664)));
                return false;
            }

            if (!ControllerScaleLicensedFeaturesAreAvailable)
            {
                Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(4715), FeatureType.ControllerScaleAllocationOptions.ToString(), StringResources.GetString(1597)));
                return false;
            }

            // Only controllers currently connected over RemoteNetwork can be redirected.
            if (controller.CurrentConnectionType != Controller.ConnectionTypes.RemoteNetwork)
            {
                Log.WriteNamed(LogLevel.Debug, LogSender, string.Format(StringResources.GetString(4778), controllerName, controller.CurrentConnectionType));
                return false;
            }

            // Passing 0 requires the count to be strictly above the tolerance. With a tolerance of
            // 10, the 11th connected controller is the first one eligible to move.
            if (!ExceedsTolerance(0))
            {
                Log.WriteNamed(LogLevel.Debug, LogSender, string.Format(StringResources.GetString(4948), controllerName, _connectedControllerCount, ConnectedControllersTolerance));
                return false;
            }

            ServerInfo info = FindBestServer();
            if (info == null)
            {
                Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(5162), controllerName, StringResources.GetString(5340), CurrentServerName));
                return false;
            }

            Log.WriteNamed(LogLevel.Debug, LogSender, string.Format(StringResources.GetString(5369), info.ServerId, string.Join(StringResources.GetString(5575), info.ServerIPAddresses)));

            // Compares this server's surplus with the target's load. With 12 connected and a
            // tolerance of 10, the surplus is 2. A target holding 2 or more then stops the move,
            // so a controller is only moved to a server whose load is below the surplus.
            if (!ExceedsTolerance(info.ControllerCount))
            {
                Log.WriteNamed(LogLevel.Debug, LogSender, string.Format(StringResources.GetString(5578), controllerName, info.ControllerCount, ConnectedControllersTolerance));
                return false;
            }

            var ipAddress = ResolveIPAddress(info.ServerIPAddresses);
            if (ipAddress == null)
            {
                Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(5842), CurrentServerName, StringResources.GetString(5911)));
                return false;
            }

            Log.WriteNamed(LogLevel.Debug, LogSender, StringResources.GetString(5956));

            // The event is invoked without a null check. If no handler is subscribed, this throws
            // after every check has passed.
            var handler = ServerChanged;
            var e = new ControllerInfo();
            e.ControllerId = controller.Controller.ID;
            e.ServerIPAddress = ipAddress;
            handler.Invoke(this, e);
            return true;
        }

        /// <summary>
        /// Determines whether the connected controllers exceed the tolerance by more than the specified count.
        /// </summary>
        /// <param name="retryCount">The count that must be exceeded.</param>
        /// <returns>True when the connected controllers above the tolerance exceed the count, otherwise false.</returns>
        public bool ExceedsTolerance(int retryCount)
        {
            // The surplus is count minus tolerance and can be negative. A negative surplus never
            // exceeds a non-negative retryCount.
            bool exceeded = (_connectedControllerCount - ConnectedControllersTolerance) > retryCount;
            return exceeded;
        }

        /// <summary>
        /// Finds the best available other server for connecting controllers.
        /// </summary>
        /// <returns>The selected server, or null when no other server is available.</returns>
        public ServerInfo FindBestServer()
        {
            using (ISession session = _dataStore.GetSession())
            {
                // Servers are read once per call. Disabled servers are dropped before any
                // selection happens.
                var servers = GetOtherServers(session)
                    .Where(_ => !_.Value.IsDisabled)
                    .ToDictionary(_ => _.Key, _ => _.Value);

                if (!servers.Any())
                {
                    return null;
                }

                return SelectServer(session, servers);
            }
        }

        private Dictionary<Guid, ServerInstance> GetOtherServers(ISession session)
        {
            return session.CreateLinqQuery<ServerInstance>()
                .Where(_ => (int)_.ServerType == 2 && _.ID != CurrentServerId)
                .ToDictionary(_ => _.ID, _ => _);
        }

        /// <summary>
        /// Selects the server to use when connecting controllers: first a server without controllers, then the one with the fewest connected controllers.
        /// </summary>
        /// <param name="session">The current database session.</param>
        /// <param name="servers">The candidate servers by id.</param>
        /// <returns>A ServerInfo instance.</returns>
        private ServerInfo SelectServer(ISession session, Dictionary<Guid, ServerInstance> servers)
        {
            // A server qualifies as empty when no ControllerState row names it as LastServer,
            // whatever that row's status. The first such server in dictionary order is returned
            // with a count of zero.
            var emptyServer = servers
                .Where(_ => !session.CreateLinqQuery<ControllerState>().Any(c => c.LastServer.ID == _.Key))
                .Select(_ => new ServerInfo
                {
                    ServerId = _.Key,
                    ControllerCount = 0,
                    ServerIPAddresses = _.Value.IPAddresses.Select(ip => ip.IPAddress).ToList()
                })
                .FirstOrDefault();

            if (emptyServer != null)
            {
                return emptyServer;
            }

            // Only controller states with ConnectionStatus 1 are counted, grouped by their last
            // server. The smallest group wins. Servers with no such rows never form a group, so
            // they cannot be picked by this step.
            var group = session.CreateLinqQuery<ControllerState>()
                .Where(_ => servers.Keys.Contains(_.LastServer.ID)
                            && (int)_.ConnectionStatus == 1)
                .AsEnumerable()
                .GroupBy(_ => _.LastServer.ID)
                .OrderBy(_ => _.Count())
                .Select(_ => new ServerInfo
                {
                    ServerId = _.FirstOrDefault().LastServer.ID,
                    ControllerCount = _.Count(),
                    ServerIPAddresses = _.FirstOrDefault().LastServer.IPAddresses.Select(ip => ip.IPAddress).ToList()
                })
                .FirstOrDefault();

            if (group != null)
            {
                return group;
            }

            // Fallback when every candidate has controller-state rows but none of them counts as
            // connected. The load figure is the number of connected controller states naming the
            // server as LastServer.
            return servers.Values
                       .AsEnumerable()
                       .OrderBy(_ => session.CreateLinqQuery<ControllerState>().Count(c => c.LastServer.ID == _.ID && (int)c.ConnectionStatus == 1))
                       .Select(_ => new ServerInfo
                       {
                           ServerId = _.ID,
                           ControllerCount = session.CreateLinqQuery<ControllerState>().Count(c => c.LastServer.ID == _.ID && (int)c.ConnectionStatus == 1),
                           ServerIPAddresses = _.IPAddresses.Select(ip => ip.IPAddress).ToList()
                       }).FirstOrDefault();
        }

        public IPAddress ResolveIPAddress(List<string> ipAddressList)
        {
            // The first entry that parses as an IP address wins. Blank and unparsable entries are
            // skipped, and null is returned when nothing parses.
            foreach (var s in ipAddressList)
            {
                if (string.IsNullOrWhiteSpace(s))
                {
                    continue;
                }

                if (!IPAddress.TryParse(s, out IPAddress ip))
                {
                    continue;
                }

                return ip;
            }

            return null;
        }

        /// <summary>
        /// Handles a change of a controller connection and schedules a reconnection attempt where required.
        /// </summary>
        /// <param name="sender">The controller connection that changed.</param>
        /// <param name="args">The details of the change.</param>
        public void HandleStatusChange(object sender, IXLAVO.Integriti.WELLEVIO.LoadBalancerStatusMessage args)
        {
            // The cast yields null for a sender of another type. The log calls below dereference
            // controller, so a null here fails before any retry is scheduled.
            var controller = sender as ControllerConnection3;
            int intervalSeconds;
            TimeSpan interval;

            if (args.IsDisconnected)
            {
                Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(6042), DescribeController(controller), StringResources.GetString(1597)));
                // A disconnect without a retry delay is logged only and gets no retry.
                if (args.HasRetryDelay)
                {
                    // The delay is truncated to whole seconds for the timer. For example, 2.7
                    // becomes 2.
                    interval = TimeSpan.FromSeconds(args.RetryDelay);
                    intervalSeconds = (int)interval.TotalSeconds;
                    Log.WriteNamed(LogLevel.Debug, LogSender, string.Format(StringResources.GetString(6125), DescribeController(controller), (int)args.RetryDelay));
                    RequestRetryOnFailureConnectivity(controller, intervalSeconds);
                    return;
                }
            }
            else
            {
                // A rejected connection is logged but never retried.
                if (args.IsRejected)
                {
                    Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(6240), DescribeController(controller), StringResources.GetString(1597)));
                    return;
                }

                if (args.IsTimedOut)
                {
                    Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(6315), DescribeController(controller), StringResources.GetString(1597)));
                    // Timed out, refused and failed connections all use a fixed 5 second retry.
                    interval = TimeSpan.FromSeconds(5d);
                    RequestRetryOnFailureConnectivity(controller, (int)interval.TotalSeconds);
                    return;
                }

                if (args.IsRefused)
                {
                    Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(6384), DescribeController(controller), StringResources.GetString(1597)));
                    interval = TimeSpan.FromSeconds(5d);
                    RequestRetryOnFailureConnectivity(controller, (int)interval.TotalSeconds);
                    return;
                }

                if (args.IsFailed)
                {
                    Log.WriteNamed(LogLevel.Debug, LogSender, string.Concat(StringResources.GetString(6459), DescribeController(controller), StringResources.GetString(1597)));
                    interval = TimeSpan.FromSeconds(5d);
                    RequestRetryOnFailureConnectivity(controller, (int)interval.TotalSeconds);
                }
            }
        }

        /// <summary>
        /// Schedules a reconnection attempt for the controller unless one is already pending.
        /// </summary>
        /// <param name="controller">The controller to request a reconnection.</param>
        /// <param name="intervalSeconds">The delay before the re-connection attempt.</param>
        private void RequestRetryOnFailureConnectivity(ControllerConnection3 controller, int intervalSeconds)
        {
            // Only one pending retry per controller id. Later requests are ignored until the
            // callback removes the entry, even if they carry a different delay. The dictionary has
            // no locking.
            if (!_retryOnFailureTimers.TryGetValue(controller.Controller.ID, out NonReEntrantTimer timer))
            {
                // The callback captures this controller instance. A retry always acts on the
                // connection that first requested it.
                _retryOnFailureTimers[controller.Controller.ID] = new NonReEntrantTimer(state => ReconnectControllerTimeoutCallback(controller), StringResources.GetString(6536), null, intervalSeconds);
            }
        }

        /// <summary>
        /// Loads the current server and the load balance tolerance from the database.
        /// </summary>
        public void LoadCurrentServer()
        {
            using (ISession session = _dataStore.GetSession())
            {
                CurrentServerId = Singletons.DatabaseManager.GetCurrentServer(session).ID;
                ConnectedControllersTolerance = Singletons.DatabaseManager.GetSystemSettings(session).ControllerServerLoadBalancing;
            }
        }

        /// <summary>
        /// Gets a description of the controller connection including the controller name and the current server name.
        /// </summary>
        /// <param name="controller">The controller used to include in the description.</param>
        /// <returns>A descriptive string used for logging.</returns>
        public string DescribeController(ControllerConnection3 controller)
        {
            return string.Concat(new string[] { StringResources.GetString(6577), controller.Controller.Name, StringResources.GetString(6600), CurrentServerName, StringResources.GetString(6665), controller.Channel.Description });
        }

        /// <summary>
        /// Attempts the reconnection when the retry timer elapses, then releases the timer.
        /// </summary>
        /// <param name="controller">The controller to reconnect.</param>
        private void ReconnectControllerTimeoutCallback(ControllerConnection3 controller)
        {
            // This log call uses controller before the null check below, so the null check cannot
            // guard it.
            Log.WriteNamed(LogLevel.Debug, LogSender, string.Format(StringResources.GetString(50687), DescribeController(controller), controller != null, controller.IsStopped));

            if (controller != null)
            {
                if (!controller.IsStopped)
                {
                    // A retry re-runs the redirection checks. It does not reopen the connection
                    // here.
                    TryConnect(controller);
                }
            }

            // The timer is removed and disposed only after the attempt, so no second retry can be
            // scheduled while this one is running.
            if (_retryOnFailureTimers.TryGetValue(controller.Controller.ID, out NonReEntrantTimer timer))
            {
                _retryOnFailureTimers.Remove(controller.Controller.ID);
                timer.Dispose();
            }

            Log.WriteNamed(LogLevel.Debug, LogSender, string.Format(StringResources.GetString(50859), DescribeController(controller), controller != null, controller.IsStopped));
        }
    }
}
