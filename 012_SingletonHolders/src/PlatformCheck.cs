using System;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>What the packet builder asks of the machine it runs on.</summary>
    internal static class PlatformCheck
    {
        /// <summary>True on Windows before Vista (NT 6.0).</summary>
        internal static bool IsLegacyWindows()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major < 6;
        }
    }

    /// <summary>
    /// The product edition the running server was started as; a program that runs as the Core
    /// server sets Current at start. Unset, the packet builder reports the Prime model.
    /// </summary>
    public sealed class ProductContext
    {
        private readonly bool coreServer;

        public ProductContext(bool coreServer)
        {
            this.coreServer = coreServer;
        }

        public static ProductContext Current { get; set; }

        public bool IsCoreServer()
        {
            return coreServer;
        }
    }
}
