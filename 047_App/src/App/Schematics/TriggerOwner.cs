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

        // What a trigger list belongs to (TriggerListEditor.TriggerUsedBy).
        ScheduledTask = 4,

        GuardTourStep = 8,
    }
}
