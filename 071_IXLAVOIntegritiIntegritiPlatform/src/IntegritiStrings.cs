using System.Collections.Generic;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public partial class IntegritiStrings
    {

        /// <summary>
        /// Static, so one table is shared by every IntegritiStrings instance.
        /// </summary>
        static Dictionary<string_ids, A.c8913ddce9e9638af71b6a6bcaf05786a> stringEntries;
    }
}
