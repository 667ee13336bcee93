namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Default is 0, so an unset access type reads as Default.
    /// </summary>
    public enum EntityValueAccessType
    {
        Default = 0,
        Analog = 1,
        Count = 2,

        // How a macro reads an entity's value: as an integer, a boolean, its state object or its flag
        Integer = 3,
        Boolean = 4,
        State = 5,
        Flag = 6
    }
}
