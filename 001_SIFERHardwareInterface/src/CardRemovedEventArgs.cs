/*
 * Event data naming the serial number of a removed card.
 */
using System;

namespace SIFERHardwareInterface
{
  public class CardRemovedEventArgs:EventArgs
  {
    private string _CSN;
    public string CSN
    {
      get { return _CSN; }
      set { _CSN = value; }
    }
  }
}
