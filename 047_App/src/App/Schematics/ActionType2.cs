namespace App.Schematics
{
    /// <summary>
    /// Values rise from Lowest at 0 to Highest at 4.
    /// </summary>
    public enum ActionType2
    {
        Lowest = 0,

        LowRank = 1,

        MidRank = 2,

        HighRank = 3,

        Highest = 4,
    }
}
