/*
 * Event data that carries no values; the event itself is the signal.
 */
using System;

namespace SIFERHardwareInterface
{
  public class ConnectionEstablishedEventArgs:EventArgs
  {
    public ConnectionEstablishedEventArgs()
    {
    }
  }
}
