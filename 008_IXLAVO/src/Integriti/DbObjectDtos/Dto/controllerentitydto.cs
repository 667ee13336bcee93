namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Adds no members to EntityDto; serves as a common base type.
    /// </summary>
    public class ControllerEntityDto : EntityDto
    {
    }
}
