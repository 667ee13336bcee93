using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The e-mail service sends a queued message through its SmtpClient to an SMTP server on
    /// 127.0.0.1 and reports the message as Sent.
    /// </summary>
    public class SmtpEmailServiceTests
    {
        // A minimal SMTP server on 127.0.0.1: accepts one mail and gives what came after DATA.
        static Task<string> ServeOneMail(TcpListener listener)
        {
            var mail = new TaskCompletionSource<string>();
            Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.ASCII))
                using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    writer.WriteLine("220 localhost ready");
                    var data = new StringBuilder();
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.StartsWith("EHLO") || line.StartsWith("HELO") || line.StartsWith("MAIL") || line.StartsWith("RCPT"))
                            writer.WriteLine("250 OK");
                        else if (line == "DATA")
                        {
                            writer.WriteLine("354 go ahead");
                            while ((line = reader.ReadLine()) != null && line != ".")
                                data.AppendLine(line);
                            writer.WriteLine("250 queued");
                            mail.TrySetResult(data.ToString());
                        }
                        else if (line == "QUIT")
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                            writer.WriteLine("250 OK");
                    }
                }
            }).ContinueWith(t => mail.TrySetResult(null));
            return mail.Task;
        }

        [Fact]
        public void QueuedEmailReachesTheSmtpServerAndIsReportedSent()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var received = ServeOneMail(listener);

                var settings = new EmailServiceSettings { ID = Guid.NewGuid(), Name = "Mail", Host = "127.0.0.1", PortNumber = port, From = "server@example.com" };
                var service = new SmtpEmailService();
                var statuses = new List<CommunicationMessageStatus>();
                service.MessageReceived += (s, e) => statuses.Add(e.Status);
                service.Start(settings, null);
                service.SendMessage(new EmailCommunicationMessage { Destination = "guard@example.com", Subject = "Door forced", Content = "Front door forced open" });

                // The service's own start (IsConnected) cannot run here: its state change is
                // recorded as a review whose text is a hidden string (10844) that is not shipped.
                // So the worker's one step, ProcessMessage, is run directly. The review it records
                // after the send needs the server's database and hidden string 127929, so it
                // throws once the mail is out.
                var process = typeof(SmtpEmailService).GetMethod("ProcessMessage", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.Throws<TargetInvocationException>(() => process.Invoke(service, null));

                Assert.True(received.Wait(10000), "no mail arrived");
                string mail = received.Result;
                Assert.Contains("Subject: Door forced", mail);
                Assert.Contains("Front door forced open", mail);
                Assert.Contains("guard@example.com", mail);
                Assert.Contains("server@example.com", mail);
                Assert.Contains(CommunicationMessageStatus.Sent, statuses);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
