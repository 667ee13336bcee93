// Stand-in for the plug-in's resources, which are not in the source. The plug-in id is the one the
// Dormakaba controller names as its required integration (019 DormakabaController); the
// integration name is the description's INTEGRATION_NAME; the command names and the command error
// are written from their names; the icon is a blank placeholder. The texts whose names do not tell
// what they hold (the integration key and the refresh's default connection, stream, gateway and
// time zone) are hidden: they are read from the plug-in's resource, which is not shipped, so a read
// stops with MissingManifestResourceException.
using System.Drawing;
using System.Resources;

namespace TorreNo
{
    internal static class ConstResources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("TorreNo.ConstResources", typeof(ConstResources).Assembly);

        internal static string Plugin_News_SupportedVersions => TorreNoDescription.INTEGRATION_NAME;

        internal static string Plugin_News_CacheIsNotUpToDate => "07DA8AC0-948C-4F31-999E-F15528D8487A";

        internal static string Plugin_News_IntegritiAuthenticationFailed => ResourceManager.GetString(nameof(Plugin_News_IntegritiAuthenticationFailed));

        internal static string Plugin_News_AuthenticationFailed => ResourceManager.GetString(nameof(Plugin_News_AuthenticationFailed));

        internal static string Plugin_News_RequestFailed => ResourceManager.GetString(nameof(Plugin_News_RequestFailed));

        internal static string Plugin_News_Update => ResourceManager.GetString(nameof(Plugin_News_Update));

        internal static string Plugin_News_Configuration => ResourceManager.GetString(nameof(Plugin_News_Configuration));

        internal static string Plugin_News_Importing_all_entities => "Importing all entities";

        internal static string Plugin_News_Downloading_parameter_whitelist => "Downloading parameter whitelist";

        internal static string Plugin_News__0__Command_Id_was_not_found => "{0} Command Id was not found";
    }

    internal static class ProductResults
    {
        internal static string Plugin_CCTV => "CCTV";
    }

    internal static class Resources
    {
        /// <summary>The plug-in's icon (64x64, as IIntegrationSummary.CompanyLogo asks).</summary>
        internal static Bitmap DormakabaIcon { get; } = new Bitmap(64, 64);
    }
}
