/*
 * Reconnects disconnected network controllers from a background thread. Start launches PollLoop,
 * and Stop signals it to finish. Each pass waits a random interval, then CheckControllers loads
 * the primary IP and IacIP controllers that match a 60-day connection-status-time criterion and
 * publishes a connect request for each disconnected one that has a name. ConnectToControllerLimit
 * backs off per controller, and the allowed retry rate drops the longer a controller has been
 * down. The attempt times live in a concurrent dictionary keyed by controller name, and the
 * stopping flag and wait event are shared between the caller and the loop thread.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM.Criteria;

namespace Holders
{
    internal sealed class ControllerConnector
    {

        #region constructor(s)
        public ControllerConnector(Singletons.DatabaseManager serverManager)
        {
            this.serverManager = serverManager;
        }
        #endregion


        #region public method(s)
        public void Start()
        {
            // Stop wakes and waits for any previous loop, so resetting stopping here cannot leave
            // it alive alongside the new thread.
            this.Stop();
            this.stopping = false;
            this.hostThread = ThreadExtension.Start(this.PollLoop);
            Bilge.AddThread(hostThread, true);
            MiniDumpManager.AddThreadIngore(hostThread);

        }
        public void Stop()
        {
            // With no thread running, Stop does nothing, so it is safe to call before the first
            // Start.
            if (this.hostThread != null)
            {
                this.stopping = true;
                // Set wakes the loop from its wait. Reset after Join clears a signal the loop
                // never consumed, for example when it saw stopping before waiting, so the next
                // loop's first wait is not cut short.
                this.resetWait.Set();
                this.hostThread.Join();
                this.resetWait.Reset();
                this.hostThread = null;
            }
        }
        #endregion


        #region private method(s)
        /// <summary>
        /// Each pass either returns on stopping or runs one check. An exception is logged and the
        /// loop carries on, so one failed check does not end polling.
        /// </summary>
        public void PollLoop()
        {
            var random = new System.Random();
            while (true)
            {
                try
                {
                    if (this.stopping)
                        return;

                    // The wait is randomised between 20 and 60 seconds so servers do not all poll
                    // at once. Stop sets resetWait to end the wait early.
                    this.resetWait.WaitOne(TimeSpan.FromSeconds(random.Next(20, 60)));
                    if (this.stopping)
                        return;

                    this.CheckControllers();
                }
                catch(Exception exception)
                {
                    Bilge.Error(exception);
                }
            }
        }
        private void CheckControllers()
        {
            var session = this.serverManager.GetSession();
            try
            {
                var ThisServerInstance = ControllerCoordinator.Instance.DbManager.ServerInstance;
                // The database query selects by mode, type and status time. The disconnected state
                // and the non-empty name are then filtered in memory over the loaded list.
                var controllers = session.CreateQuery<Controller>().Where(criteria => (criteria.ConnectionMode == Controller.ConnectionModes.Primary) &&
                                                                                       criteria.ControllerType.In(new[] {Controller.ConnectionTypes.Ip, Controller.ConnectionTypes.IacIp}) && 
                                                                                       criteria.ControllerState.ConnectionStatusTime.Like(TimePeriods.Days, 60))
                                                                                       .ToList();
                foreach (var controller in controllers.Where(c=>c.ControllerState.ConnectionStatus == IXLAVO.Integriti.DbObjects.ControllerStateBase.ConnectStatus.Disconnected && !string.IsNullOrEmpty(c.Name)))
                {
                    if (!this.ConnectToControllerLimit(controller.Name, controller.ControllerState.ConnectionStatusTime))
                    {
                        // The attempt time is recorded before publishing, so an attempt counts
                        // toward the back-off even if PublishMessage throws.
                        this.LastControllerConnectionAttempts[controller.Name] = DateTime.UtcNow;
                        var msg = new MsgConnectRequest();
                        msg.SetSessionId(controller.SessionId);
                        msg.SetProtocolVersion(controller.ProtocolVersion);
                        msg.SetServerInstance(ThisServerInstance.ID);
                        msg.SetControllerName(controller.Name);
                        msg.SetAuthenticationType(MsgConnectRequest.AuthenticationType.LegacyIP);
                        msg.SetControllerSerial(controller.SerialNumber);
                        msg.SetRequestSourceName("");
                        msg.SetRequestSourceAddress(controller.IP);
                        msg.SetRequestSourcePort(controller.LocalUdpPort);
                        msg.SetRequestTransport(controller.Transport);
                        ControllerCoordinator.Instance.PublishMessage(msg);
                    }
                }
                return;
            }
            finally
            {
                // The session is disposed whether the query and publishing succeed or throw.
                session?.Dispose();
            }
        }

        /// <summary>
        /// Returns true when the controller should be skipped because its last attempt was too
        /// recent. The back-off grows with downtime: 30 seconds if down under an hour, 5 minutes up
        /// to 8 hours, 30 minutes up to 7 days, 2 hours beyond that. Example: down 2 days with the
        /// last try 10 minutes ago, 10 plus 30 minutes is still in the future, so it returns true
        /// and the controller is skipped. A controller never tried returns false and is contacted.
        /// </summary>
        private bool ConnectToControllerLimit(string controllerName, DateTime connectionStatusTime)
        {
            DateTime lastConnectAttempt = new DateTime();
            DateTime now = DateTime.UtcNow;
            TimeSpan limit;
            if (connectionStatusTime < now.Subtract(TimeSpan.FromDays(7)))
            {
                limit = TimeSpan.FromMinutes(120);
            } else if (connectionStatusTime < now.Subtract(TimeSpan.FromHours(8)))
            {
                limit = TimeSpan.FromMinutes(30);
            }
            else if (connectionStatusTime < now.Subtract(TimeSpan.FromHours(1)))
            {
                limit = TimeSpan.FromMinutes(5);
            } else
            {
                limit = TimeSpan.FromSeconds(30);
            }
            if (!LastControllerConnectionAttempts.TryGetValue(controllerName, out lastConnectAttempt))
                return false;

            return lastConnectAttempt.Add(limit) > DateTime.UtcNow;
        }
        #endregion


        #region private field(s)
        private Singletons.DatabaseManager serverManager;
        private Thread hostThread;
        private bool stopping;
        private readonly AutoResetEvent resetWait = new AutoResetEvent(false);
        private readonly ConcurrentDictionary<string, DateTime> LastControllerConnectionAttempts = new ConcurrentDictionary<string, DateTime>();
        #endregion
    }
}
