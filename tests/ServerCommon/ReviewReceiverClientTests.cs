using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The review receiver's connection (ReviewReceiverClient, as ReviewReceiverHost starts it for
    /// each sender) cuts trailer-ended messages out of what a sender writes on 127.0.0.1, also when
    /// a message is split across two writes, and acknowledges each.
    /// </summary>
    public class ReviewReceiverClientTests
    {
        [Fact]
        public void MessagesEndedByTheTrailerAreRaisedOneByOneAndAcknowledged()
        {
            // The host's own start cannot run here: its state change is recorded as a review whose
            // text is a hidden string (10844) that is not shipped, and so is each received message.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var sender = new TcpClient();
                sender.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                var accepted = listener.AcceptTcpClient();

                var settings = new ReviewReceiverServiceSettings { Name = "Receiver" };
                var messages = new List<string>();
                var arrived = new CountdownEvent(2);
                var client = new ReviewReceiverClient();
                client.MessageReceived += (s, e) => { lock (messages) messages.Add(e.Data); arrived.Signal(); };
                client.Start(accepted.GetStream(), settings);
                client.Start();

                var stream = sender.GetStream();
                byte[] first = Encoding.UTF8.GetBytes("Door 3 forced\rWindow ");
                byte[] second = Encoding.UTF8.GetBytes("12 open\r");
                stream.Write(first, 0, first.Length);
                stream.Flush();
                Thread.Sleep(200);
                stream.Write(second, 0, second.Length);

                Assert.True(arrived.Wait(10000), "messages not received");
                Assert.Equal(new[] { "Door 3 forced", "Window 12 open" }, messages);
                // Each message is acknowledged with the settings' AckString, its escape unescaped.
                stream.ReadTimeout = 5000;
                var ack = new byte[10];
                int n = 0;
                while (n < ack.Length)
                {
                    int read = stream.Read(ack, n, ack.Length - n);
                    Assert.True(read > 0, "connection closed");
                    n += read;
                }
                Assert.Equal("Ack \rAck \r", Encoding.UTF8.GetString(ack));
                sender.Close();
                client.Dispose();
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
