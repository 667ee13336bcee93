using System.Linq;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Isolates the door from the system
    /// </summary>
    public class IsolateActionDto : EntityActionDto
    {
   
    }
}
