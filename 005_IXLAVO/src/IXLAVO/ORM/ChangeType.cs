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

        // Names the server's navigation and live query services use.
        Created = Create,
        Inserted = Create,
        Add = Create,
        Updated = Update,
        Modify = Update,
        Deleted = Delete,
        Insert = Create,
        UPDATED = Update
    }
}
