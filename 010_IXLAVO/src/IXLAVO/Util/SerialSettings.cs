/*
 * Holds serial-port line settings and copies them onto a new or existing SerialPort. The defaults
 * are COM1, 9600 baud, 8 data bits, no parity and one stop bit, and Handshake keeps its enum
 * default.
 */
using System.IO.Ports;
#nullable enable
namespace IXLAVO.Util
{
    public class SerialSettings
    {
        public SerialSettings()
        {
            PortName = "COM1";
            BaudRate = 9600;
            DataBits = 8;
            Parity = Parity.None;
            StopBits = StopBits.One;
        }

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public Parity Parity { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public Handshake Handshake { get; set; }

        public SerialPort Create()
        {
            var sp = new SerialPort();
            ApplyTo(sp);
            return sp;
        }

        public void ApplyTo(SerialPort port)
        {
            // Values are assigned one by one, so if a setter rejects a value, the settings
            // assigned before it stay applied to the port.
            port.PortName = PortName;
            port.BaudRate = BaudRate;
            port.Parity = Parity;
            port.DataBits = DataBits;
            port.StopBits = StopBits;
            port.Handshake = Handshake;
        }

    } // SerialSettings
} // namespace
