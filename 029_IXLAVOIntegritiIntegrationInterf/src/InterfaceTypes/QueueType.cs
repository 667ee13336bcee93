namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Implicit zero-based values; reordering changes the numbers stored for each queue.
    /// </summary>
    public enum QueueType
    {
        Message,
        CallConnected,
        CallRequest,
    }
}
