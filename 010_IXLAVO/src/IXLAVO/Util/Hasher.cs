/*
 * Returns the MD5 hash of a string's UTF-8 bytes as hyphen-separated uppercase hex pairs, such as
 * "0A-1B-...".
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace IXLAVO.Util
{
    public static class Hasher
    {
        public static string Hash(string strContent)
        {
            using (var md5 = new MD5CryptoServiceProvider())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(strContent)));
            }
        }
    }
}
