using System;

namespace SIFERHardwareInterface
{
  /// <summary>
  /// A raw line of text received from, or an error reported by, the reader.
  /// </summary>
  public class RawCommsArgs:EventArgs
  {
    public string Text { get; set; }
  }
}
