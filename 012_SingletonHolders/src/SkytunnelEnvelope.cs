/*
 * Pairs one PacketHeader with its body bytes, plus creation and receive timestamps. An envelope is
 * built empty, from a received SkytunnelPacket by parsing an 8-byte header and copying PacketSize
 * minus HeaderSize body bytes after it, or from a header and body supplied by the caller.
 * TryValidate checks that the body is present and that PacketSize matches Length before running
 * the header's own validation. TryWriteTo serializes the header and then the body into a buffer at
 * a moving offset.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Linq;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class SkytunnelEnvelope
    {
        private DateTime creationTimeField;

        PacketHeader wellevio;

        byte[] encrypted_wellevio_data;

        /// <summary>
        /// Create a new instance of SkytunnelEnvelope
        /// </summary>
        public SkytunnelEnvelope()
        {
            this.creationTimeField = System.DateTime.Now;
            wellevio = new PacketHeader();
            encrypted_wellevio_data = null;
        }

        /// <summary>
        /// Create a new instance of SkytunnelEnvelope from the provided skytunnel packet
        /// </summary>
        /// <param name="sp">The received skytunnel packet</param>
        public SkytunnelEnvelope(IXLAVO.Integriti.IntegritiPlatformDefinitions.SkytunnelPacket sp)
        {
            byte[] headerBytes = new byte[8];
            int fieldPosition = 0;
            // PayloadData must hold at least 8 bytes, or BlockCopy throws.
            Buffer.BlockCopy(sp.PayloadData, fieldPosition, headerBytes, 0, headerBytes.Length);
            fieldPosition += headerBytes.Length;
            // This local shadows the field of the same name; the field is assigned later through
            // Init.
            PacketHeader wellevio = PacketDecoder.Parse(headerBytes, 0);
            String r_info = "";
            if (!wellevio.ValidateWithCryptType(ref r_info)) throw new Exception();
            // For example, a PacketSize of 40 copies 40 minus HeaderSize bytes starting at offset
            // 8. A PacketSize below HeaderSize gives a negative array size, which throws.
            byte[] wellevioData = new byte[wellevio.PacketSize - PacketHeader.HeaderSize];
            Buffer.BlockCopy(sp.PayloadData, fieldPosition, wellevioData, 0, wellevioData.Length);
            Init(wellevio, wellevioData);
            // Only this constructor sets TimeReceived; the others leave the default value, which
            // ToString reports as ???.
            TimeReceived = DateTimeOffset.Now;
        }

        public SkytunnelEnvelope(PacketHeader c, byte[] d)
        {
            Init(c, d);
        }

        public DateTime creationTime
        {
            get
            {
                return this.creationTimeField;
            }
            set
            {
                this.creationTimeField = value;
            }
        }
        /// <summary>
        /// Resets creationTime as well, so both constructors that call it stamp the current time.
        /// </summary>
        private void Init(PacketHeader c, byte[] d)
        {
            this.creationTimeField = System.DateTime.Now;
            wellevio = c;
            encrypted_wellevio_data = d;
        }

        public bool TryValidate(ref string sError)
        {
            if (encrypted_wellevio_data == null)
            {
                sError = "The data is nill";
                return false;
            }

            // Length is HeaderSize plus the body length, so this check ties the header's declared
            // size to the bytes actually held.
            if (wellevio.PacketSize != this.Length)
            {
                sError = "The data length is incorrect";
                return false;
            }

            return wellevio.Validate(ref sError);
        }

        public byte[] Data
        {
            get
            {
                return encrypted_wellevio_data;
            }
        }

        public PacketHeader Header
        {
            get
            {
                return wellevio;
            }
        }

        public DateTimeOffset TimeReceived { get; set; }

        /// <summary>
        /// The version of the panel that sent the envelope, passed on to each decoded frame.
        /// </summary>
        public PanelVersion PanelVersion { get; set; }

        /// <summary>
        /// Resets the header in place and drops the body, so TryValidate afterwards reports missing
        /// data.
        /// </summary>
        public void Clear()
        {
            wellevio.ResetDefaults();
            encrypted_wellevio_data = null;
        }

        public int Length
        {
            get
            {
                return PacketHeader.HeaderSize + encrypted_wellevio_data.Length;
            }
        }

        /// <summary>
        /// d is the write offset. When the remaining space is smaller than Length, this returns
        /// false and writes nothing. Otherwise the header's WriteTo receives d by ref, and the body
        /// is copied at the resulting offset, after which d moves past it.
        /// </summary>
        public bool TryWriteTo(byte[] c, ref int d)
        {
            if (c.Length - d < Length) return false;
            Header.WriteTo(c, ref d);
            Buffer.BlockCopy(Data, 0, c, d, Data.Length);
            d += Data.Length;
            return true;
        }

        public override string ToString()
        {
            // A default TimeReceived means the envelope was not built from a received packet, so
            // creationTime is shown instead.
            if (!this.TimeReceived.Equals(default(DateTimeOffset)))
            {
                return $"{Header.PacketType} Arrived at {this.TimeReceived.ToString("ss.ffff")}: len:{Header.PacketSize}";
            }
            else
            {
                return $"{Header.PacketType} Arrived at ???: {this.creationTime} len:{Header.PacketSize}";
            }
        }
    }
}
