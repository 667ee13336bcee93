/*
 * Event data carrying two settable text messages, one for status and one for the stage, with no
 * checks or defaults other than null.
 */
using System;

namespace SIFERHardwareInterface
{
  public class StatusEventArgs:EventArgs
  {
    #region Constructors

    public StatusEventArgs()
    {
    }

    #endregion

    #region Properties

    private string _StatusMessage;
    public string StatusMessage
    {
      get { return _StatusMessage; }
      set { _StatusMessage = value; }
    }

    private string _StageMessage;
    public string StageMessage
    {
      get { return _StageMessage; }
      set { _StageMessage = value; }
    }

    #endregion
  }
}
