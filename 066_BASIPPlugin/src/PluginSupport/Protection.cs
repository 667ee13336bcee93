using IXLAVO.Integration.Util;

namespace PluginSupport
{
    /// <summary>
    /// Encrypts a setting's secret for storage and decrypts it again, as the integration
    /// passwords are (044 Encryption).
    /// </summary>
    public static class Protection
    {
        public static string Protect(object owner, string value) => Encryption.EncryptIntegrationPassword(value);

        public static string Unprotect(object owner, string value) => Encryption.DecryptIntegrationPassword(value);
    }
}
