/*
 * Parses a semicolon-separated connection string into key/value pairs and rebuilds it on request,
 * optionally masking the password value so that it can be shown or logged. The constructor hands
 * the raw text to DelimitedKeyValuePairs, and both GetConnStr and GetValue read from that parsed
 * collection. The key treated as the password is fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrivaRia.GeneralTools
{
    public class ConnectionString
    {
        /// <summary>
        /// When masking, this is compared case-insensitively against each key, so "password" and
        /// "PASSWORD" both match the default.
        /// </summary>
        private string _passwordKeyName;
        private DelimitedKeyValuePairs _connStrParameters;

        public ConnectionString(string strConnStr, string passwordKeyName = "Password")
        {
            _passwordKeyName = passwordKeyName;

            // semi-colon is standard for Azure and sql server connection string
            _connStrParameters = new DelimitedKeyValuePairs(';', strConnStr);
        }

        /// <summary>
        /// The most common masking technique is to replace masked characters with “*” and “x” symbols.
        /// </summary>
        /// <param name="password"></param>
        /// <param name="numOfCharsNotMaskedInPassword"></param>
        /// <returns></returns>
        public static string MaskPassword(string password, int numOfCharsNotMaskedInPassword)
        {
            // Half the visible count, rounded down, stays at the front and the rest at the end,
            // each capped by the password length. For "secret12" with 4 visible this gives 2 at
            // the front, 2 at the end and 4 masked, so "se****12". With 0 every character becomes
            // '*', and with 20 nothing is masked.
            int numCharsAtFront = Math.Min(password.Length, numOfCharsNotMaskedInPassword / 2);
            int numCharsAtEnd = Math.Min(password.Length - numCharsAtFront, numOfCharsNotMaskedInPassword - numCharsAtFront);
            int numOfMaskedChars = password.Length - numCharsAtFront - numCharsAtEnd;

            return password.Substring(0, numCharsAtFront)
                   + "".PadLeft(numOfMaskedChars, '*')
                   + password.Substring(numCharsAtFront + numOfMaskedChars);
        }

        /// <summary>
        /// Retrieve connection string in a string format very similar to the original format obtained.
        /// Note that the retrieved string may not be entirely the same as the original.  For example,
        /// diffent format may use different separator char and also there may be different spacing
        /// between key and separtor char.
        /// If you gave the password name, the implementation of this function will mask the password
        /// with '*'
        /// </summary>
        /// <returns></returns>
        public string GetConnStr(int numOfCharsNotMaskedInPassword = 0)
        {
            // Each pair is appended as key=value followed by a semicolon, and the trailing
            // semicolon is trimmed off before returning.
            StringBuilder builder = new StringBuilder();

            // track the value for password as it may be overwriten if masking is required
            string strValueToAdd = null;
            foreach (KeyValuePair<string, string> pair in _connStrParameters)
            {
                // get the value string
                if (numOfCharsNotMaskedInPassword > 0 && pair.Key.ToLower() == _passwordKeyName.ToLower())
                {
                    // Masking runs only for a positive count, so the default of 0 returns the
                    // password in full.
                    strValueToAdd = MaskPassword(pair.Value, numOfCharsNotMaskedInPassword);
                }
                else
                {
                    strValueToAdd = pair.Value;
                }

                // enclose with single quote if its value contains semi colon
                if (strValueToAdd.Contains(';'))
                {
                    // Quoting runs after masking and keeps a value such as abc;d from splitting
                    // into two pairs: Server=x and Password=abc;d rebuild as
                    // "Server=x;Password='abc;d'".
                    strValueToAdd = "'" + strValueToAdd + "'";
                }

                // format the key-value string
                builder.Append(pair.Key).Append("=").Append(strValueToAdd).Append(";");
            }

            // remove the last semi colon
            return builder.ToString().TrimEnd(';');
        }

        public string GetValue(string strName)
        {
            // The lookup is handed entirely to the parsed pairs, so name matching and the result
            // for an absent key follow DelimitedKeyValuePairs.
            return _connStrParameters.GetValue(strName);
        }
    }
}
