using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Basefloor action dto
    /// </summary>
    public class FloorLiftActionBaseDto : ActionDto
    {
        #region Properties

        /// <summary>
        /// Floor time; this derives from ActionDto, not EntityActionDto.
        /// </summary>
        public System.TimeSpan FloorTime { get; set; }

        #endregion
    }
}
