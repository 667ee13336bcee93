/*
 * Keeps a single serial link alive for the channel type T. Start launches a background thread
 * that, whenever the port is closed, builds a port from the settings, opens it, creates a new T,
 * hands the port's stream to the base class through OnConnected, runs the channel's Start and then
 * reports OnDisconnected. A failed open is reported through OnError and retried after RetryTimeMS.
 * Stop clears the listening flag, stops the current channel, closes the port and reports the
 * change. A channel that raises Closed is stopped and unhooked through OnConnectionStopped.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;

namespace Singletons
{
    internal class SerialConnection<T> :
        ConnectionListenerBase<T>
        where T:
        SecureConnectionBase
        , new()
    {
        #region Properties

        private SerialPort netSerialPort = null;
        private Thread listeningThread = null;
        private T commChannel;
        private bool listening;

        #endregion

        #region Construction

        /// <summary>
        /// Leaves the port and the listening thread null; only the settings constructor creates
        /// them, so Start and Stop depend on that constructor.
        /// </summary>
        public SerialConnection()
            : base()
        {
        }

        public SerialConnection(CommunicationServiceConnectionSettings SerialCommunicationEndPointSettings)
            : base(SerialCommunicationEndPointSettings)
        {
            listeningThread = new Thread(ListningThreadHandler);
            // This first port is never opened; it makes the IsOpen check in the listening loop
            // fail on the first pass, after which a configured port replaces it.
            netSerialPort = new SerialPort();
        }
        #endregion

        #region Editor Support

        public override string ServiceName
        {
            get
            {
                // With port COM3 open this yields "Serial, COM3"; otherwise it returns the
                // translated resource text.
                if (netSerialPort != null && netSerialPort.IsOpen)
                    return String.Format("Serial, {0}", netSerialPort.PortName);
                else
                    return IXLAVO.Util.TS.Translate(ResourceStrings.FromMilliseconds(158001));
            }
        }
        #endregion

        #region Functionality

        public override void Start()
        {
            listening = true;
            // A Thread can be started only once, so Start works once per instance.
            listeningThread.Start();
        }

        public override void Stop()
        {
            try
            {
                listening = false;
                if (commChannel != null)
                {
                    commChannel.Stop();
                }

                if (netSerialPort.IsOpen)
                {
                    netSerialPort.Close();
                }

                OnConnectionChanged(commChannel);
            }
            finally
            {
            }
        }

        public override IEnumerable<T> GetConnections()
        {
            // The list always holds exactly one entry, the current channel, which is null before
            // the first successful open.
            List<T> con = new List<T>() { commChannel };

            return con;
        }
        private void ListningThreadHandler()
        {
            while (listening)
            {
                if (!netSerialPort.IsOpen)
                {
                    try
                    {
                        netSerialPort = GetSerialPort();
                        netSerialPort.Open();

                        commChannel = new T();
                        commChannel.Closed += OnConnectionStopped;
                        commChannel.RemoteEndName = Settings.SerialPortName;

                        OnConnected(netSerialPort.BaseStream, commChannel);
                        commChannel.Start();
                        // OnDisconnected runs as soon as the channel's Start returns.
                        OnDisconnected(netSerialPort.BaseStream, commChannel);
                    }
                    catch (Exception e)
                    {
                        OnError(string.Format(ResourceStrings.FromMilliseconds(158026), Settings.SerialPortName, e.Message), e);
                    }
                }

                // Checking the flag after the work lets Stop end the loop without waiting through
                // another sleep.
                if (!listening)
                    break;
                // A RetryTimeMS of zero or less means a single attempt: the loop ends after its
                // first pass.
                if (Settings.RetryTimeMS <= 0)
                    break;

                Thread.Sleep(Settings.RetryTimeMS);
            }
        }

        private SerialPort GetSerialPort()
        {
            SerialPort serialPort = new SerialPort();
            serialPort.PortName = Settings.SerialPortName;

            serialPort.BaudRate = Settings.BaudRate;
            serialPort.Parity = Settings.Parity;
            serialPort.StopBits = Settings.StopBits;
            serialPort.DataBits = Settings.DataBits;
            serialPort.Handshake = Settings.Handshake;

            return serialPort;
        }

        #endregion

        public System.IO.Stream GetPortStream()
        {
            return netSerialPort.BaseStream;
        }

        public void OnConnectionStopped(object sender, EventArgs e)
        {
            var channel = sender as T;
            if(channel!=null)
            {
                // Only a channel that is not yet stopped gets stopped, unhooked and reported, so a
                // repeated Closed event from the same channel does nothing.
                if(!channel.IsStopped)
                {
                    channel.Stop();
                    channel.Closed -= OnConnectionStopped;
                    OnConnectionChanged(channel);
                }
            }
        }
    }
}
