using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Microsoft.Win32.SafeHandles;

namespace IXLAVO.Util
{
  /// <summary>
  /// Wraps serial port listing and availability checks.
  /// </summary>
  public class COMHelper
  {
    /// <summary>
    /// Lists all of the ports on the system, optionally leaving out those that are already in use
    /// </summary>
    public static string[] ListSerialPorts(bool ShowUnavailable = false)
    {
      //list all ports
      var discoveredPorts = SerialPort.GetPortNames();

      //the bulk pf portnames in most systems, will be available, so overall this list will function well
      var availablePorts = new List<string>(discoveredPorts);

      // Despite its name, true removes ports that are not free, and false returns every port.
      if (ShowUnavailable)
      {
        foreach (string sPort in discoveredPorts)
        {
          // Each check may wait up to 100 ms, so this loop can take that long per port.
          if (sPort.COMFree())
            continue;

          availablePorts.Remove(sPort);
        }
      }

      return availablePorts.ToArray();
    }
  }
}
