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

        // Names that the intercom plug-in (073) uses: a call in progress and a call that rings.
        Call = CallConnected,
        RingingAndWaiting = CallRequest,
    }
}
