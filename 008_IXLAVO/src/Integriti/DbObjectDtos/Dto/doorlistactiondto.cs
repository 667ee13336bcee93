using IXLAVO.Integriti.DbObjectDtos.Dto;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Door list action dto
    /// </summary>
    public class DoorListActionDto : DoorActionBaseDto
    {
    }

}
