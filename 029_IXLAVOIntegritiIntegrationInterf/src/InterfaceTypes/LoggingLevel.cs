namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Numbered from 1, so a zero value matches no level; higher numbers are more verbose.
    /// </summary>
    public enum LoggingLevel
    {
        Fatal = 1,
        Error = 2,
        Warning = 3,
        Message = 4,
        Trace = 5,
        Debug = 6,

        // Names that plugins use for the same values.
        Normal = Message,
        Verbose = Trace,
        Summary = Message,
        NORMAL = Message,
        Brief = Message,
        ERROR = Error,
    }
}
