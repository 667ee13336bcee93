/*
 * Normalises Australian phone numbers and SIM ICCIDs to digit-only forms. Both methods first strip
 * every non-digit and then rewrite the result by length, using prefixes and messages from the
 * shared string table. The ICCID path also builds or checks Luhn check digits and throws
 * ArgumentException when the result cannot be valid.
 */
using System;

namespace IXLAVO.Util
{
    public static class SpecialNumberFomatter
    {
        public static string StandardizeAUPhoneNumber(string phoneNumber)
        {
            if (phoneNumber == null)
                return (string)null;
            phoneNumber = Misc.StripNonDigits(phoneNumber);
            // Only a 10-digit number with the looked-up leading prefix is rewritten: its first
            // digit is replaced by another looked-up prefix. Numbers of any other length are
            // returned digits-only.
            if (phoneNumber.Length == 10 && phoneNumber.StartsWith(StringLookup.Strings.Get(14701)))
                phoneNumber = StringLookup.Strings.Get(14706) + phoneNumber.Substring(1);
            return phoneNumber;
        }

        public static string StandardizeAuICCID(string iccid)
        {
            if (iccid == null || iccid.Equals(string.Empty))
                return iccid;
            iccid = Misc.StripNonDigits(iccid);
            // A 9-digit short form is expanded: the first 8 digits are wrapped in a fixed prefix
            // and suffix, a Luhn digit is computed over that body plus another fixed string, and
            // the 9th input digit is appended after it. This path returns without the checks
            // below.
            if (iccid.Length == 9)
            {
                string s1 = iccid.Substring(0, 8);
                string s2 = iccid.Substring(8);
                string s3 = StringLookup.Strings.Get(14711) + iccid.Substring(0, 8) + StringLookup.Strings.Get(14724);
                return s3 + Luhn.CalculateLuhnDigit(s3 + StringLookup.Strings.Get(10425)).ToString() + s2;
            }
            // A 13-digit value gets two fixed strings placed in front of it before it is
            // validated.
            if (iccid.Length == 13)
            {
                string num = StringLookup.Strings.Get(14733);
                iccid = StringLookup.Strings.Get(14738) + num + iccid;
            }
            // Leading zeros are trimmed only when the value is longer than 20 digits, so the
            // length checks below see the trimmed form.
            if (iccid.Length > 20)
                iccid = iccid.TrimStart('0');
            if (iccid.Length < 19)
                throw new ArgumentException(StringLookup.Strings.Get(14747));
            if (iccid.Length > 20)
                throw new ArgumentException(StringLookup.Strings.Get(14870));
            if (!iccid.StartsWith(StringLookup.Strings.Get(14993)))
                throw new ArgumentException(StringLookup.Strings.Get(14998));
            // The value passes when CalculateLuhnDigit yields 0 either for the whole value or for
            // its first 19 digits. A 12-digit input fails earlier, at the length check.
            if (Luhn.CalculateLuhnDigit(iccid) != 0 && Luhn.CalculateLuhnDigit(iccid.Substring(0, 19)) != 0)
                throw new ArgumentException(StringLookup.Strings.Get(15130));
            return iccid;
        }
    }
}
