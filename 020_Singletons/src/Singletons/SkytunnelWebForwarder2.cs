/*
 * Relays HTTP requests that arrive over a Skytunnel connection to a local web server and sends the
 * responses back through the same connection. The constructor hooks a packet defragmentor into the
 * connection's client features, and each reassembled request it reports drives
 * ForwardWebPacketAsync. That method builds fresh forwarding rules from the settings and app path,
 * turns the packet into an HttpWebRequest, awaits the response, splits it into Skytunnel packets
 * and sends them, then sends a small packet carrying the request id. Dispose detaches the two
 * event handlers.
 */
using IXLAVO.Integriti.Common.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using IXLAVO.Skytunnel.Client;
using IXLAVO.Skytunnel.Client.ClientFeatures;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.Integriti.Common.Exceptions;
using System.Text.RegularExpressions;

namespace Singletons
{
    public class SkytunnelWebForwarder2 : IDisposable
    {
        private GeneralSkytunnelClientConnection connection;
        private SkyHttpPacketDefragmentor defragmentor;
        private SkytunnelWebRequestForwarderSettings forwarderSettings;
        private ILogProvider log;

        /// <summary>
        /// Create a forwarder that can process and call background http requests forwarded from Skytunnel
        /// </summary>
        public SkytunnelWebForwarder2(GeneralSkytunnelClientConnection con, SkytunnelWebRequestForwarderSettings forwarderSettings, string appPath, string appToken, ILogProvider log)
        {
            // The log is checked first, so a null log throws ArgumentNullException even when the
            // connection is null too; a null connection throws ArgumentException.
            if (log == null)
                throw new ArgumentNullException();
            this.log = log;
            this.connection = con ?? throw new ArgumentException();
            this.connection.Disconnected += OnDisconnectedFromSkytunnel;
            this.defragmentor = new SkyHttpPacketDefragmentor(null);
            this.defragmentor.OnFoundHttpWebRequest += OnSkytunnelHttpReceived;
            //send the packet through to be defragmented, the defragmented web request eventargs will then be raised and we can process it
            this.connection.ClientFeatures.Add(this.defragmentor);
            this.forwarderSettings = forwarderSettings;
            this.SkytunnelAppPath = appPath;
            this.SkytunnelSecurityToken = appToken;
        }

        /// <summary>
        /// Read on every request by GetForwardingRules, so a change here applies from the next
        /// forwarded request.
        /// </summary>
        public string SkytunnelAppPath { get; set; }
            
        public string SkytunnelSecurityToken { get; set; }

        private void OnDisconnectedFromSkytunnel(object sender, EventArgs e)
        {
            this.log.RecordEntry(LogLevel.Information, () => "On Disconnected from Skytunnel - Configuration.LocalProxyWorker.OnDisconnectedFromSkytunnel");
        }

        /// <summary>
        /// As an async void handler it has no caller to observe failures, so every exception from
        /// forwarding is caught and logged here; the failed request then gets no reply.
        /// </summary>
        private async void OnSkytunnelHttpReceived(object sender, OnWebRequestReceivedEventArgs e)
        {
            try
            {
                await this.ForwardWebPacketAsync(e.WrappedPacket);
            }
            catch (Exception ex)
            {
                this.log.RecordEntry(LogLevel.Information, ex, "Failed to perform local http web request - Configuration.LocalProxyWorker.LocalHttpWebRequest");
            }
        }


