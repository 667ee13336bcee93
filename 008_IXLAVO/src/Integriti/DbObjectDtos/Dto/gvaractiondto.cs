using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// A General Variable Action sets the Variable to a numeric value.
    /// </summary>
    public class GVarActionDto : EntityActionDto
    {
       
    }
}
