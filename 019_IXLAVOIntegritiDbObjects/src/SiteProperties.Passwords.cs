using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A site's password and lock-out settings as the server's Api resolves them
    /// (Api.GetEffectiveSiteProperties fills each unset one from the site defaults). No stored
    /// column of this meaning exists, so they are not mapped.
    /// </summary>
    public partial class SiteProperties
    {
        public TimeSpan? LockOutDuration { get; set; }
        public TimeSpan? LoginTimeout { get; set; }
        public TimeSpan MinimumPasswordLen { get; set; }
        public DateTime MinimumPasswordPeriod { get; set; }
        public DateTime PasswordExpiryDuration { get; set; }
        public bool? PensionerAccessDisable { get; set; }
        /// <summary>Days backend records are kept.</summary>
        public int? BackendRetentionPolicy { get; set; }
    }
}
