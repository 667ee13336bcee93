using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Information for Door Configuration
    /// </summary>
    public class DoorConfigurationDto : DBObjectDto
    {
        /// <summary>
        /// The unlock time used for standard door unlocks.
        /// Unlocked for time period
        /// </summary>
        public System.TimeSpan UnlockTimeStandard { get; set; }
    }
}
