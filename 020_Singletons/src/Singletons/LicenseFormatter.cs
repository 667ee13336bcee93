namespace Singletons
{
    /// <summary>Shows the licence's system info blob as text, in the software key format of the licensing code.</summary>
    internal static class LicenseFormatter
    {
        internal static string Format(byte[] systemInfo) => IXLAVO.Skytunnel.Common.Licensing.KeyFormatter.FormatSoftwareKeyData(systemInfo);
    }
}
