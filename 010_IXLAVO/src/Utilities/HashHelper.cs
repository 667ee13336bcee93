/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns them as uppercase hex pairs joined by
 * dashes, such as "0F-A3-...", disposing the hasher afterwards.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Utilities;

public static class HashHelper
{
    public static string ComputeMd5Hex(string text)
    {
        var md5 = new MD5CryptoServiceProvider();

        try
        {
            var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            return BitConverter.ToString(hash);
        }
        finally
        {
            if (md5 != null)
            {
                md5.Dispose();
            }
        }
    }
}
