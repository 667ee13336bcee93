using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Activates or Deactivates an Aux. The Aux can specified by its  GUID or by its Index number in the Aux List
    /// </summary>
    public class AuxListActionDto : AuxActionBaseDto
    {

    }
}
