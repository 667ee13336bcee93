using System.Linq;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Call floor specifying floor from floor list
    /// </summary>
    public class FloorListLiftActionDto : FloorLiftActionBaseDto
    {

    }
}
