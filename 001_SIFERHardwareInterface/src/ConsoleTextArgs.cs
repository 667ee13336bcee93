/*
 * Event data carrying a single settable text string to subscribers.
 */
using System;

namespace SIFERHardwareInterface
{
  public class ConsoleTextArgs:EventArgs
  {
    #region Constructors

    public ConsoleTextArgs()
    {
    }

    #endregion

    #region Properties

    private string _Text;
    public string Text
    {
      get { return _Text; }
      set { _Text = value; }
    }

    #endregion
  }
}
