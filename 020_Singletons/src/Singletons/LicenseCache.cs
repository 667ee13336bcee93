using System.Collections.Generic;
using IXLAVO.Integriti.Common.Licensing;

namespace Singletons
{
    /// <summary>
    /// The system code of the last licence refresh, as LicenseManager2.RefreshLicenses formats it.
    /// </summary>
    internal static class LicenseCache
    {
        internal static string SystemCode { get; private set; }

        internal static void SetSystemCode(string systemCode)
        {
            SystemCode = systemCode;
        }
    }

    /// <summary>
    /// Whether the current call may pass the per-partition controller limit
    /// (LicenseManager2.TryReserveController). The server code holds no caller context that marks
    /// a call unrestricted, so none is: the limit always applies.
    /// </summary>
    internal static class PermissionChecker
    {
        internal static bool IsUnrestricted()
        {
            return false;
        }

        /// <summary>
        /// Whether the current call is limited to the main database (ReviewDatabase leaves the
        /// review archives out then). As with IsUnrestricted, the server code holds no caller
        /// context that marks a call so, so none is.
        /// </summary>
        internal static bool IsRestricted()
        {
            return false;
        }

        /// <summary>
        /// Whether this server runs a licensed (not a trial or unlicensed) product; the
        /// Skycommandship connection request reports it to the tunnel.
        /// </summary>
        internal static bool HasPermission()
        {
            return LicenseManager2.Instance.IsLicensedProduct();
        }
    }

    /// <summary>
    /// A feature that is licensed through another one (its parent): LicenseManager2.BuildFeatureBox
    /// lists each child with its parent's limit. The callers do not name any child feature, so the
    /// table is empty.
    /// </summary>
    internal class FeatureLimit
    {
        internal static readonly IDictionary<FeatureType, FeatureLimit> All = new Dictionary<FeatureType, FeatureLimit>();

        internal FeatureLimit(FeatureType parentFeature)
        {
            ParentFeature = parentFeature;
        }

        internal FeatureType ParentFeature { get; private set; }
    }
}
