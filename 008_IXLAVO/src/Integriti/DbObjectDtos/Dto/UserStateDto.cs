using IXLAVO.Util;
using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// User state dto ( Coerced into Flags)
    /// </summary>
    public class UserStateDto : EntityStateDto
    {
    }
}
