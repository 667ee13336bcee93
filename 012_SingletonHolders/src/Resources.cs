using System.Globalization;
using System.Resources;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// The assembly's resx texts, read by name. The resx is not shipped, so a read stops with
    /// MissingManifestResourceException; no text is made up here.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager s_manager = new ResourceManager("IXLAVO.Integriti.WELLEVIO.Properties.Resources", typeof(Resources).Assembly);

        private static string Get(string name) => s_manager.GetString(name, CultureInfo.CurrentUICulture);

        internal static string WELLEVIO_RChannel_ToString => Get(nameof(WELLEVIO_RChannel_ToString));
        internal static string WELLEVIO_RChannel_TrackingString => Get(nameof(WELLEVIO_RChannel_TrackingString));
        internal static string WELLEVIO_RChannel_TrackingStringChannel => Get(nameof(WELLEVIO_RChannel_TrackingStringChannel));
        internal static string WELLEVIO_RChannel_TrackingStringLocal => Get(nameof(WELLEVIO_RChannel_TrackingStringLocal));
        internal static string WELLEVIO_RChannel_TrackingStringLocalLow => Get(nameof(WELLEVIO_RChannel_TrackingStringLocalLow));
        internal static string WELLEVIO_RChannel_TrackingStringLow => Get(nameof(WELLEVIO_RChannel_TrackingStringLow));
        internal static string WELLEVIO_RCloudList_Entity => Get(nameof(WELLEVIO_RCloudList_Entity));
        internal static string WELLEVIO_RCloudList_ToString => Get(nameof(WELLEVIO_RCloudList_ToString));
    }
}
