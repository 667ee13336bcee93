namespace Singletons
{
    /// <summary>
    /// Running state of a communication service (CommunicationServiceBase.Status): None until the
    /// first start, On while running, Off once stopped, Maximum after a failed start. The
    /// listener services (EkoTek, PXmit) name the same states Running, Stopped/Stopping and
    /// Faulted.
    /// </summary>
    public enum Level2
    {
        None = 0,
        On,
        Off,
        Maximum,
        Running = On,
        Stopped = Off,
        Stopping = Off,
        Faulted = Maximum
    }
}
