// Stand-in for the plug-in's resources, which are not in the source. The plug-in id is the one the
// Dormakaba controller names as its required integration (019 DormakabaController); the
// integration name is the description's INTEGRATION_NAME; the other texts are written from their
// names; the icon is a blank placeholder.
using System.Drawing;

namespace TorreNo
{
    internal static class ConstResources
    {
        internal static string Plugin_News_SupportedVersions => TorreNoDescription.INTEGRATION_NAME;

        internal static string Plugin_News_CacheIsNotUpToDate => "07DA8AC0-948C-4F31-999E-F15528D8487A";

        internal static string Plugin_News_IntegritiAuthenticationFailed => "Integriti authentication failed";

        internal static string Plugin_News_AuthenticationFailed => "Authentication failed";

        internal static string Plugin_News_RequestFailed => "Request failed";

        internal static string Plugin_News_Update => "Update";

        internal static string Plugin_News_Configuration => "Configuration";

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
