using System.IO.Ports;
using System.Threading;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
    /// <summary>
    /// One controller's serial line, over a port adapter that the caller has opened: it sends the
    /// connect packet, waits for the panel to answer and reads and writes raw packet bytes.
    /// </summary>
    public sealed class ControllerLink
    {
        /// <summary>The line settings an adapter opens its port with.</summary>
        public sealed class ComPort
        {
            public string PortName { get; set; }
            public int BaudRate { get; set; }
            public Parity Parity { get; set; }
            public StopBits StopBits { get; set; }
            public int DataBits { get; set; }
            public Handshake FlowControl { get; set; }
            public string ModemInit { get; set; }
        }

        private readonly SerialPortAdapterBase adapter;
        private readonly AutoResetEvent dataArrived = new AutoResetEvent(false);
        private volatile bool started;

        public ControllerLink(SerialPortAdapterBase adapter)
        {
            this.adapter = adapter;
        }

        public bool IsOpen => started && adapter.IsOpen;

        public string PortName => adapter.Port?.PortName;

        public void Start()
        {
            adapter.DataReceivedHandler = (sender, e) => dataArrived.Set();
            started = true;
        }

        public void Stop()
        {
            started = false;
            adapter.DataReceivedHandler = null;
            adapter.Close();
            dataArrived.Set();
        }

        /// <summary>Writes the connect packet for the request onto the line.</summary>
        public void SendConnectRequest(MsgConnectRequest request)
        {
            SkytunnelEnvelope packet = ControllerDiscovery2.BuildConnectPacket(request, false);
            byte[] bytes = new byte[packet.Length];
            int count = 0;
            packet.TryWriteTo(bytes, ref count);
            Write(bytes, 0, bytes.Length);
        }

        /// <summary>True once the panel has sent anything within the timeout.</summary>
        public bool WaitForConnection(int timeoutMs)
        {
            return adapter.BytesAvailable > 0 || (dataArrived.WaitOne(timeoutMs) && IsOpen);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            adapter.Port.Write(buffer, offset, count);
        }

        /// <summary>Fills the range, waiting for more bytes as they come in; stops when the link closes.</summary>
        public void Read(byte[] buffer, int offset, int count)
        {
            while (count > 0 && IsOpen)
            {
                if (adapter.BytesAvailable == 0)
                {
                    dataArrived.WaitOne(100);
                    continue;
                }
                int read = adapter.Read(buffer, offset, count);
                offset += read;
                count -= read;
            }
        }
    }
}
