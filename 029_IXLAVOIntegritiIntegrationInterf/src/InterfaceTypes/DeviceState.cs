namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Values are implicit and numbered from zero, so inserting a member renumbers every later one.
    /// </summary>
    public enum DeviceState
    {
        Unknown,
        Offline,
        Online,
        Connected,
        Ringing,
        Dialling,
        Alarm,
        Connecting,
        Enabled,
        Disabled,
        Unmonitored,
        Error,

        // Names that plugins and hosts use for the same values.
        Failed = Error,
        ConnectionStatus_Failed_Message = Error,
        ConnectionStatus_Ok = Connected,
        OFFLINE = Offline,
        NA = Unknown,
        FAULT = Error,
        OK = Online,
        // The intercom plug-ins (065): a station that is not set up, in a call, calling or called.
        NotInitialised = Unknown,
        Busy = Connected,
        Dialing = Dialling,
        IncommingCall = Ringing,
        Active = Connected,
        // The intercom plug-in (073): a station in a call.
        InCall = Connected,
        // The lock plug-in (056): its connection's parts before they start and after they stop.
        Inactive = Offline,
        // The visitor service plug-in (082): connected over the local network (next free value).
        LocalNet = Error + 1,
        // The lock plug-in (056): while its importer runs (next free value).
        Importing = Error + 2,
    }
}
