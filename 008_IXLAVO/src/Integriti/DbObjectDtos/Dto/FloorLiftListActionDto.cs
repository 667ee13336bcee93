using System.Linq;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Allows a floor to be specified from the floor list.
    /// </summary>
    public class FloorLiftListActionDto : FloorLiftActionBaseDto
    {

    }
}
