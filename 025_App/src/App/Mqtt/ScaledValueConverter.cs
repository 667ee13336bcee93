/*
 * Scales a decimal string to an integer by a power of ten. The exponent is the text a resource
 * pattern matches in the first argument, or zero when nothing matches.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Text.RegularExpressions;


namespace App.Mqtt
{
    public class ScaledValueConverter
    {
        public static int ToScaledInt(string n_Numeral, string n_Decimal)
        {
            int decimalPlacesInExponent;
            try
            {
                Match stfr = Regex.Match(n_Numeral, ResourceStrings.GetString(16000));
                decimalPlacesInExponent =
                    stfr.Success
                    ? Convert.ToInt32(stfr.Value)
                    : 0;
            }
            catch (Exception ex)
            {
                throw new FormatException(TS.TranslateFS(ResourceStrings.GetString(16023), n_Numeral), ex);
            }
            // With two places, "12.345" becomes 1234.5 and rounds to even, giving 1234; conversion
            // errors on this line are not wrapped in the FormatException above.
            int intVar = Convert.ToInt32(Math.Round(Convert.ToDecimal(n_Decimal) * (decimal)(int)Math.Pow(10, decimalPlacesInExponent)));
            return intVar;
        }
    }
}
