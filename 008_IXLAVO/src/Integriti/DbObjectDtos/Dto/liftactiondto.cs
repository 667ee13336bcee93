using IXLAVO.Integriti.DbObjectDtos.Dto;
using System.Linq;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Allows a floor to be specified from the floor list.
    /// </summary>
    public class FloorLiftActionDto : FloorLiftActionBaseDto
    {

    }

    /// <summary>
    /// Same shape as FloorLiftActionDto, distinguished only by type.
    /// </summary>
    public class CallFloorActionDto : FloorLiftActionBaseDto
    {

    }
}
