namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Grants an Amnesty.
    /// </summary>
    public class GrantAmnestyActionDto : EntityActionDto
    {
    }
}
