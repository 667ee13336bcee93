namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Module state dto
    /// </summary>
    public class ModuleStateDto : EntityStateDto
    {
    }
}
