/*
 * Accepts connect requests that arrive through the ORM's unwanted-message event and, for those on
 * the Skytunnel far-end path, ties each to a cached SkytunnelClient and connects to the controller
 * panel. Start subscribes the handler and Stop or Dispose removes it, so requests are seen only
 * between those calls. Each accepted request gets an immediate progress reply, and
 * ReceiveMessageConnect then runs through ActionScheduler. It registers a session, repeats while
 * the tunnel is switching, and replies with a failed progress message on any exception.
 */
using System;
using System.Collections.Concurrent;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.Controller;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Holders
{
    public sealed class ConnectRequestHandler : ControllerConnectionBase, IDisposable
	{
		/// <summary>
		/// Supplies the ORM whose UnwantedMessageReceived event Start and Stop attach to and detach
		/// from.
		/// </summary>
		private Singletons.DatabaseManager host;

		/// <summary>
		/// Create a new instance of this component.
		/// </summary>
		/// <param name="host"></param>
		public ConnectRequestHandler(Singletons.DatabaseManager host)
		{
			this.host = host;
		}

		/// <summary>
		/// Static, so shared by every instance: keyed by lower-cased serial number, set true at the
		/// start of each connect attempt and false after ConnectToPanel returns or in the catch
		/// block.
		/// </summary>
		private static ConcurrentDictionary<string, bool> syncLocks = new ConcurrentDictionary<string,bool>();
		/// <summary>
		/// Removes the entry and returns true only if one existed and held true; a missing key
		/// leaves the out value false. For example, after "AB12" is set true, TryAcquire("ab12")
		/// returns true once, then false because the entry is gone.
		/// </summary>
		internal static bool TryAcquire(string key)
		{
			bool dummy;
			return syncLocks.TryRemove(key.ToLower(), out dummy) && dummy;
		}

		/// <summary>
		/// Perform startup actions.
		/// </summary>
		public override void Start()
		{
            this.host.Orm.UnwantedMessageReceived += ORMObject_UnwantedMessageReceived;
		}

        private void ORMObject_UnwantedMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            MsgConnectRequest connectRequest = e.Message as MsgConnectRequest;
            // Any other message type, or a connect request on another path, is ignored here.
            if (connectRequest != null)
            {
                if (connectRequest.Path == ConnectionTypes.SkytunnelFarEnd)
                {
                    // The progress reply goes out before the connect work is scheduled, so the
                    // requester hears back before the panel connection is attempted.
                    e.Message.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(28709), connectRequest.ControllerSerialNumber)));
                    ActionScheduler.Run(() => ReceiveMessageConnect(connectRequest), StringResources.GetString(21115));
                }
            }
        }

        /// <summary>
        /// Perform shutdown actions.
        /// </summary>
        public override void Stop()
		{
			this.host.Orm.UnwantedMessageReceived -= ORMObject_UnwantedMessageReceived;
		}

		/// <summary>
        /// Server has recieved a connection request.
		/// </summary>
		/// <param name="connectRequest"></param>
        private void ReceiveMessageConnect(MsgConnectRequest connectRequest)
        {
            WellevioConnectionSession session = null;
            SkytunnelClient client = null;
            try
            {
                bool retry = true;
                // The loop repeats only when registration reports SwitchingSkyTunnels, restarting
                // with a fresh client lookup and registration.
                while (retry)
                {
                    syncLocks[connectRequest.ControllerSerialNumber.ToLower()] = true;
                    retry = false;

                    client = ServerCommandCache.FindSkytunnelClient(connectRequest.ControllerSerialNumber);
                    if (client == null)
                    {
                        // With no cached client there is nothing to register against, so the
                        // request ends without a reply or log entry.
                        return;
                    }

                    session = client.RegisterSession(connectRequest);
                    if (session.State == ConnectionState.Failed)
                    {
                        if (session.ErrorMessage != null)
                        {
                            throw new Exception(string.Format(StringResources.GetString(28808), session.ErrorMessage));
                        }
                        throw new Exception(string.Format(StringResources.GetString(28958)));
                    }

                    if (session.State == ConnectionState.SwitchingSkyTunnels)
                    {
                        // A client left with no sessions is dropped from the cache before the
                        // retry looks one up again.
                        if (client.GetSessionCount() == 0)
                        {
                            ServerCommandCache.RemoveSkytunnelClient(client);
                        }
                        retry = true;
                        Logger.Log(LogLevel.DiagnosticData, StringResources.GetString(16672), StringResources.GetString(29051), new object[] { connectRequest.ControllerSerialNumber });
                    }
                    else
                    {
                        Logger.Log(LogLevel.DiagnosticData, StringResources.GetString(16672), StringResources.GetString(29369), new object[] { connectRequest.ControllerSerialNumber });
                        session.IsConnecting = true;
                        session.Connection = ConnectToPanel(connectRequest.ControllerSerialNumber, client, DefaultTimeout);
                        session.IsConnecting = false;
                        // Cleared before the panel check, so the entry is already false when the
                        // missing-panel exception below is thrown.
                        syncLocks[connectRequest.ControllerSerialNumber.ToLower()] = false;

                        // A connection that yields no panel counts as a failure and goes through
                        // the same catch path as other errors.
                        if (session.Panel != null)
                        {
                            RaiseStatusChanged(session.Panel);
                            Logger.Log(LogLevel.DiagnosticData, StringResources.GetString(16672), StringResources.GetString(29617), new object[] { connectRequest.ControllerSerialNumber });
                            Logger.Log(LogLevel.Information, StringResources.GetString(29761), new object[] { AddressFormatter.Format(session.Panel.Address) });
                        }
                        else
                        {
                            throw new Exception(string.Format(StringResources.GetString(29846)));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Exception, e, StringResources.GetString(29976), new object[] { connectRequest.ControllerSerialNumber });

                syncLocks[connectRequest.ControllerSerialNumber.ToLower()] = false;

                // Closing the session is best effort; swallowing its exception lets the health
                // event and failure reply still go out.
                try
                {
                    if (session != null)
                    {
                        client?.CloseSessions(session.SessionId);
                    }
                }
                catch (Exception) { }

                Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.ControllerConnectionFailed);

                MsgEnrolmentProgress progress = new MsgEnrolmentProgress(string.Format(StringResources.GetString(30065), connectRequest.ControllerSerialNumber, e.Message));
                progress.State = AsyncOperationState.Failed;
                connectRequest.Reply(progress);
            }
        }

        /// <summary>
        /// Detaches the event handler through Stop.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }
    }
}
