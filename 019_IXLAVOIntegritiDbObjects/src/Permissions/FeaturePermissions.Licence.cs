using System;
using IXLAVO.Integriti.Common.Licensing;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
    public partial class FeaturePermissions
    {
        /// <summary>
        /// Whether the licence the server runs under grants a feature; the server's licence manager
        /// sets it (LicenseManager2.Initialize). Unset, no feature is granted.
        /// </summary>
        public static Func<FeatureType, bool> LicensedFeature { get; set; }

        /// <summary>
        /// Actions may be sent through the server's Api (Api.SendAction) only while the licence grants
        /// Rest API control. Read from the licence, not stored.
        /// </summary>
        public bool CoreLogicPresence => LicensedFeature != null && LicensedFeature(FeatureType.ThirdPartyIFaceControl);
    }
}
