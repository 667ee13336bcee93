using System;
using System.Security.Cryptography;
using System.Text;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Protects a secret before it is stored (ExternalAuthenticationProvider.ClientSecret_UI).
    /// </summary>
    public static class CryptoServices
    {
        public static string Protect(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.LocalMachine));
        }
    }
}
