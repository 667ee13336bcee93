using System;

namespace SIFERHardwareInterface
{
  /// <summary>
  /// Device and firmware details reported in a Config message.
  /// </summary>
  public class GetDeviceTypeArgs:EventArgs
  {
    public string DeviceType { get; set; }
    public string FirmwareType { get; set; }
    public string FirmwareVersion { get; set; }
    public string BootloaderVersion { get; set; }
  }
}
