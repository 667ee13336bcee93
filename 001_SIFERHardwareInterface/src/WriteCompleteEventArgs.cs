/*
 * Reports the outcome of a write: whether it succeeded, which operation ran, how long it took, the
 * card serial number, a message, and the values written.
 */
using System;

namespace SIFERHardwareInterface
{
  public class WriteCompleteEventArgs:EventArgs
  {
    #region Properties

    private bool _Success;
    public bool Success
    {
      get { return _Success; }
      set { _Success = value; }
    }

    private WriteOperation _Operation;
    public WriteOperation Operation
    {
      get { return _Operation; }
      set { _Operation = value; }
    }

    private TimeSpan _Duration;
    public TimeSpan Duration
    {
      get { return _Duration; }
      set { _Duration = value; }
    }

    private string _CSN;
    public string CSN
    {
      get { return _CSN; }
      set { _CSN = value; }
    }

    private string _Message;
    public string Message
    {
      get { return _Message; }
      set { _Message = value; }
    }

    /// <summary>
    /// Site code, card number and format are kept as text here, unlike the numeric and enum fields
    /// of SiferCardInfo, so no range or type checks apply.
    /// </summary>
    private string _SiteCode;
    public string SiteCode
    {
      get { return _SiteCode; }
      set { _SiteCode = value; }
    }

    private string _CardNumber;
    public string CardNumber
    {
      get { return _CardNumber; }
      set { _CardNumber = value; }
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
