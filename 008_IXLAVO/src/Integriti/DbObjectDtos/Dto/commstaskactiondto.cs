namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Used to perform special communication routine tasks.
    /// </summary>
    public class CommsTaskActionDto : EntityActionDto
    {
    }
}
