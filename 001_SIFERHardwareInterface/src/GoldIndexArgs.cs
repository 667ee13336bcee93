using System;

namespace SIFERHardwareInterface
{
  /// <summary>
  /// Gold-index state reported in a Status message.
  /// </summary>
  public class GoldIndexArgs:EventArgs
  {
    public long CRC { get; set; }
    public bool GoldIndexValid { get; set; }
  }
}
