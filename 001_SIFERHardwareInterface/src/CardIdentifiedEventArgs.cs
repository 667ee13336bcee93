/*
 * Event data for an identified card: serial number, format and configuration codes, and a hex data
 * string from which the raw bytes, site code and card number are computed on every read. Inside
 * the assembly, Format and ConfigType are set through the integer FormatCode and ConfigCode
 * properties, which cast the value without any range check.
 */
using System;

namespace SIFERHardwareInterface
{
  public class CardIdentifiedEventArgs:EventArgs
  {
    #region Constructors

    public CardIdentifiedEventArgs()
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

    private CardType _Format;
    public CardType Format
    {
      get { return _Format; }
      private set { _Format = value; }
    }
    /// <summary>
    /// Format has a private setter, so this is how assembly code sets it; an integer with no
    /// matching CardType member is still stored.
    /// </summary>
    internal int FormatCode
    {
      get
      {
        return 0;
      }
      set
      {
        _Format = (CardType)value;
      }
    }

    private string _SiferData;
    public string SiferData
    {
      get { return _SiferData; }
      set { _SiferData = value;}
    }

    /// <summary>
    /// Decoded again from SiferData on each read, so the site code and card number below always
    /// follow the current SiferData.
    /// </summary>
    public byte[] RawBytes
    {
      get
      {
        return SiferHardwareConnection.HexStringToByteArray(SiferData);
      }
    }

    /// <summary>
    /// Bytes 4 to 6, little-endian: 0x39, 0x30, 0x00 give 0x003039, which is 12345. Fewer than
    /// seven bytes give 0.
    /// </summary>
    public ulong DataAsSiteCode
    {
      get
      {
        var bytes = RawBytes;
        if (bytes.Length < 7)
        {
          return 0;
        }

        return (ulong)((bytes[6] << 16) + (bytes[5] << 8) + bytes[4]);
      }
    }

    /// <summary>
    /// Bytes 0 to 3 as an unsigned little-endian value: 0x15, 0xCD, 0x5B, 0x07 give 0x075BCD15,
    /// which is 123456789. Like the site code, this needs at least seven bytes and returns 0
    /// otherwise.
    /// </summary>
    public ulong DataAsCardNumber
    {
      get
      {
        var bytes = RawBytes;
        if (bytes.Length < 7)
        {
          return 0;
        }

        // Bytes 0 to 3, little-endian; each byte is widened to ulong before shifting, so a high byte
        // of 0x80 or more stays positive.
        return ((ulong)bytes[3] << 24) + ((ulong)bytes[2] << 16) + ((ulong)bytes[1] << 8) + (ulong)bytes[0];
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
    /// <summary>
    /// Sets ConfigType by casting the integer, in the same way FormatCode sets Format.
    /// </summary>
    internal int ConfigCode
    {
      get
      {
        return 0;
      }
      set
      {
        _ConfigType = (CardConfigType)value;
      }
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
