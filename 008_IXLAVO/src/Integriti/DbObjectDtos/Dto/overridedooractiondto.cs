namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Used to enable, disable or togle Door Override
    /// </summary>
    public class OverrideDoorActionDto : EntityActionDto
    {
    }
}
