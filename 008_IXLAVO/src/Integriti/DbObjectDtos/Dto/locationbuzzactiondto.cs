namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Buzzes a location for a specified time.
    /// </summary>
    public class LocationBuzzActionDto : EntityActionDto
    {
    }
}
