/*
 * Static checks on entered credential values; each throws ArgumentException at the first rule
 * broken and returns nothing when the input passes. Site codes must parse as unsigned 32-bit
 * integers no greater than 16777215. Card numbers may be empty or any unsigned 32-bit integer, and
 * keys must be 32 hexadecimal characters.
 */
using System;
using System.Linq;

namespace SIFERHardwareInterface
{
  public static class CredentialValidationHelper
  {
    /// <summary>
    /// The largest value that fits in 24 bits, 16777215.
    /// </summary>
    private const uint SIFER_MAX_SITE_CODE_VALUE = 0xFFFFFF;
    private const uint SIFER_MAX_CARD_NUMBER_VALUE = 0xFFFFFFFF;

    public static void ValidateSiteCode(string siteCode)
    {
      if (!uint.TryParse(siteCode, out uint siteCodeInt))
      {
        throw new ArgumentException("Invalid site code");
      }

      if (siteCodeInt > SIFER_MAX_SITE_CODE_VALUE)
      {
        throw new ArgumentException($"Site code exceeds the maximum possible value ({SIFER_MAX_SITE_CODE_VALUE})");
      }
    }

    public static void ValidateCustomSiteCode(string siteCode)
    {
      if (!uint.TryParse(siteCode, out uint siteCodeInt))
      {
        throw new ArgumentException("Invalid site code");
      }

      // The reserved range is tested before the maximum, so 1050 fails with the reserved message
      // while 20000000 fails on the maximum.
      if (1000 <= siteCodeInt && siteCodeInt <= 1099)
      {
        throw new ArgumentException("Site codes 1000-1099 are reserved.\r\nPlease choose a different site code.");
      }

      if (siteCodeInt > SIFER_MAX_SITE_CODE_VALUE)
      {
        throw new ArgumentException($"Site code exceeds the maximum possible value ({SIFER_MAX_SITE_CODE_VALUE})");
      }
    }

    public static void ValidateCardNumber(string cardNumber)
    {
      // Null or empty passes; otherwise the text must parse as 0 to 4294967295, so 4294967296 or
      // "12a" is rejected.
      if (!string.IsNullOrEmpty(cardNumber) && !uint.TryParse(cardNumber, out uint _))
      {
        throw new ArgumentException("Invalid card number");
      }
    }

    public static void ValidateCustomCardNumber(string cardNumber)
    {
      if (!string.IsNullOrEmpty(cardNumber) && !uint.TryParse(cardNumber, out uint _))
      {
        throw new ArgumentException("Invalid custom card number");
      }
    }

    public static void ValidateKey(string key)
    {
      // Surrounding whitespace is removed before the checks, so a padded key passes; a null key
      // throws NullReferenceException here instead of ArgumentException.
      string k = key.Trim();
      // Thirty-two hex characters make 16 bytes; digits and the letters a to f in either case are
      // accepted.
      if (k.Any(c => !char.IsDigit(c) && (c < 'a' || c > 'f') && (c < 'A' || c > 'F')) || k.Length != 32)
      {
        throw new ArgumentException("Keys must be exactly 32 characters long and be comprised valid hexadecimal characters.");
      }
    }
  }
}
