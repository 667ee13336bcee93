namespace App.Schematics
{
    /// <summary>
    /// None is 0, so it is the value of any uninitialised field.
    /// </summary>
    public enum SaveResult
    {
        None = 0,

        Active = 1,

        Disabled = 2,

        /// <summary>The editor has nothing of its own to do; the form goes on (saves or deletes through the data services).</summary>
        Completed = 3,

        /// <summary>The editor saved (or deleted) the object itself.</summary>
        Saved = 4,

        Failed = 5,

        NotSaved = 6,
    }
}
