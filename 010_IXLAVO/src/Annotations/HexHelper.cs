/*
 * Exposes hex-string helpers that each forward to HexConverter with the same arguments. How they
 * handle bad characters, empty input or odd lengths is whatever HexConverter does. As with the
 * other obsolete types here, any compile-time use is an error.
 */
using System;
using System.ComponentModel;

using IXLAVO.Util;

namespace Annotations
{
  [Obsolete("DO NOT USE", true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static class HexHelper
  {
    public static string StripNonHexChars(string value)
    {
      return HexConverter.StripNonHexChars(value);
    } // StripNonHexChars

    public static bool IsHexChar(char c)
    {
      return HexConverter.IsHexChar(c);
    } // IsHexChar

    public static bool IsHexString(string value)
    {
      return HexConverter.IsHexString(value);
    } // IsHexString

    public static string ToHex(byte[] data)
    {
      return HexConverter.ToHex(data);
    }

    /// <summary>
    /// Despite the parameter name, any string is passed to HexConverter's routine that strips
    /// leading zeros from hex or decimal text.
    /// </summary>
    public static string StripLeadingZeros(string alarmEventName)
    {
      return HexConverter.StripLeadingZerosFromHexOrDecimalString(alarmEventName);
    }

    public static string ToHex(byte[] data, int offset, int length)
    {
      return HexConverter.ToHex(data, offset, length);
    }

    public static byte[] FromHex(string strHexData)
    {
      return HexConverter.FromHex(strHexData);
    }

    public static long ToLong(string hexData)
    {
      return HexConverter.ToLong(hexData);
    }
  }
}
