using System;
using System.IO.Ports;

namespace App.Schematics
{
    /// <summary>The data of a card read by a console reader.</summary>
    public class CardDataReceivedEventArgs : EventArgs
    {
        public CardDataReceivedEventArgs(byte[] cardData)
        {
            CardData = cardData;
        }

        public byte[] CardData { get; }
    }

    /// <summary>
    /// A Wiegand console reader on a serial port. Each line it sends holds the data of one card
    /// read, in hex; each is reported (CardDataReceived, off the UI thread).
    /// </summary>
    public class ConsoleReaderConnection
    {
        private readonly SerialPort m_port;

        public event EventHandler<CardDataReceivedEventArgs> CardDataReceived;

        public ConsoleReaderConnection(string comPort)
        {
            m_port = new SerialPort(comPort, 9600, Parity.None, 8, StopBits.One) { NewLine = "\r" };
            m_port.DataReceived += Port_DataReceived;
            m_port.Open();
        }

        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            while (m_port.IsOpen && m_port.BytesToRead > 0)
            {
                var line = m_port.ReadLine().Trim();
                if (line.Length > 0 && IXLAVO.Util.HexConverter.IsHexString(line))
                    CardDataReceived?.Invoke(this, new CardDataReceivedEventArgs(IXLAVO.Util.HexConverter.FromHex(line)));
            }
        }

        /// <summary>Closes the port.</summary>
        public void Cleanup()
        {
            m_port.DataReceived -= Port_DataReceived;
            if (m_port.IsOpen) m_port.Close();
            m_port.Dispose();
        }
    }
}
