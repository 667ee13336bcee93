using System.Text;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// A controller's serial number: 8 ASCII characters on the wire.
    /// </summary>
    public class PanelSerialNumber
    {
        public const int Length = 8;

        public PanelSerialNumber(string serialNumber)
            : this(serialNumber, 0)
        {
        }

        /// <summary>
        /// Takes the serial number from text, starting at startIndex.
        /// </summary>
        public PanelSerialNumber(string text, int startIndex)
        {
            SerialNumber = (text ?? "").Substring(startIndex).TrimEnd('\0');
        }

        public string SerialNumber { get; private set; }

        public byte[] SerialNumberBytes
        {
            get
            {
                byte[] bytes = new byte[Length];
                Encoding.ASCII.GetBytes(SerialNumber, 0, System.Math.Min(SerialNumber.Length, Length), bytes, 0);
                return bytes;
            }
        }

        public static PanelSerialNumber GetSerialNumber(byte[] bytes, int offset)
        {
            return new PanelSerialNumber(Encoding.ASCII.GetString(bytes, offset, Length), 0);
        }

        public override string ToString()
        {
            return SerialNumber;
        }
    }

    /// <summary>
    /// A firmware version and build number.
    /// </summary>
    public class PanelVersion
    {
        public PanelVersion(uint version, uint build)
        {
            Version = version;
            Build = build;
        }

        public uint Version { get; private set; }

        public uint Build { get; private set; }

        public override string ToString()
        {
            return Version + "." + Build;
        }

        /// <summary>
        /// The same version as a System.Version (015 reads the stored text back the same way).
        /// </summary>
        public System.Version GetVersion()
        {
            return new System.Version(ToString());
        }
    }
}
