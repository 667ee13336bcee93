using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Triggers an Action List
    /// </summary>
    public class ActionListActionDto : EntityActionDto
    {

    }
}
