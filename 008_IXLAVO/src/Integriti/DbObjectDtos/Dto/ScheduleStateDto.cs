using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Schedule state object
    /// </summary>
    public class ScheduleStateDto : EntityStateDto
    {
    }
}
