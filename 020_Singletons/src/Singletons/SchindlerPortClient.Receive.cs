using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using Newtonsoft.Json.Linq;

namespace Singletons
{
    /// <summary>
    /// The members of the PORT client that its other half calls and that exist nowhere else: the
    /// receive loop the connection waits on, and the handlers of the first two message types.
    /// </summary>
    internal partial class SchindlerPortClient
    {
        /// <summary>
        /// Reads text messages from the open socket until the server closes it or the token is
        /// cancelled; each complete message goes to HandleMessage. Ending is what makes RunAsync
        /// reconnect.
        /// </summary>
        private async Task ReceiveLoopAsync(CancellationToken token)
        {
            var buffer = new byte[8192];
            ClientWebSocket socket = webSocket;
            while (!token.IsCancellationRequested && socket != null && socket.State == WebSocketState.Open)
            {
                using (var message = new MemoryStream())
                {
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                        message.Write(buffer, 0, result.Count);
                    }
                    while (!result.EndOfMessage && result.MessageType != WebSocketMessageType.Close);

                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        return;
                    }

                    if (result.MessageType == WebSocketMessageType.Text)
                    {
                        HandleMessage(Encoding.UTF8.GetString(message.ToArray()));
                    }
                }
            }
        }

        /// <summary>
        /// Not pinned down by the callers beyond their arguments: each of the first two known
        /// message types is recorded as an informational lift review with its payload.
        /// </summary>
        private void HandleFirstMessageType(JObject data, string message)
        {
            AddMessageReview(ResourceStrings.FromMilliseconds(173183), data, message, ReviewBase.Transitions.LiftHLILogger, ReviewBase.Levels.Info);
        }

        private void HandleSecondMessageType(JObject data, string message)
        {
            AddMessageReview(ResourceStrings.FromMilliseconds(213224), data, message, ReviewBase.Transitions.LiftHLILogger, ReviewBase.Levels.Info);
        }
    }
}
