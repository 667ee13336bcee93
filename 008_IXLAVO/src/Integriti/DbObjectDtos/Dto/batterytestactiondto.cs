using System.Linq;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Performs a battery test on the specified SCE.
    /// There is no return value from this action indicating a fault, the fault will still be produced through the normal Integriti fault monitoring mechanisms.
    /// </summary>
    public class BatteryTestActionDto : EntityActionDto
    {
    }
}
