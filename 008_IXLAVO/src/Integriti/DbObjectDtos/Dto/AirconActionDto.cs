namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Air Conditioner Module On/Off
    /// </summary>
    public class AirconActionDto : EntityActionDto
    {

    }
}
