using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Skytunnel.Common.Messages;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The Skycommand push notification sender (PushNotificationSender): a sender that is not
    /// running drops what it is given; a running one takes each queued message on its worker,
    /// reports it Processing and, when the Skytunnel cannot be reached, Failed. Its session, with no
    /// host setting, tries the built-in relay host.
    /// </summary>
    public class PushNotificationSenderTests
    {
        static ForwardingSession NewSession()
        {
            return new ForwardingSession(null, () => new SkyWebForwardingServiceConnectionRequest(), IXLAVO.Skytunnel.Client.LogProvider.Instance);
        }

        [Fact]
        public void SessionWithNoHostSettingTriesTheDefaultRelay()
        {
            using (var session = NewSession())
            {
                // No registry setting: the connection goes to the built-in relay host (a name that
                // resolves nowhere), not to an empty host name.
                var error = Xunit.Record.Exception(() => session.ConnectAsync().GetAwaiter().GetResult());
                Assert.IsType<System.Net.Sockets.SocketException>(error);
            }
        }

        [Fact]
        public void SenderNotRunningDropsTheMessage()
        {
            using (var sender = new PushNotificationSender(NewSession(), new SkycommandshipServiceSettings()))
            {
                sender.Enqueue(new PushNotificationMessage { ID = 7, Destination = Guid.NewGuid().ToString(), Content = "Door forced" });

                Assert.Equal(Level.Zero, sender.Status);
                Assert.Equal(0, sender.PendingMessages.Count);
            }
        }

        [Fact]
        public void RunningSenderReportsTheMessageFailedWhenTheTunnelIsUnreachable()
        {
            var statuses = new BlockingCollection<MessageStatusEventArgs>();
            using (var sender = new PushNotificationSender(NewSession(), new SkycommandshipServiceSettings()))
            {
                sender.OnMessageStatusChanged = statuses.Add;
                sender.Refresh();
                sender.Enqueue(new PushNotificationMessage { ID = 7, Destination = Guid.NewGuid().ToString(), Content = "Door forced" });

                Assert.True(statuses.TryTake(out var first, 20000), "no status reported");
                Assert.True(statuses.TryTake(out var second, 60000), "the message was never finished");
                Assert.Equal(new[] { CommunicationMessageStatus.Processing, CommunicationMessageStatus.Failed }, new[] { first.Status, second.Status });
                Assert.All(new[] { first, second }, s => Assert.Equal(7L, s.MessageId));
                Assert.Equal(0, sender.PendingMessages.Count);
            }
        }

        [Fact]
        public void ResetEndsTheWorkerOfAnIdleSenderAtOnce()
        {
            using (var sender = new PushNotificationSender(NewSession(), new SkycommandshipServiceSettings()))
            {
                sender.Refresh();
                // Gives the worker time to wait on the empty queue.
                Thread.Sleep(500);

                var watch = System.Diagnostics.Stopwatch.StartNew();
                sender.Reset();
                watch.Stop();

                // The worker leaves as soon as Reset wakes it, so Reset does not wait out its
                // 5000 ms join.
                Assert.True(watch.ElapsedMilliseconds < 2500, $"Reset took {watch.ElapsedMilliseconds} ms");
                Assert.Equal(Level.Zero, sender.Status);
            }
        }
    }
}
