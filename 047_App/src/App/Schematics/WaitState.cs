namespace App.Schematics
{
    /// <summary>
    /// Values rise from None at 0 to Critical at 4, so they compare in that order.
    /// </summary>
    public enum WaitState
    {
        None = 0,

        Low = 1,

        Medium = 2,

        High = 3,

        Critical = 4,

        // The wait control's states, in the same order
        Reference = None,
        Waiting = Low,
        Busy = Medium,
        Success = High,
        Failed = Critical,
    }
}
