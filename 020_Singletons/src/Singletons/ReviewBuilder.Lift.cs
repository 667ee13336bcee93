using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    // The review fields the VELDADEX 1K lift log reviews set (020 ElevatorLogReview, VeldadexElevatorService2).
    public partial class ReviewBuilder
    {
        public ReviewBase.Priorities Priority { get; set; }

        /// <summary>The server the review comes from; Build stores it as the review's SourceName.</summary>
        public string ServerName { get; set; }
    }

    internal static class ControllerMetadataExtensions
    {
        /// <summary>The value of the controller's property named by key (null when it has none).</summary>
        internal static object GetArbitraryMetadata(this ControllerBase controller, string key)
        {
            if (string.IsNullOrEmpty(key)) return null;
            return controller.GetType().GetProperty(key)?.GetValue(controller)?.ToString();
        }
    }
}
