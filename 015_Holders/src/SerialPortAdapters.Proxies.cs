using System.IO.Ports;
using IXLAVO.Logging;

// Call proxies of the serial port adapters (Direct/ManagedSerialPortAdapter), each the one call its callers make.
namespace Holders
{
    // The link settings the adapters open their port with (new SerialPort(name, baud, parity, data bits, stop bits)).
    internal static class PortNameReader { internal static string Invoke(ControllerLink.ComPort s) => s.PortName; }
    internal static class Holder103 { internal static int Invoke(ControllerLink.ComPort s) => s.BaudRate; }
    internal static class InstanceHolder013 { internal static Parity Invoke(ControllerLink.ComPort s) => s.Parity; }
    internal static class SingletonHolder0543 { internal static int Invoke(ControllerLink.ComPort s) => s.DataBits; }
    internal static class SingletonHolder139 { internal static StopBits Invoke(ControllerLink.ComPort s) => s.StopBits; }
    // The modem adapter's port name and modem set-up string.
    internal static class Holder008 { internal static string Invoke(ControllerLink.ComPort s) => s.PortName; }
    internal static class Holder0532 { internal static string Invoke(ControllerLink.ComPort s) => s.ModemInit; }
    // The serial port itself.
    internal static class SingletonHolder1284 { internal static SerialPort Run(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits) => new SerialPort(portName, baudRate, parity, dataBits, stopBits); }
    internal static class ProtectedSingletonHolder129 { internal static void Invoke(SerialPort port) => port.Open(); }
    internal static class Holder068 { internal static void Invoke(SerialPort port) => port.Close(); }
    internal static class Petrel { internal static void Invoke(SerialPort port) => port.Dispose(); }
    internal static class SingletonHolder72 { internal static bool Invoke(SerialPort port) => port.IsOpen; }
    internal static class Zephyr { internal static int Invoke(SerialPort port) => port.BytesToRead; }
    internal static class Holder109 { internal static int Invoke(SerialPort port, byte[] buffer, int offset, int count) => port.Read(buffer, offset, count); }
    internal static class InstanceHolder019 { internal static void Invoke(SerialPort port, SerialDataReceivedEventHandler handler) => port.DataReceived += handler; }
    internal static class ProtectedSingletonHolder144 { internal static void Invoke(SerialPort port, SerialDataReceivedEventHandler handler) => port.DataReceived -= handler; }
    internal static class ProtectedSingletonHolder143 { internal static void Invoke(SerialDataReceivedEventHandler handler, object sender, SerialDataReceivedEventArgs e) => handler(sender, e); }
    // The modem driver: its new state, last error, release, and the adapter's named log lines.
    internal static class ControllerStateConverter { internal static ModemDriver.ModemState Invoke(ModemDriver.StateChangedEventArgs e) => e.State; }
    internal static class SingletonHolder0964 { internal static string Invoke(ModemDriver driver) => driver.LastError; }
    internal static class SingletonHolder0852 { internal static void Invoke(ModemDriver driver) => driver.Dispose(); }
    internal static class Holder055 { internal static void Run(LogLevel level, string filterKey, string message, params object[] args) => Log.WriteNamed(level, filterKey, message, args); }
}
