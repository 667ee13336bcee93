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

        // The find-mode names the panel factory and the actions use (FindOptions.FindMode, also
        // named WindowOpenTarget): the default search of existing panels, no search, all docks,
        // the current dock only, and the highlighting/associated-item searches.
        Default = Lowest, DefaultFind = Lowest, DefaultHandler = Lowest, Any = Lowest, AnyExisting = Lowest,
        ReuseExisting = Lowest, Primary = Lowest, FindAllSearchMaps = Lowest,
        Disabled = LowRank, DoNotSearchForMaps = LowRank, AlwaysNew = LowRank, Never = LowRank,
        AllDocks = MidRank, Secondary = MidRank, Always = MidRank,
        CurrentDockOnly = HighRank, Compact = HighRank,
        Highlight = Highest, ShowOnSchematic = Highest, FindAssociatedCameras = Highest,
        // The window targets of a workstation-control message: the default window, any open
        // window of the type, or a new window.
        Single = Lowest, Replace = Lowest, Popup = Always,
    }
}
