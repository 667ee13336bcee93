/*
 * Reads and rewrites single values inside a connection string in a config file, using plain text
 * search rather than XML parsing. Each public getter or setter passes a key prefix to a private
 * helper. The helper finds the first occurrence of that key and takes the value up to the next
 * double quote or semicolon, whichever comes first. It then returns that value, or splices in the
 * new value and writes the whole file back.
 */
using System;
using System.IO;

namespace BrivaRia.GeneralTools
{
    // https://stackoverflow.com/questions/1169350/how-to-change-connectionstring-value-without-going-to-web-config
    public static class AppConfigHelper
    {
        private static void ReplaceAppConfigValue(string strWebConfigFilePath, string strNewValue, string strReplaceKey)
        {
            // The key always ends with a double quote before searching, so "User ID=" is searched
            // as User ID=" and the value starts right after that quote.
            if (!strReplaceKey.EndsWith("\""))
                strReplaceKey += "\"";

            string contents = File.ReadAllText(strWebConfigFilePath);
            int idx1 = contents.IndexOf(strReplaceKey) + strReplaceKey.Length;
            // For a file containing User ID="sa";..., idx1 points at 's', and the next quote comes
            // before the next semicolon, so the value is sa.
            int idxFirstQuote = contents.IndexOf("\"", idx1);
            int idxFirstSemicolon = contents.IndexOf(";", idx1);

            // find whether first quote or semicolon comes first...
            int idxQuoteOrSemiColon;
            if (idxFirstQuote < 0)
                idxQuoteOrSemiColon = idxFirstSemicolon;
            else if (idxFirstSemicolon < 0)
                idxQuoteOrSemiColon = idxFirstQuote;
            else
                idxQuoteOrSemiColon = Math.Min(idxFirstQuote, idxFirstSemicolon);

            // get the data before and data after the replacement point
            string strData = contents.Substring(0, idx1);
            // The tail starts at the delimiter itself, so the closing quote or semicolon is kept
            // and only the old value's characters are replaced.
            string strDataAfter = contents.Substring(idxQuoteOrSemiColon);

            // create replacement string with the new data...
            contents = strData + strNewValue + strDataAfter;

            // Only the first match of the key changes, but the whole file text is written back.
            File.WriteAllText(strWebConfigFilePath, contents);
        }

        public static void SetDbConnStrDataSource(string strWebConfigFilePath, string strNewIpAddress)
        {
            ReplaceAppConfigValue(strWebConfigFilePath, strNewIpAddress, "Data Source=");
        }

        public static void SetDbConnStrUserId(string strWebConfigFilePath, string strNewIpAddress)
        {
            ReplaceAppConfigValue(strWebConfigFilePath, strNewIpAddress, "User ID=");
        }

        public static void SetDbConnStrPassword(string strWebConfigFilePath, string strNewIpAddress)
        {
            ReplaceAppConfigValue(strWebConfigFilePath, strNewIpAddress, "Password");
        }

        private static string GetAppConfigValue(string strWebConfigFilePath, string strReplaceKey)
        {
            if (!strReplaceKey.EndsWith("\""))
                strReplaceKey += "\"";

            string contents = File.ReadAllText(strWebConfigFilePath);
            // Uses the same search as ReplaceAppConfigValue, so a value read here is exactly the
            // span the matching setter overwrites.
            int idx1 = contents.IndexOf(strReplaceKey) + strReplaceKey.Length;

            int idxFirstQuote = contents.IndexOf("\"", idx1);
            int idxFirstSemicolon = contents.IndexOf(";", idx1);

            // find whether first quote or semicolon comes first...
            int idxQuoteOrSemiColon;
            if (idxFirstQuote < 0)
                idxQuoteOrSemiColon = idxFirstSemicolon;
            else if (idxFirstSemicolon < 0)
                idxQuoteOrSemiColon = idxFirstQuote;
            else
                idxQuoteOrSemiColon = Math.Min(idxFirstQuote, idxFirstSemicolon);

            // get the data after the starting replacement point
            return contents.Substring(idx1, idxQuoteOrSemiColon - idx1);
        }

        public static string GetDbConnStrDataSource(string strWebConfigFilePath)
        {
            return GetAppConfigValue(strWebConfigFilePath, "Data Source=");
        }

        public static string GetDbConnStrUserId(string strWebConfigFilePath)
        {
            return GetAppConfigValue(strWebConfigFilePath, "User ID=");
        }

        public static string GetDbConnStrPassword(string strWebConfigFilePath)
        {
            return GetAppConfigValue(strWebConfigFilePath, "Password");
        }
    }
}
