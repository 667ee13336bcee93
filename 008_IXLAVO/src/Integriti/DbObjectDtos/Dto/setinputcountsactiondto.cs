namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Resets Input Counters
    /// </summary>
    public class SetInputCountsActionDto : EntityActionDto
    {
    }
}
