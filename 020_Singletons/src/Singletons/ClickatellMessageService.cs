/*
 * Sends outgoing text messages through a hosted SMS gateway, using one of two APIs picked by the
 * ApiType setting. TryStart prepares a client for the chosen API: a ClickApiClient for XmlApi, or,
 * for OneApi, an HttpClient with a JSON Accept header and an API-key header whose first balance
 * request also checks the connection. ProcessMessage takes one queued message, raises Sending
 * status events, and calls GetApiMessageId, which switches on the same ApiType to send and return
 * the gateway's message id. On the OneApi path every send is followed by a balance refresh. The
 * nested classes are the JSON request and response shapes read and written with Newtonsoft.Json.
 * TryStart must succeed before sending, since httpClient and official are set only there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using IXLAVO.Logging;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public sealed class ClickatellMessageService : ThreadedMessageService
    {
        /// <summary>
        /// Created only on the OneApi path of TryStart and shared by DevMobileSMSMessage and
        /// UpdateBalance; Reset disposes it.
        /// </summary>
        private HttpClient httpClient;
        private const string newHost = "platform.clickatell.com";

        /// <summary>
        /// The "as" cast yields null when settings is not a TextMessageServiceSettings, so every
        /// member read through TextSettings would then throw.
        /// </summary>
        public TextMessageServiceSettings TextSettings => settings as TextMessageServiceSettings;

        /// <summary>
        /// Created only on the XmlApi path of TryStart; GetApiMessageId sends through it and Reset
        /// disposes it.
        /// </summary>
        private ClickApiClient official;
        public ClickatellMessageService():base()
        {

        }

        /// <summary>
        /// An exception from the base start is recorded as a transition carrying the exception
        /// message and is not rethrown.
        /// </summary>
        public override void Start(CommunicationServiceSettings serviceSettings, DatabaseManager databaseManager)
        {
            try
            {
                base.Start(serviceSettings, databaseManager);
            }
            catch (Exception ex)
            {
                RecordTransition(string.Format(ResourceStrings.FromMilliseconds(155686), ex.Message), ReviewBase.Transitions.MESSAGE_SENT_GATEWAY, ReviewBase.Levels.CLIENT);
            }
        }

        /// <summary>
        /// Returns true once the selected client is ready. If ApiType matches neither case, no
        /// client is built and it still returns true. Any exception, including a failed balance
        /// request, leads to the catch block and false.
        /// </summary>
        protected override bool TryStart()
        {
            try
            {
                base.TryStart();

                var apiSelection = TextSettings.ApiType;

                switch (apiSelection)
                {
                    case TextMessageServiceSettings.ApiSelection.XmlApi:
                        official = new ClickApiClient(TextSettings);
                        // A failure to connect throws here, so the service faults during start
                        // rather than on the first send.
                        official.EnsureConnected();
                        break;
                    case TextMessageServiceSettings.ApiSelection.OneApi:
                        httpClient = new HttpClient();
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        // The header name comes from a resource string. TryAddWithoutValidation
                        // adds the key as given, without header-format checks.
                        httpClient.DefaultRequestHeaders.TryAddWithoutValidation(ResourceStrings.FromMilliseconds(155820), TextSettings.ApiKey);
                        // A non-success status or an empty body throws inside UpdateBalance, which
                        // makes the whole start fail.
                        UpdateBalance();
                        break;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Marks the failure in currentState2, then logs and raises a Faulted state with
                // the exception message.
                currentState2 = Level2.Maximum;
                Log.WriteException(LogLevel.Error, ex, "Error initialising the messaging provider. Please check your provider configuration is correct and you can access the webpage {0}", settings.Name);
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Faulted, ex.Message), true);
                return false;
            }
        }

        public override void Reset()
        {
            // When currentState2 is zero, returns without resetting the base or disposing either
            // client.
            if (currentState2 == 0)
                return;
            try
            {
                base.Reset();

                // Either client may be null, because only one is created per ApiType and TryStart
                // may fail before creating it.
                if (httpClient != null)
                    httpClient.Dispose();

                if (official != null)
                    official.Dispose();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error dispose the clickatell messaging provider: {0}", settings.Name);
            }
        }

        public override CommonMessageServiceSettings GetSettings()
        {
            return TextSettings.CommonMessageSettings;
        }

        /// <summary>
        /// Handles one message per call. The lock covers only the Dequeue, so the network send runs
        /// without holding messageQueue.
        /// </summary>
        protected override void ProcessMessage()
        {
            CommunicationMessage item;
            lock (messageQueue)
                item = messageQueue.Dequeue();

            // Call the update provider to notify any clients the message is sending
            OnStatusChanged(new MessageStatusEventArgs(item.ID, CommunicationMessageStatus.Sending, ResourceStrings.FromMilliseconds(132140)));

            try
            {
                OnStatusChanged(new MessageStatusEventArgs(item.ID, CommunicationMessageStatus.Sending, ResourceStrings.FromMilliseconds(156077) + item.ID.ToString()));

                // On success the status becomes SentUnReceipted, with the gateway id appended. An
                // exception from any step makes the status Failed, with the exception message.
                var output = GetApiMessageId(item);
                OnStatusChanged(new MessageStatusEventArgs(item.ID, CommunicationMessageStatus.SentUnReceipted, ResourceStrings.FromMilliseconds(156120) + output));

                RecordTransition(string.Format(ResourceStrings.FromMilliseconds(133233), item.Destination), ReviewBase.Transitions.MESSAGE_SENT_GATEWAY, ReviewBase.Levels.CLIENT);
            }
            catch (Exception ex)
            {
                OnStatusChanged(new MessageStatusEventArgs(item.ID, CommunicationMessageStatus.Failed, ex.Message));
                RecordTransition(string.Format(ResourceStrings.FromMilliseconds(133302), item.Destination, ex.Message), ReviewBase.Transitions.MESSAGE_SENT_GATEWAY, ReviewBase.Levels.CLIENT);
            }
        }


        /// <summary>
        /// On OneApi the result is the first result's apiMessageId, or null when the response has
        /// no messages. If ApiType matches neither case, the result is string.Empty. Because
        /// UpdateBalance runs after the post, a balance failure makes ProcessMessage report Failed
        /// even though the post succeeded.
        /// </summary>
        public string GetApiMessageId(CommunicationMessage message)
        {
            string result = string.Empty;
            var apiSelection = TextSettings.ApiType;

            switch (apiSelection)
            {
                case TextMessageServiceSettings.ApiSelection.OneApi:
                    var messages = DevMobileSMSMessage(message).messages;
                    result = messages?.FirstOrDefault()?.apiMessageId;
                    UpdateBalance();
                    break;
                case TextMessageServiceSettings.ApiSelection.XmlApi:
                    result = this.official.SendMessage(message);
                    break;
            }
            return result;
        }

        private SendResponse DevMobileSMSMessage(CommunicationMessage message)
        {
            // Builds an https URI on the fixed host with the path v1/message.
            UriBuilder builder = new UriBuilder("https", newHost);
            builder.Path = "v1/message";
            var req = new MessageBatch();
            // The message's destination is used as the recipient ("to") value, so it must hold the
            // number in the form the gateway expects.
            req.messages.Add(new OutgoingMessage(message.Content, message.Destination, TextSettings.Channel));

            using (var httpRequest = new HttpRequestMessage(HttpMethod.Post, builder.Uri))
            {
                // Produces {"messages":[{"content":…,"to":…,"channel":…}]}. The "to" key comes
                // from the JsonProperty attribute on Recipient.
                var rootJ = JsonConvert.SerializeObject(req);
                httpRequest.Content = new StringContent(rootJ);
                httpRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                // Blocks on the task's Result. EnsureSuccessStatusCode throws HttpRequestException
                // for any non-2xx status.
                using (var x = httpClient.SendAsync(httpRequest).Result)
                {
                    x?.EnsureSuccessStatusCode();

                    var json = x?.Content?.ReadAsStringAsync()?.Result;
                    // An empty or whitespace-only body is treated as a failure instead of
                    // deserializing to null.
                    if (string.IsNullOrWhiteSpace(json))
                    {
                        throw new Exception("Nothing returned from http service");
                    }
                    // The error fields are deserialized too, but GetApiMessageId reads only
                    // apiMessageId from the first result.
                    return JsonConvert.DeserializeObject<SendResponse>(json);
                }
            }
        }

        /// <summary>
        /// Issues a GET to a resource-configured path and reports the result as a Starting state
        /// change, so it serves as both a connection check and a status message.
        /// </summary>
        private void UpdateBalance()
        {
            UriBuilder builder = new UriBuilder("https", newHost);
            builder.Path = ResourceStrings.FromMilliseconds(156309);
            using (var httpRequest = new HttpRequestMessage(HttpMethod.Get, builder.Uri))
            {
                using (var x = httpClient.SendAsync(httpRequest).Result)
                {
                    x?.EnsureSuccessStatusCode();

                    var json = x?.Content?.ReadAsStringAsync()?.Result;
                    if (string.IsNullOrWhiteSpace(json))
                    {
                        throw new Exception(ResourceStrings.FromMilliseconds(156330));
                    }
                    var balance = JsonConvert.DeserializeObject<BalanceResponse>(json);
                    // Balance and currency stay strings, so they appear exactly as the gateway
                    // returned them, joined by a resource-string separator.
                    RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Starting, "Connection Established. Balance: " + balance.balance + ResourceStrings.FromMilliseconds(156470) + balance.currency), true);
                }
            }
        }

        /// <summary>
        /// The lower-case property names match the JSON keys directly under Newtonsoft's default
        /// naming.
        /// </summary>
        public class MessageBatch
        {
            public List<OutgoingMessage> messages { get; set; } = new List<OutgoingMessage>();
        }

        public class OutgoingMessage
        {
            public OutgoingMessage(string _content, string _to,string _channel)
            {
                content = _content;
                Recipient = _to;
                channel = _channel;
            }
            public string content { get; set; }
            [JsonProperty("to")]
            public string Recipient { get; set; }
            public string channel { get; set; }
        }

        /// <summary>
        /// Carries a request-level error alongside the per-message results.
        /// </summary>
        public class SendResponse
        {
            public List<MessageResult> messages { get; set; }
            public ApiError error { get; set; }

        }

        /// <summary>
        /// Describes one recipient's outcome. Only apiMessageId is read by this class; accepted and
        /// the per-message error are left unexamined.
        /// </summary>
        public class MessageResult
        {
            public ApiError error { get; set; }
            public string apiMessageId { get; set; }
            public bool accepted { get; set; }
            [JsonProperty("to")]
            public string Recipient { get; set; }
            public string clientMessageId { get; set; }
        }

        public class ApiError
        {
            [JsonProperty("code")]
            public int Code { get; set; }
            public string description { get; set; }
        }

        public class BalanceResponse
        {
            public string balance { get; set; }
            public string currency { get; set; }
        }
    }
}
