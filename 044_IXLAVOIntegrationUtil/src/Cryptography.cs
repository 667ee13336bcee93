using System;
using IXLAVO.Util;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Reads what the host encrypted with EasyCrypto, headers off (PluginHost.RequestLicenseInfo).
    /// </summary>
    public static class Cryptography
    {
        public static bool CryptoDecrypt(byte[] secret, string encrypted, ref string plain, string passphrase, string iv)
        {
            var crypto = new EasyCrypto(new Guid(secret)) { UseRandomizingHeader = false };
            if (!crypto.TryDecrypt(encrypted, out var result, passphrase, iv))
                return false;
            plain = result;
            return true;
        }
    }
}
