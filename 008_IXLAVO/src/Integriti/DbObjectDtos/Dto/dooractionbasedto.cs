using IXLAVO.Integriti.DbObjectDtos.Dto;
using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Base door action dto class
    /// </summary>
    public class DoorActionBaseDto : EntityActionDto
    {
        #region Properties

        /// <summary>
        /// Duration the door stays unlocked; shared by single and list door actions.
        /// </summary>
        public System.TimeSpan UnlockTime { get; set; }

        #endregion
    }

}
