namespace App.Schematics
{
    /// <summary>
    /// Values are bits, so they combine: ShowHeader | ShowFooter is 3.
    /// </summary>
    [System.Flags]
    public enum TriggerOwner
    {
        ShowHeader = 1,

        ShowFooter = 2,
    }
}
