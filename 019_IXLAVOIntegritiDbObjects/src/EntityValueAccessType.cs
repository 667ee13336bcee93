namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Default is 0, so an unset access type reads as Default.
    /// </summary>
    public enum EntityValueAccessType
    {
        Default = 0,
        Analog = 1,
        Count = 2
    }
}
