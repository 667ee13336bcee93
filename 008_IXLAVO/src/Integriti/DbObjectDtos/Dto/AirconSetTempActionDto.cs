namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Set the target temperature
    /// </summary>
    public class AirconSetTempActionDto : EntityActionDto
    {
    }
}
