namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Implicit values from zero make Event the default, not Unspecified.
    /// </summary>
    public enum EventCategory
    {
        Event,
        Info,
        Alarm,
        Unspecified,
        Error,

        // Names that plugins use for the same values.
        Information = Info,
    }
}
