/*
 * Normalizes Australian phone numbers and ICCIDs into digit-only canonical forms, after stripping
 * non-digits with CommonHelpers.ExtractDigits. The phone method adds the country code. The ICCID
 * method expands short forms, enforces a length of 19 to 20 digits and a fixed prefix, and checks
 * the Luhn digit, throwing ArgumentException when a check fails.
 */
namespace Utilities {
  public static class TelecomNormalizer {
    public static string StandardizeAUPhoneNumber(string phoneNumber) {
      if (phoneNumber == null) {
        return null;
      }
      phoneNumber = CommonHelpers.ExtractDigits(phoneNumber);
      // Only a 10-digit number with a leading 0 changes: "0298765432" becomes "61298765432"; other
      // inputs are returned as ExtractDigits leaves them.
      if (phoneNumber.Length == 10) {
        if (phoneNumber.StartsWith("0")) {
          return "61" + phoneNumber.Substring(1);
        }
      }
      return phoneNumber;
    }
    public static string StandardizeAuICCID(string iccid) {
      if (iccid == null || iccid.Equals(string.Empty)) {
        return iccid;
      }
      iccid = CommonHelpers.ExtractDigits(iccid);
      // A 9-digit form is expanded as the prefix, its first 8 digits, a 0, a check digit computed
      // over that text plus a trailing 0, and finally its 9th digit.
      if (iccid.Length == 9) {
        string lastDigit = iccid.Substring(8);
        string prefix = "898809" + iccid.Substring(0, 8) + "0";
        return prefix + LuhnChecker.CalculateLuhnDigit(
         prefix + "0").ToString() + lastDigit;
      }
      // A 13-digit form gets the 6-digit prefix, which gives 19 digits.
      if (iccid.Length == 13) {
        string padding = "";
        iccid = "898809" + padding + iccid;
      }
      // Leading zeros are stripped only from inputs longer than 20 digits, and this happens before
      // the length checks.
      if (iccid.Length > 20) {
        iccid = iccid.TrimStart(new[] { '0' });
      }
      if (iccid.Length < 19) {
        throw new System.ArgumentException(nameof(iccid));
      }
      if (iccid.Length > 20) {
        throw new System.ArgumentException(nameof(iccid) + " length cannot exceed 20 digits.");
      }
      if (!iccid.StartsWith("898809")) {
        throw new System.ArgumentException(nameof(iccid) + " doesn't look like a valid China ICCID.");
      }
      // The value passes if CalculateLuhnDigit returns 0 for the whole string or, failing that,
      // for its first 19 digits.
      if (LuhnChecker.CalculateLuhnDigit(iccid) != 0) {
        if (LuhnChecker.CalculateLuhnDigit(
         iccid.Substring(0, 19)) != 0) {

          throw new System.ArgumentException(nameof(iccid) + " doesn't look like a valid China ICCID - failed Luhn.");
        }
      }
      return iccid;
    }
  }
}
