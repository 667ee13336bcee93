namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Sets the area for the current user.
    /// </summary>
    public class SetUserAreaActionDto : ActionDto
    {
    }
}
