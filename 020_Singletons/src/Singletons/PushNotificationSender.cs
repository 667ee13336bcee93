/*
 * Sends queued push notifications through a Skytunnel session on one background thread. Callers
 * add messages with Enqueue, which wakes the consumer thread. Refresh starts that thread and
 * subscribes to session events, while Reset or Dispose stops it. The consumer takes one message at
 * a time, connects, sends a SendPushNotification request and waits for it, reporting Processing
 * and then Sent or Failed through OnMessageStatusChanged. Status is shared by callers, session
 * event handlers and the thread: the thread runs only while Status is One or Two, and every change
 * raises StatusChanged.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.Skytunnel.Client;
using IXLAVO.Skytunnel.Common.Messages;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Singletons
{
    public class PushNotificationSender : IStatusProvider, IDisposable
    {
        ISkytunnelSession m_session;
        SkycommandshipServiceSettings m_skycommandshipServiceSettings;

        public event EventHandler StatusChanged;
        Thread m_messageQueueConsumerThread = null;

        public MessageQueue<PushNotificationMessage> PendingMessages = new MessageQueue<PushNotificationMessage>();
        /// <summary>
        /// Auto-reset signal set by Enqueue and Reset so that the consumer's 5 second wait ends
        /// early; it releases the waiting thread and then clears itself.
        /// </summary>
        private AutoResetEvent m_resetEvent = new AutoResetEvent(false);

        public PushNotificationSender(ISkytunnelSession i_session, SkycommandshipServiceSettings i_skycommandshipServiceSettings)
        {
            m_session = i_session;
            m_skycommandshipServiceSettings = i_skycommandshipServiceSettings;
        }

        private void RaiseStatusChangedEvent()
        {
            // The handler is copied to a local so that an unsubscribe on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            var aEvent = StatusChanged;

            if (aEvent == null)
                return;
            aEvent(this, EventArgs.Empty);
        }

        private void UpdateStatusText(Level newStatus, string newStatusText = "")
        {
            // A call with the current status is ignored entirely, so StatusText is kept and no
            // event fires; for example, going from One to One when session data arrives is silent.
            if (Status == newStatus)
                return;

            Status = newStatus;
            StatusText = newStatusText;
            RaiseStatusChangedEvent();
        }

        public Level Status { get; private set; }

        public string StatusText { get; private set; }

        public int RetryFailureCount { get; set; }

        public Action<MessageStatusEventArgs> OnMessageStatusChanged { get; set; }

        private void MessageQueueConsumer()
        {
            while (Status == Level.One ||
                Status == Level.Two)
            {
                try
                {
                    // One message is handled per pass with no pause, so the queue drains back to
                    // back; only an empty queue makes the thread sleep, for at most 5000 ms or
                    // until signalled.
                    if (PendingMessages.Count > 0)
                        ProcessNextMessageFromQueue();
                    else
                        m_resetEvent.WaitOne(5000);
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.Error, e, "PushNotification Send to {0} Queue Item Failed With {1}", m_skycommandshipServiceSettings, e.Message);
                    // Status Three ends the loop, so the thread exits after any exception that
                    // escapes. It stays stopped until Refresh, which no longer sees One or Two,
                    // starts a new thread.
                    UpdateStatusText(Level.Three);
                }
            }
        }

        private void ProcessNextMessageFromQueue()
        {
            // The message leaves the queue before sending, so a failed send is reported as Failed
            // and is not retried here.
            PushNotificationMessage message = PendingMessages.Dequeue();
            try
            {
                Log.Write(LogLevel.Trace, "PushNotification Processing: {0} - {1}", message.ID, message.Destination);

                //notify that message is being processed
                OnMessageStatusChanged(new MessageStatusEventArgs(message.ID, CommunicationMessageStatus.Processing, ""));

                // Wait blocks the consumer thread until the asynchronous send finishes, which
                // keeps sends strictly one at a time; a failure surfaces as an exception caught
                // below.
                SendMessageToSkycommandship(message.ID, message.Content, message.Destination).Wait();

                Log.Write(LogLevel.Trace, "PushNotification Sent: {0}", message.ID);

                //notify that message has been sent
                OnMessageStatusChanged(new MessageStatusEventArgs(message.ID, CommunicationMessageStatus.Sent, ""));
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Trace, e, "PushNotification Processing of message {0} for {1} has exception", message.ID, message.Destination);
                OnMessageStatusChanged(new MessageStatusEventArgs(message.ID, CommunicationMessageStatus.Failed, "Unknown"));
            }
        }

        /// <summary>
        /// Sends a message to the remote device
        /// </summary>
        private async Task SendMessageToSkycommandship(long messageID, string messageContent, string deviceGuid)
        {
            var aConn = await m_session.ConnectAsync();
            Guid aDeviceGUID;

            // The destination must parse as a GUID. Otherwise the method throws after the
            // connection is already obtained, and the message is reported as Failed.
            if (!Guid.TryParse(deviceGuid, out aDeviceGUID))
            {
                throw new ForwarderException($"{Strings.FAILED_PARSE_GUID}: '{deviceGuid}'");
            }

            SendPushNotification aSkytunnelMsg = new SendPushNotification();
            aSkytunnelMsg.Content = messageContent;
            aSkytunnelMsg.SkyCommandUserID = aDeviceGUID;
            aSkytunnelMsg.MessageTimeUTC = DateTimeOffset.UtcNow;
            aSkytunnelMsg.MessageTimeLocal = DateTimeOffset.Now;
            aSkytunnelMsg.SerialNumber = m_session.SkySerialNumber;

            var aResponse = await aConn.SendRequestAsync(aSkytunnelMsg);

            Log.Write(LogLevel.Trace, "SendMessage ({0}): {1}", messageID, aResponse?.StatusCode);

            // Only OK counts as success; a null response yields a null status,
            // which differs and therefore throws.
            if (aResponse?.StatusCode != SkyMessageDeliveryResponse.DeliveryStatuses.OK)
            {
                throw new ForwarderException($"{Strings.SKY_MSG_SEND_FAIL}: {aResponse?.StatusCode}");
            }
        }

        public void Enqueue(PushNotificationMessage pushNotificationMessage)
        {
            // Messages arriving while status is Zero, as after Reset, are dropped without notice.
            if (Status == Level.Zero)
                return;

            PendingMessages.Enqueue(pushNotificationMessage);

            m_resetEvent.Set();
        }

        public void Refresh()
        {
            // This returns early only when a live consumer thread exists and status is One or Two.
            // Otherwise handlers are subscribed and a fresh thread is started.
            if ((Status == Level.One || Status == Level.Two) && m_messageQueueConsumerThread != null && m_messageQueueConsumerThread.IsAlive)
                return;

            m_session.DataReceived += Session_Connected;
            m_session.Disconnected += Session_Disconnected;

            m_messageQueueConsumerThread = new Thread(MessageQueueConsumer);
            m_messageQueueConsumerThread.IsBackground = true;

            // Status must be One before Start, because the loop exits at once unless status is One
            // or Two.
            UpdateStatusText(Level.One);
            m_messageQueueConsumerThread.Start();
        }

        public void Reset()
        {
            if (Status == Level.Zero)
                return;

            try
            {
                // Setting Zero first makes the loop condition false. The signal then wakes a
                // waiting thread so that it sees the change without the full 5 s timeout, and Join
                // waits at most 5000 ms.
                UpdateStatusText(Level.Zero);
                m_resetEvent.Set();

                if (m_messageQueueConsumerThread.IsAlive)
                    m_messageQueueConsumerThread.Join(5000);
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, "PushNotification Stop for {0} Failed", m_skycommandshipServiceSettings);
            }
            finally
            {
                // Handlers are removed even if stopping threw, and Zero is set again; if status is
                // already Zero, no event fires.
                m_session.DataReceived -= Session_Connected;
                m_session.Disconnected -= Session_Disconnected;
                UpdateStatusText(Level.Zero);
            }
        }

        private void Session_Disconnected(object sender, ClientConnectedEventArgs e)
        {
            // Two keeps the consumer loop running, so queued messages are still attempted after a
            // disconnect.
            UpdateStatusText(Level.Two);
        }

        private void Session_Connected(object sender, ConnectionWelcomeEventArgs e)
        {
            UpdateStatusText(Level.One);
        }

        public void Dispose()
        {
            // Reset runs before the wait handle is disposed, because Reset calls Set on it.
            Reset();

            PendingMessages.Reset();
            m_resetEvent.Dispose();
        }
    }
}
