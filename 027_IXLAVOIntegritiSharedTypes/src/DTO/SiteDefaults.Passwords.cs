using System;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>
    /// A site's default password and lock-out settings (Api.GetEffectiveSiteProperties):
    /// the two durations as TimeSpan text, the rest as values that may be unset.
    /// </summary>
    public partial class SiteDefaults
    {
        public string LockOutDuration { get; set; }
        public string LoginTimeout { get; set; }
        public TimeSpan? MinimumPasswordLen { get; set; }
        public DateTime? MinimumPasswordPeriod { get; set; }
        public DateTime? PasswordExpiryDuration { get; set; }
        public bool? PensionerAccessDisable { get; set; }
        public int? KeepBackendDaysDefault { get; set; }
    }
}
