using System.Drawing;
using DevExpress.Utils.Svg;

namespace IXLAVO.Integriti.Client.Properties
{
    /// <summary>
    /// The client's images and settings resources. The pictures are not in the code base, so each
    /// is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        /// <summary>Milliseconds between two service status polls.</summary>
        internal static int DefaultServiceStatusRefreshMsecs => 5000;

        internal static Image Logo => new Bitmap(1, 1);

        internal static SvgImage ServiceRunningOverlay => new SvgImage();
        internal static SvgImage ServiceStoppedOverlay => new SvgImage();

        internal static SvgImage ClientId => new SvgImage();
        internal static SvgImage ClientSecret => new SvgImage();
        internal static SvgImage RedirectUri => new SvgImage();
        internal static SvgImage Scope => new SvgImage();

        internal static SvgImage ClientIdImage => new SvgImage();
        internal static SvgImage ClientSecretImage => new SvgImage();
        internal static SvgImage RedirectUriImage => new SvgImage();
        internal static SvgImage ScopeImage => new SvgImage();
        internal static SvgImage InfoImage => new SvgImage();
    }
}
