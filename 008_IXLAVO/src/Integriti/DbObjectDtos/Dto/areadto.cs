
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Area (Partition/Circuit/Grid) DTO, includes all non image properties
    /// </summary>
    public class AreaDto : ControllerEntityDto
    {
    }
}