        public async Task ForwardWebPacketAsync(HttpWebPacketWrapped webPacket)
        {
            // Rules are rebuilt per packet, so edits to the settings or app path are picked up
            // without recreating the forwarder.
            var rules = this.GetForwardingRules();
            HttpWebRequest request;
            // When the packet cannot be turned into a request under these rules, nothing is sent
            // back for it.
            if (!webPacket.ToHttpWebRequest(rules, out request))
                return;
            this.log.RecordEntry(LogLevel.Information, () => "Forwarded Http request " + webPacket.RequestID + " allowed to " + webPacket.Url);

            HttpWebPacketWrapped responsePacket;

            //wait for the web request to complete and send the response back
            try
            {
                var response = await request.GetResponseAsync();
                this.log.RecordEntry(LogLevel.Information, () => "Received response from local server for " + webPacket.RequestID + " - Configuration.LocalProxyWorker.LocalHttpWebRequest");
                //package the web response as a skytunnel data packet and send it back to the skytunnel server
                responsePacket = HttpWebPacketWrapped.FromWebResponse((HttpWebResponse)response, webPacket.RequestID);
                //dispose our response object
                response.Dispose();
            }
            catch (WebException wEx)
            {
                // Without a response there is nothing to relay; the thrown exception ends up
                // logged by OnSkytunnelHttpReceived.
                if (wEx.Response == null)
                    throw new IntegritiException(nameof(WebException) + " Occurred but no response - Configuration.LocalProxyWorker.LocalHttpWebRequest: " + this.forwarderSettings.TargetDomainName);
                // Error status codes still carry a response, so it is wrapped and sent back like a
                // success.
                responsePacket = HttpWebPacketWrapped.FromWebResponse((HttpWebResponse)wEx.Response, webPacket.RequestID);
            }
            this.log.RecordEntry(LogLevel.Information, () => "Wrapped HttpWebResponse " + webPacket.RequestID + " ready to package as skytunnel packet: " + responsePacket.Url);
            // Fragments go out in list order, and only after all of them does the id packet below
            // get sent.
            List<SkytunnelPacket> fragments = responsePacket.ToSkyPackets(rules);
            for (int i = 0; i < fragments.Count; ++i)
                this.connection.Send(fragments[i]);
            var packetToSend = this.WrapInSkytunnelDataPacket(webPacket.RequestID);
            this.log.RecordEntry(LogLevel.Information, () => "wrapped packet as skytunnel packket to send. " + webPacket.RequestID);
            this.connection.Send(packetToSend);
            this.log.RecordEntry(LogLevel.Information, () => "Sent packet " + webPacket.RequestID + " to Skytunnel - Configuration.LocalProxyWorker.LocalHttpWebRequest");
        }

        /// <summary>
        /// Gets the forwarder with updated rules from the configuration
        /// </summary>
        /// <returns></returns>
        private HttpWebForwardingRules GetForwardingRules()
        {
            HttpWebForwardingRules rules = new HttpWebForwardingRules();
            rules.UseHttps = this.forwarderSettings.UseHttps;
            rules.TargetDomainName = this.forwarderSettings.TargetDomainName;
            rules.TargetHttpPort = this.forwarderSettings.TargetHttpPort;
            rules.TargetHttpsPort = this.forwarderSettings.TargetHttpsPort;
            rules.SkipCertificateCheck = this.forwarderSettings.SkipCertificateCheck;
            rules.SkyPacketSizeLimit = this.forwarderSettings.SkyPacketSizeLimit;
            // The Skytunnel application path at the front of each request path is replaced by the
            // target service path.
            string basePath = this.forwarderSettings.TargetServicePath;
            // A service path such as "svc" becomes "/svc".
            if (!basePath.StartsWith("/"))
                basePath = "/" + basePath;
            rules.UrlPathRegexReplaceFrom = "^/*" + Regex.Escape(("" + this.SkytunnelAppPath + "").Trim('/')) + "/*";
            rules.UrlPathRegexReplaceTo = basePath;
            // Dictionary-style Add throws on a duplicate header name; each call starts from a
            // fresh rules object, so only duplicates within the settings matter.
            foreach (var header in this.forwarderSettings.ExtraHttpHeaders)
            {
                rules.InjectHttpHeaders.Add(header.Name, header.RawValue);
            }

            return rules;
        }

        private SkytunnelPacket WrapInSkytunnelDataPacket(string requestId)
        {
            // The packet is a fixed four-byte header, the UTF-8 request id and one zero byte as
            // terminator.
            byte[] header = new byte[] { 8, 0, 0, 0 };
            byte[] idBytes = Encoding.UTF8.GetBytes(requestId);
            byte[] terminator = new byte[1];
            byte[] bytes = header.Concat(idBytes).Concat(terminator).ToArray();
            var t = new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_NETWORK, bytes, true);
            return t;
        }

        /// <summary>
        /// Only the event handlers are removed; the connection supplied by the caller is not
        /// disposed and the defragmentor stays in its client features.
        /// </summary>
        public void Dispose()
        {
            this.connection.Disconnected -= OnDisconnectedFromSkytunnel;
            this.defragmentor.OnFoundHttpWebRequest -= OnSkytunnelHttpReceived;
        }
    }
}
