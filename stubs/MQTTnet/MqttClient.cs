// Stand-in for the MQTTnet library (v4 API): an MQTT 3.1.1 client over TCP, TLS or WebSocket that sends
// CONNECT, SUBSCRIBE, UNSUBSCRIBE, PUBLISH (QoS 0), PINGREQ and DISCONNECT and receives the broker's answers
// and PUBLISH packets. Only the members that Security calls.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Protocol;

namespace MQTTnet.Client
{
    public interface IMqttClient : IDisposable
    {
        event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;
        bool IsConnected { get; }
        Task<MqttClientConnectResult> ConnectAsync(MqttClientOptions options, CancellationToken cancellationToken = default);
        Task<MqttClientSubscribeResult> SubscribeAsync(MqttClientSubscribeOptions options, CancellationToken cancellationToken = default);
        Task<MqttClientUnsubscribeResult> UnsubscribeAsync(MqttClientUnsubscribeOptions options, CancellationToken cancellationToken = default);
        Task<MqttClientPublishResult> PublishAsync(MqttApplicationMessage applicationMessage, CancellationToken cancellationToken = default);
        Task DisconnectAsync();
    }

    public class MqttClient : IMqttClient
    {
        private static readonly TimeSpan ResponseTimeout = TimeSpan.FromSeconds(30);
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);
        private readonly ConcurrentDictionary<int, TaskCompletionSource<byte[]>> _pending = new ConcurrentDictionary<int, TaskCompletionSource<byte[]>>();
        private MqttClientOptions _options;
        private Stream _stream;
        private Timer _keepAliveTimer;
        private int _packetId;
        private volatile bool _isConnected;

        public event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

        public bool IsConnected => _isConnected;

        public async Task<MqttClientConnectResult> ConnectAsync(MqttClientOptions options, CancellationToken cancellationToken = default)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            if (_isConnected) throw new InvalidOperationException("The client is already connected.");
            _options = options;
            _stream = options.WebSocketUri != null ? await OpenWebSocketAsync(options, cancellationToken) : await OpenTcpAsync(options);

            var connack = Expect(0);
            _ = ReceiveLoopAsync(_stream);
            var body = new MemoryStream();
            WriteString(body, "MQTT");
            body.WriteByte(4); // protocol level 3.1.1
            body.WriteByte((byte)(0x02 | (options.Username != null ? 0x80 : 0) | (options.Password != null ? 0x40 : 0)));
            WriteUInt16(body, (int)options.KeepAlivePeriod.TotalSeconds);
            WriteString(body, options.ClientId ?? string.Empty);
            if (options.Username != null) WriteString(body, options.Username);
            if (options.Password != null) WriteString(body, options.Password);
            await SendAsync(0x10, body.ToArray());

