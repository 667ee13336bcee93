namespace IXLAVO.ORM
{
    /// <summary>
    /// Values match AuditChangeType one for one.
    /// </summary>
    public enum ChangeType
    {
        None = 0,
        Create = 1,
        Update = 2,
        Delete = 3,
    }
}
