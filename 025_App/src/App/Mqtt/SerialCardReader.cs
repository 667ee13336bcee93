/*
 * Reads 17-byte frames from a card reader on a serial port at 1200 baud and checks each frame's
 * checksum. A valid frame becomes a 12-byte card record whose first byte names the format, and
 * CardRead is raised with it. The DataReceived handler runs on the port's event thread. The
 * parameterless constructor only configures the port; the named-port constructor also opens it,
 * recording any failure in LastError instead of throwing.
 */
namespace App.Mqtt
{
    using System;
    using System.IO.Ports;

    public class SerialCardReader : IDisposable
    {
        SerialPort port;
        /// <summary>
        /// Copy of the last frame that passed the checksum; 17 zero bytes until then.
        /// </summary>
        byte[] lastFrame;
        /// <summary>
        /// Record decoded from the last valid frame, replaced on each one.
        /// </summary>
        byte[] cardData;
        string lastError;

        public SerialCardReader()
        {
            LastError = "";
            this.port = new SerialPort();
            this.port.BaudRate = 1200;
            this.port.Parity = Parity.None;
            this.port.DataBits = 8;
            this.port.StopBits = StopBits.One;
            this.port.Handshake = Handshake.RequestToSend;
            this.port.ReadTimeout = 5000;
            this.port.WriteTimeout = 500;
            this.lastFrame = new byte[17];
            this.port.DataReceived += OnDataReceived;
        }

        public SerialCardReader(string portName)
            : this()
        {
            this.PortName = portName;
            this.OpenPort();
        }

        public event EventHandler<CardDataEventArgs> CardRead;

        public bool IsOpen
        {
            get { return port.IsOpen; }
        }

        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Only character data triggers a read; end-of-file notifications are ignored.
            if (e.EventType == SerialData.Chars)
            {
                byte[] rdata = new byte[17];
                int count = 0;

                lock (this)
                {
                    for (int i = 0;
                         i < rdata.Length;
                         i++)
                    {
                        rdata[i] = 0;
                    }
                }

                // Reads exactly 17 bytes one at a time, each waiting up to the 5000 ms
                // ReadTimeout; a timeout or error drops the partial frame without discarding the
                // buffered input.
                for (count = 0; 17 > count; count++)
                {
                    int chr = -1;

                    try
                    {
                        chr = this.port.ReadByte();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    if (-1 == chr)
                    {
                        return;
                    }

                    rdata[count] = (byte) chr;
                }

                if (17 == count)
                {
                    if (IsChecksumValid(rdata))
                    {
                        DecodeCardData(rdata, out cardData);
                        lastFrame = (byte[]) rdata.Clone();
                        EventHandler<CardDataEventArgs> handler = CardRead;
                        if (handler != null)
                        {
                            handler(this, new CardDataEventArgs(cardData));
                        }
                        return;
                    }
                }

                // A frame that fails the checksum discards pending input, so the next event starts
                // reading afresh.
                port.DiscardInBuffer();
            }
        }

        public string PortName
        {
            get { return this.port.PortName; }
            set { this.port.PortName = value; }
        }

        /// <summary>
        /// Always returns true; every branch swaps the two nibbles of each copied byte, so 0x3A
        /// becomes 0xA3. frame[0] picks the layout.
        /// </summary>
        bool DecodeCardData(byte[] frame, out byte[] card)
        {
            int i;
            byte current = 0;
            byte next = 0;
            card = new byte[12];

            // Frame bytes 1 to 8 go to card bytes 4 to 11, and the loop stops when i reaches 9.
            if (1 == frame[0])
            {
                card[0] = 0x40; /* doorprox */
                int offset = 3;

                for (i = 1; i < frame.Length - 1; i++)
                {
                    if (12 == offset + i)
                    {
                        break; /* we cannot over-run the buffers */
                    }

                    current = frame[i];
                    card[offset + i] = (byte) (((current >> 4) | (current << 4)));
                }
            }
            else if (15 == frame[0])
            {
                card[0] = 0x58; /* indala2 type */

                // Frame bytes 1 to 11 map one-to-one onto card bytes 1 to 11.
                for (i = 1; i < 12; i++)
                {
                    current = frame[i];
                    card[i] = (byte) (((current >> 4) | (current << 4)));
                }
            }
            else if (11 == frame[0])
            {
                // Frame bytes 5 to 15 go to card bytes 1 to 11, and the loop stops when i reaches
                // 11.
                int offset = 1;

                card[0] = 0x58; /* indala2 type */

                for (i = 0; i < frame.Length - 1; i++)
                {
                    if (12 == offset + i)
                    {
                        break; /* we cannot over-run the buffers */
                    }

                    current = frame[5 + i];
                    card[offset + i] = (byte) (((current >> 4) | (current << 4)));
                }
            }
            else
            {
                // Any other type: the low seven bits of frame[1] are a bit count, stored in
                // card[0], and the bits are packed right-aligned, ending at card[11]. For a count
                // of 26, byteIndex starts at 3 and bitShift at 2, so values go to card[8] through
                // card[11] before byteIndex drops below zero.
                card[0] = (byte) (frame[1] & 0x7f);

                int byteIndex = (card[0] - 1) / 8;
                int bitShift = card[0] % 8;
                bool part1 = true;

                for (i = 1; i < frame.Length - 1; i++)
                {
                    byte value = 0;
                    current = frame[i];
                    next = frame[i + 1];

                    // The first value takes the top bit of current plus seven bits of next,
                    // shifted so it holds only bitShift bits when the count is not a multiple of
                    // 8.
                    if (part1)
                    {
                        if (0 != bitShift)
                        {
                            value = (byte) (((current & 0x80) | (next >> 1)) >> 8 - bitShift);
                        }
                        else
                        {
                            value = (byte) ((current & 0x80) | (next >> 1));
                        }

                        part1 = false;
                    }
                    else if (0 != bitShift)
                    {
                        // Subtraction binds tighter than shift, so this is current << (bitShift -
                        // 1) combined with next >> (9 - bitShift).
                        value = (byte) ((current << bitShift - 1) | (next >> 9 - bitShift));
                    }
                    else
                    {
                        value = (byte) ((current << 7) | (next >> 1));
                    }

                    // While byteIndex is above 11, computed values are dropped and only the
                    // countdown advances.
                    if (11 >= byteIndex)
                    {
                        card[11 - byteIndex] = value;
                    }
                    byteIndex--;

                    if (0 > byteIndex)
                    {
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The byte sum of all 17 bytes wraps modulo 256 in the default unchecked context and must
        /// come to zero.
        /// </summary>
        bool IsChecksumValid(byte[] data)
        {
            byte sum = 0;

            foreach (byte value in data)
            {
                sum += value;
            }

            return sum == 0;
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored frame.
        /// </summary>
        public byte[] GetLastFrame()
        {
            return (byte[]) this.lastFrame.Clone();
        }

        /// <summary>
        /// LastError is cleared first, so after a successful open it is empty; a failure stores the
        /// exception message.
        /// </summary>
        public void OpenPort()
        {
            LastError = "";

            try
            {
                this.port.Open();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
        }

        /// <summary>
        /// Errors on close are swallowed; Dispose only closes the port and leaves the DataReceived
        /// handler attached.
        /// </summary>
        public void ClosePort()
        {
            try
            {
                if (this.port.IsOpen)
                {
                    this.port.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            ClosePort();
        }
    }
}
