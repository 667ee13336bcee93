namespace Singletons
{
    /// <summary>
    /// Kind of a VELDADEX push event (EventValues.PushEventType, read from the message's integer
    /// EventType); the callers that build name no value with its number.
    /// </summary>
    public enum EPushEventType
    {
    }
}
