using System;

namespace Singletons
{
    /// <summary>
    /// Why an entry is sent as deleted (DataEntry.Reason ORs them together; AccessProfileSync marks
    /// deleted, orphaned and removed records with them).
    /// </summary>
    [Flags]
    public enum OptionFlags
    {
        NotSet = 0,
        Alpha = 1,
        Beta = 2,
        Delta = 4
    }
}
