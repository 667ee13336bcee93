using System;

namespace SIFERHardwareInterface
{
  /// <summary>
  /// CRC of the site key reported in a Status message.
  /// </summary>
  public class SiteKeyCRCArgs:EventArgs
  {
    public long CRC { get; set; }
    public bool Success { get; set; }
  }
}