            var answer = await WaitAsync(connack);
            if (answer.Length < 2 || answer[1] != 0)
            {
                Close(null);
                throw new InvalidOperationException($"Connecting with the MQTT broker failed (return code {(answer.Length > 1 ? answer[1] : -1)}).");
            }
            _isConnected = true;
            var period = options.KeepAlivePeriod;
            if (period > TimeSpan.Zero)
                _keepAliveTimer = new Timer(_ => SendAsync(0xC0, new byte[0]).ContinueWith(t => { _ = t.Exception; }), null, period, period);
            return new MqttClientConnectResult { IsSessionPresent = (answer[0] & 1) != 0, ResultCode = answer[1] };
        }

        public async Task<MqttClientSubscribeResult> SubscribeAsync(MqttClientSubscribeOptions options, CancellationToken cancellationToken = default)
        {
            if (options == null || options.TopicFilters.Count == 0) throw new ArgumentException("At least one topic filter is needed.", nameof(options));
            int id = NextPacketId();
            var body = new MemoryStream();
            WriteUInt16(body, id);
            foreach (var filter in options.TopicFilters)
            {
                WriteString(body, filter.Key);
                body.WriteByte((byte)filter.Value);
            }
            var suback = Expect(id);
            await SendAsync(0x82, body.ToArray());
            var answer = await WaitAsync(suback);
            return new MqttClientSubscribeResult { Items = answer.Skip(2).Select(b => (int)b).ToList() };
        }

        public async Task<MqttClientUnsubscribeResult> UnsubscribeAsync(MqttClientUnsubscribeOptions options, CancellationToken cancellationToken = default)
        {
            if (options == null || options.TopicFilters.Count == 0) throw new ArgumentException("At least one topic filter is needed.", nameof(options));
            int id = NextPacketId();
            var body = new MemoryStream();
            WriteUInt16(body, id);
            foreach (var filter in options.TopicFilters) WriteString(body, filter);
            var unsuback = Expect(id);
            await SendAsync(0xA2, body.ToArray());
            await WaitAsync(unsuback);
            return new MqttClientUnsubscribeResult();
        }

        public async Task<MqttClientPublishResult> PublishAsync(MqttApplicationMessage applicationMessage, CancellationToken cancellationToken = default)
        {
            if (applicationMessage == null) throw new ArgumentNullException(nameof(applicationMessage));
            // This stand-in publishes at QoS 0 only, which is what Security sends.
            if (applicationMessage.QualityOfServiceLevel != MqttQualityOfServiceLevel.AtMostOnce) throw new NotSupportedException("Only QoS 0 publishing is supported.");
            var body = new MemoryStream();
            WriteString(body, applicationMessage.Topic);
            var payload = applicationMessage.PayloadSegment;
            if (payload.Array != null) body.Write(payload.Array, payload.Offset, payload.Count);
            await SendAsync((byte)(0x30 | (applicationMessage.Retain ? 1 : 0)), body.ToArray());
            return new MqttClientPublishResult();
        }

        public async Task DisconnectAsync()
        {
            if (_isConnected)
            {
                try { await SendAsync(0xE0, new byte[0]); }
                finally { Close(null); }
            }
        }

        public void Dispose() => Close(null);

        private static async Task<Stream> OpenTcpAsync(MqttClientOptions options)
        {
            var tcpClient = new TcpClient();
            await tcpClient.ConnectAsync(options.Host, options.Port ?? (options.UseTls ? 8883 : 1883));
            Stream stream = tcpClient.GetStream();
            if (options.UseTls)
            {
                var ssl = new SslStream(stream, false, (sender, certificate, chain, errors) =>
                    options.CertificateValidationHandler?.Invoke(new MqttClientCertificateValidationEventArgs(certificate, chain, errors)) ?? errors == SslPolicyErrors.None);
                await ssl.AuthenticateAsClientAsync(options.Host, options.ClientCertificates, SslProtocols.Tls12, false);
                stream = ssl;
            }
            return stream;
        }

        private static async Task<Stream> OpenWebSocketAsync(MqttClientOptions options, CancellationToken cancellationToken)
        {
            // wss certificates are checked by the system (ClientWebSocket on .NET Framework has no callback).
            var webSocket = new ClientWebSocket();
            webSocket.Options.AddSubProtocol("mqtt");
            if (options.ClientCertificates.Count > 0) webSocket.Options.ClientCertificates = options.ClientCertificates;
            await webSocket.ConnectAsync(options.WebSocketUri, cancellationToken);
            return new WebSocketStream(webSocket);
        }

        private async Task ReceiveLoopAsync(Stream stream)
        {
            try
            {
                while (true)
                {
                    int header = await ReadByteAsync(stream);
                    int length = 0, multiplier = 1, digit;
                    do
                    {
                        digit = await ReadByteAsync(stream);
                        length += (digit & 0x7F) * multiplier;
                        multiplier *= 128;
                    } while ((digit & 0x80) != 0);
                    var body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = await stream.ReadAsync(body, read, length - read);
                        if (n <= 0) throw new EndOfStreamException("The MQTT broker closed the connection.");
                        read += n;
                    }
                    await HandlePacketAsync(header, body);
                }
            }
            catch (Exception ex)
            {
                Close(ex);
            }
        }

        private async Task HandlePacketAsync(int header, byte[] body)
        {
            switch (header >> 4)
            {
                case 2: // CONNACK
                    Complete(0, body);
                    break;
                case 3: // PUBLISH
                    int qos = (header >> 1) & 3;
                    int topicLength = (body[0] << 8) | body[1];
                    string topic = Encoding.UTF8.GetString(body, 2, topicLength);
                    int position = 2 + topicLength;
                    int packetId = 0;
                    if (qos > 0)
                    {
                        packetId = (body[position] << 8) | body[position + 1];
                        position += 2;
                    }
                    var message = new MqttApplicationMessage
                    {
                        Topic = topic,
                        PayloadSegment = new ArraySegment<byte>(body, position, body.Length - position),
                        QualityOfServiceLevel = (MqttQualityOfServiceLevel)qos,
                        Retain = (header & 1) != 0
                    };
                    var handlers = ApplicationMessageReceivedAsync;
                    if (handlers != null)
                    {
                        var args = new MqttApplicationMessageReceivedEventArgs(_options?.ClientId, message);
                        foreach (Func<MqttApplicationMessageReceivedEventArgs, Task> handler in handlers.GetInvocationList())
                        {
                            try { await handler(args); }
                            catch { } // a failing handler must not end the connection
                        }
                    }
                    if (qos == 1) await SendAsync(0x40, new[] { (byte)(packetId >> 8), (byte)packetId }); // PUBACK
                    if (qos == 2) await SendAsync(0x50, new[] { (byte)(packetId >> 8), (byte)packetId }); // PUBREC
                    break;
                case 6: // PUBREL -> PUBCOMP
                    await SendAsync(0x70, new[] { body[0], body[1] });
                    break;
                case 9: // SUBACK
                case 11: // UNSUBACK
                    Complete((body[0] << 8) | body[1], body);
                    break;
            }
        }

        private TaskCompletionSource<byte[]> Expect(int key)
        {
            var tcs = new TaskCompletionSource<byte[]>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pending[key] = tcs;
            return tcs;
        }

        private void Complete(int key, byte[] body)
        {
            if (_pending.TryRemove(key, out var tcs)) tcs.TrySetResult(body);
        }

        private static async Task<byte[]> WaitAsync(TaskCompletionSource<byte[]> tcs)
        {
            if (await Task.WhenAny(tcs.Task, Task.Delay(ResponseTimeout)) != tcs.Task)
                throw new TimeoutException("The MQTT broker did not answer in time.");
            return await tcs.Task;
        }

        private int NextPacketId()
        {
            return (int)((uint)Interlocked.Increment(ref _packetId) % 65535) + 1;
        }

        private async Task SendAsync(byte header, byte[] body)
        {
            var stream = _stream ?? throw new InvalidOperationException("The client is not connected.");
            var packet = new MemoryStream();
            packet.WriteByte(header);
            int length = body.Length;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                if (length > 0) digit |= 0x80;
                packet.WriteByte(digit);
            } while (length > 0);
            packet.Write(body, 0, body.Length);
            var bytes = packet.ToArray();
            await _writeLock.WaitAsync();
            try
            {
                await stream.WriteAsync(bytes, 0, bytes.Length);
                await stream.FlushAsync();
            }
            finally
            {
                _writeLock.Release();
            }
        }

        private void Close(Exception error)
        {
            _isConnected = false;
            _keepAliveTimer?.Dispose();
            _keepAliveTimer = null;
            foreach (var key in _pending.Keys.ToList())
            {
                if (_pending.TryRemove(key, out var tcs))
                    tcs.TrySetException(error ?? new ObjectDisposedException(nameof(MqttClient)));
            }
            var stream = _stream;
            _stream = null;
            stream?.Dispose();
        }

        private static async Task<int> ReadByteAsync(Stream stream)
        {
            var buffer = new byte[1];
            if (await stream.ReadAsync(buffer, 0, 1) <= 0) throw new EndOfStreamException("The MQTT broker closed the connection.");
            return buffer[0];
        }

        private static void WriteString(MemoryStream stream, string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            WriteUInt16(stream, bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static void WriteUInt16(MemoryStream stream, int value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        /// <summary>MQTT over WebSocket: each packet goes out as one binary message; reads take the bytes as they come.</summary>
        private sealed class WebSocketStream : Stream
        {
            private readonly ClientWebSocket _webSocket;
            public WebSocketStream(ClientWebSocket webSocket) { _webSocket = webSocket; }
            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override int Read(byte[] buffer, int offset, int count) => ReadAsync(buffer, offset, count, CancellationToken.None).GetAwaiter().GetResult();
            public override void Write(byte[] buffer, int offset, int count) => WriteAsync(buffer, offset, count, CancellationToken.None).GetAwaiter().GetResult();

            public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                var result = await _webSocket.ReceiveAsync(new ArraySegment<byte>(buffer, offset, count), cancellationToken);
                return result.MessageType == WebSocketMessageType.Close ? 0 : result.Count;
            }

            public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                return _webSocket.SendAsync(new ArraySegment<byte>(buffer, offset, count), WebSocketMessageType.Binary, true, cancellationToken);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing) _webSocket.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
