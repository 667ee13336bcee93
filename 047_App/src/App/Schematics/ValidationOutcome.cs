namespace App.Schematics
{
    /// <summary>
    /// None is 0, so it is the default value of this enum.
    /// </summary>
    public enum ValidationOutcome
    {
        None = 0,

        Pending = 1,

        Complete = 2,

        /// <summary>The editor holds no pending edits of its own; the object's own changes decide.</summary>
        Clean = 3,

        Dirty = 4,

        /// <summary>Nothing changed; leaving needs no question.</summary>
        NoChanges = 5,
    }
}
