using System.Globalization;
using System.Resources;

namespace Holders
{
    /// <summary>
    /// The assembly's resx texts, read by name. The resx is not shipped, so a read stops with
    /// MissingManifestResourceException; no text is made up here.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager s_manager = new ResourceManager("IntegritiControllerServer.Properties.Resources", typeof(Resources).Assembly);

        private static string Get(string name) => s_manager.GetString(name, CultureInfo.CurrentUICulture);

        internal static string THROW_EXCEPTION_MSG_30405 => Get(nameof(THROW_EXCEPTION_MSG_30405));
        internal static string THROW_EXCEPTION_MSG_O30025 => Get(nameof(THROW_EXCEPTION_MSG_O30025));
        internal static string THROW_EXCEPTION_MSG_O30026 => Get(nameof(THROW_EXCEPTION_MSG_O30026));
        internal static string THROW_EXCEPTION_MSG_O30027 => Get(nameof(THROW_EXCEPTION_MSG_O30027));
    }
}
