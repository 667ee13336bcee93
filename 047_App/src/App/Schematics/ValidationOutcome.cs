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
    }
}
