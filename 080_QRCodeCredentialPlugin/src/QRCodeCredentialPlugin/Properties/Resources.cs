// Stand-in for the plug-in's image resources, which are not in the source: the logo is a blank placeholder.
using System.Drawing;

namespace QRCodeCredentialPlugin.Properties
{
    internal static class Resources
    {
        /// <summary>The plug-in's logo (64x64, as IIntegrationSummary.CompanyLogo asks).</summary>
        internal static Bitmap CompanyLogoSmall { get; } = new Bitmap(64, 64);
    }
}
