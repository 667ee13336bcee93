namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Says whether a data field identifies its record or only describes it.
    /// </summary>
    public enum FieldRole
    {
        DataAttribute,
        Identifier,
        // A field the integration keeps but neither reads as data nor matches by (082; next free value)
        None,
        // Fields whose values a sync copies as text, and a yes/no field (007; next free values, 3 and 4)
        String,
        Boolean,
        // The lock plug-in's (056) user-facing fields and its internal sync entries (next free values, 5 and 6)
        Default,
        Configuration
    }
}
