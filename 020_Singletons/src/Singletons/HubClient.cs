using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net;

namespace Singletons
{
    // from this https://docs.microsoft.com/en-us/aspnet/signalr/overview/guide-to-the-api/hubs-api-guide-net-client
    // and this https://docs.microsoft.com/en-gb/aspnet/signalr/overview/getting-started/tutorial-getting-started-with-signalr
    // use this package https://www.nuget.org/packages/Microsoft.AspNet.SignalR.Client/
    // which seems to be the only one available as of early 2022

    public class HubClient : IDisposable
    {
        private HubConnection _connection;

        private IHubProxy _hubProxy;

        private string _url;

        private NetworkCredential _credentials;

        public HubClient(string url, string userName, string password)
        {
            _url = url; // eg http://127.0.0.1:25566
            _credentials = new NetworkCredential(userName, password); // integriti username and password
        }

        // Event that fires from the IntegritiSignalR package when data is sent
        public event EventHandler<MessageEventArgs> StateChanged;

        private void OnStateChanged(PushMessage message)
        {
            StateChanged?.Invoke(this, new MessageEventArgs(message));
        }

        // Fires when the connection state changes
        public event EventHandler Closed;
        private void OnClosed()
        {
            Closed?.Invoke(this, new EventArgs());
        }

        // Fires when there's a connection error
        public event EventHandler<ExceptionEventArgs> Error;

        private void OnError(Exception exception)
        {
            Error?.Invoke(this, new ExceptionEventArgs(exception));
        }

        /// <summary>
        /// Valid only after Connect; before that _connection is null and reading State throws.
        /// </summary>
        public Microsoft.AspNet.SignalR.Client.ConnectionState State => _connection.State;

        /// <summary>
        /// The hub name and the "SendToClients" method name must match the server's exactly, or no
        /// data arrives.
        /// </summary>
        private void CreateConnection()
        {
            // create the IntegritiSignalR connection
            var connection = new HubConnection(_url);

            // add a handler that will be able to login, this will be called when the signalR server requests credentials
            connection.Credentials = _credentials;

            // add the error handler
            connection.Error += Connection_Error;

            // add a handler that responds to states
            connection.StateChanged += Connection_StateChanged;

            // talk to the IntegratedPublicSignalRHub hub
            _hubProxy = connection.CreateHubProxy("IntegratedPublicSignalRHub");

            // subscribe to sends from the hub
            Microsoft.AspNet.SignalR.Client.HubProxyExtensions.On<JToken>(_hubProxy, /*SendToClients*/"SendToClients", HubProxy_SendToClients);

            // The field is set only once the proxy and handlers are wired, so State never sees a
            // half-built connection.
            _connection = connection;
        }

        private void Connection_Error(Exception exception)
        {
            OnError(exception);
        }

        /// <summary>
        /// Closed is raised for every state change, including connecting and reconnecting, because
        /// stateChange is never inspected.
        /// </summary>
        private void Connection_StateChanged(Microsoft.AspNet.SignalR.Client.StateChange stateChange)
        {
            OnClosed();
        }

        /// <summary>
        /// Any earlier connection is stopped and its handlers are detached first, so an old link
        /// never raises events alongside the new one. Start().Wait() blocks the caller until the
        /// link is up; a failed start is thrown wrapped in an AggregateException.
        /// </summary>
        public void Connect()
        {
            // ensure old link closed
            Disconnect();

            // connect to integriti
            CreateConnection();

            // start data link
            _connection.Start().Wait();
        }

        /// <summary>
        /// Handlers are removed before Stop, so the state changes and errors caused by stopping are
        /// not raised as Closed or Error. Stop may block for up to 10 seconds.
        /// </summary>
        public void Disconnect()
        {
            // if there's an existing connection, clean it down
            var connection = _connection;
            if (connection == null) return; // nothing to do

            // Remove Event Handlers
            connection.Error -= Connection_Error;
            connection.StateChanged -= Connection_StateChanged;

            // Close Connection
            connection.Stop(TimeSpan.FromSeconds(10d));

            // release the connection
            connection.Dispose();
        }

        /// <summary>
        /// Raised on the SignalR receive thread, so subscribers run there and must not block it for
        /// long.
        /// </summary>
        private void ProcessMessage(Newtonsoft.Json.Linq.JToken token)
        {
            // convert the Json token to the actual class
            var message = new PushMessage(token);

            // raise the event
            OnStateChanged(message);
        }

        public void Dispose()
        {
            // attempt to clean up gaurantee 
            Disconnect();
        }

        private void HubProxy_SendToClients(Newtonsoft.Json.Linq.JToken data)
        {
            ProcessMessage(data);
        }
    }
}
