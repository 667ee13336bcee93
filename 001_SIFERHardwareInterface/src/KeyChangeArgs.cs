using System;

namespace SIFERHardwareInterface
{
  /// <summary>
  /// Result of a key change, with the CRC of the new key.
  /// </summary>
  public class KeyChangeArgs:EventArgs
  {
    public long CRC { get; set; }
    public bool Success { get; set; }
  }
}
