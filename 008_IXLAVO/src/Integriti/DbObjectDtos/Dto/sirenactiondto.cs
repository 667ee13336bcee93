using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Activates or deactivates the Piezo on an Expansion Module  or activates an Intelligent Reader Siren.
    /// </summary>
    public class SirenActionDto : EntityActionDto
    {
        /// <summary>
        /// Siren time
        /// </summary>
        public System.TimeSpan Time { get; set; }
    }
}
