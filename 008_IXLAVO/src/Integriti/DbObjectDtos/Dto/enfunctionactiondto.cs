namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Enables or Disables a function.
    /// </summary>
    public class EnFunctionActionDto : EntityActionDto
    {
    }
}
