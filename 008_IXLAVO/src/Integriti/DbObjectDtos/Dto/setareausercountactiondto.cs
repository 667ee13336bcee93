namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Adds no members beyond those of EntityActionDto.
    /// </summary>
    public class SetAreaUserCountActionDto : EntityActionDto
    {
    }
}
