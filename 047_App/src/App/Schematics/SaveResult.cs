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
    }
}
