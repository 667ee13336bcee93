namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Says whether a data field identifies its record or only describes it.
    /// </summary>
    public enum FieldRole
    {
        DataAttribute,
        Identifier
    }
}
