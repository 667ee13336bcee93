using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// A General Timer Action sets the timer to a specific value and can be reset to inactive.
    /// </summary>
    public class GTimerActionDto : EntityActionDto
    {
    }
}
