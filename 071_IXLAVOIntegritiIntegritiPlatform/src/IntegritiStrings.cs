/*
 * Declares a shared static lookup from string_ids keys to StringEntry values.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public partial class IntegritiStrings
    {

        static Dictionary<string_ids, StringEntry> stringEntries;
    }
}
