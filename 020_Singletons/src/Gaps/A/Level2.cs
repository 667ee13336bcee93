namespace Singletons
{
    /// <summary>
    /// Running level of a communication service (ICommunicationService.Status). The services use two
    /// names for each level: default/None is Stopped, Off is Stopping (Reset), On is Running (started),
    /// Maximum is Faulted (start failed); Refresh restarts a service that is Off.
    /// </summary>
    public enum Level2
    {
        Stopped = 0,
        None = Stopped,
        Stopping = 1,
        Off = Stopping,
        Running = 2,
        On = Running,
        Faulted = 3,
        Maximum = Faulted
    }
}
