/*
 * Plain data holder for one card's details. It has the same fields as the identified-card event
 * data, except that the card number and site code are values stored by the caller rather than
 * decoded from SiferData, and Format has a public setter.
 */
namespace SIFERHardwareInterface
{
  public class SiferCardInfo
  {
    #region Properties

    private string _CSN;
    public string CSN
    {
      get { return _CSN; }
      set { _CSN = value; }
    }

    private ulong _CardNumber;
    public ulong CardNumber
    {
      get { return _CardNumber; }
      set { _CardNumber = value; }
    }

    /// <summary>
    /// Nothing here limits this to the 24-bit maximum that site-code validation enforces.
    /// </summary>
    private ulong _SiteCode;
    public ulong SiteCode
    {
      get { return _SiteCode; }
      set { _SiteCode = value; }
    }

    private CardType _Format;
    public CardType Format
    {
      get { return _Format; }
      set { _Format = value; }
    }

    private string _SiferData;
    public string SiferData
    {
      get { return _SiferData; }
      set { _SiferData = value;}
    }

    /// <summary>
    /// Not cached: each read decodes SiferData again, and nothing here keeps CardNumber or SiteCode
    /// consistent with those bytes.
    /// </summary>
    public byte[] RawBytes
    {
      get
      {
        return SiferHardwareConnection.HexStringToByteArray(SiferData);
      }
    }

    private string _CardErrorCode;
    public string CardErrorCode
    {
      get { return _CardErrorCode; }
      set { _CardErrorCode = value; }
    }

    private CardConfigType _ConfigType;
    public CardConfigType ConfigType
    {
      get { return _ConfigType; }
      set { _ConfigType = value; }
    }

    private string _ConfigTypeStr;
    public string ConfigTypeStr
    {
      get { return _ConfigTypeStr; }
      set { _ConfigTypeStr = value; }
    }

    private string _SIFERType;
    public string SIFERType
    {
      get { return _SIFERType; }
      set { _SIFERType = value; }
    }

    private int _LimitedUses;
    public int LimitedUses
    {
      get { return _LimitedUses; }
      set { _LimitedUses = value; }
    }

    #endregion
  }
}
