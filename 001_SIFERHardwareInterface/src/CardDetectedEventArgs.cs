/*
 * Event data for a detected card, carrying its serial number and its format as two settable
 * strings; neither value is checked here.
 */
using System;

namespace SIFERHardwareInterface
{
  public class CardDetectedEventArgs:EventArgs
  {
    #region Constructors

    public CardDetectedEventArgs()
    {
    }

    #endregion

    #region Properties

    private string _CSN;
    public string CSN
    {
      get { return _CSN; }
      set { _CSN = value; }
    }

    private string _Format;
    public string Format
    {
      get { return _Format; }
      set { _Format = value; }
    }

    #endregion
  }
}
