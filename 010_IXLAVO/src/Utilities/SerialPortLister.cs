/*
 * Returns the system's serial port names, optionally dropping those that SerialPortHelper reports
 * as unavailable.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace Utilities
{
    public class SerialPortLister
    {
        public static string[] GetAvailablePorts(bool exclude = false)
        {
            var ports = SerialPort.GetPortNames();

            // Removals go to this copy, so the array being iterated stays unchanged.
            var excludedPortsList = new List<string>(ports);

            if (exclude)
            {
                foreach (var serialPort in ports)
                {
                    // Each port is probed only when exclude is true.
                    if (!SerialPortHelper.IsPortAvailable(serialPort))
                    {
                        excludedPortsList.Remove(serialPort);
                    }
                }
            }

            return excludedPortsList.ToArray();
        }
    }
}
