using IXLAVO.Integriti.DbObjectDtos.Dto;
using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Base Class for Aux action dto 
    /// </summary>
    public class AuxActionBaseDto : EntityActionDto
    {
        #region Properties

        /// <summary>
        /// Aux ON time
        /// </summary>
        public System.TimeSpan OnTime { get; set; }

        /// <summary>
        /// Aux Off time
        /// </summary>
        public System.TimeSpan OffTime { get; set; }

        #endregion
    }
}
