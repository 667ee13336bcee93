// Stand-in for the plug-in's resources, which are not in the source: the texts are written from
// their names, the logo is a blank placeholder.
using System.Drawing;

namespace IntegritiIntegration.Integration.GuardRfidPlugin.Properties
{
    internal static class Resources
    {
        internal static string GuardRfidPluginIntegrationType => "RTLS";

        internal static string GuardRfidCustomAnnunciationPattern_ToString_Disabled_ => "Disabled";

        /// <summary>The plug-in's logo (64x64, as IIntegrationSummary.CompanyLogo asks).</summary>
        internal static Bitmap logo_zalmelin_ir { get; } = new Bitmap(64, 64);
    }
}

// The enum file imports the resources under this name; nothing of it is used there.
namespace GuardRfidPlugin.Properties
{
}
