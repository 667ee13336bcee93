/*
 * Holds a pager message's destination, content and packet type, with a helper that turns text into
 * a three-character checksum, and adapts the Ademco685 base protocol to a Stream. Start begins an
 * asynchronous read whose callback passes each received byte to OnReceivedChar and then starts the
 * next read. End of stream or any read exception raises Disconnected, and RestartTransport raises
 * it too. Outgoing packets are written in two steps, with the transmit state switched to
 * WaitMsgAck before the final byte.
 */
using IXLAVO.Logging;
using IXLAVO.Util.Ademco685;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Singletons
{
    /// <summary>
    /// A single pager message with its destination, content and packet type.
    /// </summary>
    public partial class PagerMessage
    {
        public const int BufferSize = 256;

        public const int MaxContentLength = 250;

        public PagerMessage(LiftState packetType)
        {
            PacketType = packetType;
        }

        public PagerMessage(string rawMessage)
        {
            // The packet type is set before Parse runs, so it is Pending unless Parse assigns
            // another value.
            PacketType = LiftState.Pending;
            Parse(rawMessage);
        }

        public string DestinationPagerID { get; set; }

        public string Content { get; set; }

        public LiftState PacketType { get; set; }

        public bool IsClean
        {
            get
            {
                // True when Content holds no control characters.
                return !Content.ToCharArray().Any(c => char.IsControl(c));
            }
        }

        private List<PagerMessage> GetPages()
        {
            return null;
        }

        private string CalculateChecksum(string text)
        {
            // Sums the character codes, keeps the low 12 bits and writes each 4-bit nibble as '0'
            // plus its value. For "AB", 65 + 66 = 131 = 0x083, giving "083"; nibble values 10 to
            // 15 become ':' through '?'.
            int sum = 0;
            foreach (char ch in text.ToCharArray())
            {
                sum += ch;
            }
            int checksum = sum & 0xFFF;
            StringBuilder builder = new StringBuilder();
            builder.Append((char)(((checksum >> 8) & 0xF) + '0'));
            builder.Append((char)(((checksum >> 4) & 0xF) + '0'));
            builder.Append((char)((checksum & 0xF) + '0'));
            return builder.ToString();
        }
    }


    /// <summary>
    /// Ademco685 implementation over a stream, overriding the transport specific functions.
    /// </summary>
    public class StreamTransport : IXLAVO.Util.Ademco685.Ademco685
    {
        private readonly Stream stream;

        public EventHandler Disconnected;

        // Just so we stay in the standard packet size
        private byte[] readBuffer = new byte[PagerMessage.BufferSize];

        /// <param name="stream">should be a NetworkStream or SslStream</param>
        public StreamTransport(Stream stream, int sequence, int initialLRC) : base(sequence, initialLRC)
        {
            this.stream = stream;
        }

        public override void RestartTransport()
        {
            Log.Write(LogLevel.DIAG_LEVEL_1, "A685: RestartTransport()");
            // Restarting is left to Disconnected subscribers rather than reopening the stream
            // here.
            InvokeTimeoutEvent();
        }

        public override void SendSCheckOKAY()
        {
            stream.Write(ADEMCO_685_SCHECK_OK_BYTES, 0, ADEMCO_685_SCHECK_OK_BYTES.Length);
            stream.Flush();
        }

        public override void Start()
        {
                // The stream is passed as the async state so CommPortReadEvent can call EndRead on
                // it.
                stream.BeginRead(readBuffer, 0, readBuffer.Length, CommPortReadEvent, stream);
        }

        private void CommPortReadEvent(IAsyncResult asyncResult)
        {
            try
            {
                Stream rStream = (Stream)asyncResult.AsyncState;
                int numRead = rStream.EndRead(asyncResult);

                //Chuck immediately in the datastream for processing. The A685 class handles the validity checks etc.
                for (int i = 0; i < numRead; i++)
                {
                    OnReceivedChar(readBuffer[i]);
                }
                // EndRead returning zero means end of stream, so no further read is started.
                if (numRead == 0)
                {
                    InvokeTimeoutEvent();
                    return;
                }
                else
                {
                    // More to read immediately. Keep going.
                    rStream.BeginRead(readBuffer, 0, readBuffer.Length, CommPortReadEvent, rStream);
                }
            }
            catch
            {
                // Any failure in EndRead, byte handling or starting the next read ends reading and
                // is reported as a disconnect.
                InvokeTimeoutEvent();
            }
        }

        private void InvokeTimeoutEvent()
        {
            // Copying the delegate first means a subscriber removed on another thread after the
            // null check cannot cause a null call.
            var e = Disconnected;
            if (e != null)
            {
                e(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shut it down
        /// </summary>
        public override void Stop()
        {
            stream.Close();
        }

        protected override void SendMessage(byte[] msgData)
        {
            stream.Write(msgData, 0, msgData.Length - 1); // dont' include the checksum byte - some panels equip the packet with ACK!
            stream.Flush();
            Thread.Sleep(0);

            // The state is set before the final byte is sent, so an acknowledgement that arrives
            // in response to that byte finds the transmitter already waiting for it.
            m_xmitState = EMsgXmitState.WaitMsgAck;
            stream.Write(msgData, msgData.Length - 1, 1);
            stream.Flush();
        }
    }
}
