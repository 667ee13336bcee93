namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// The message a relay sends to answer a connection request.
    /// </summary>
    public interface IConnectionWelcomeMessage
    {
    }

    /// <summary>
    /// A connection request answered by a welcome message of type T.
    /// </summary>
    public interface IConnectionRequest<T> : IConnectionRequest where T : IConnectionWelcomeMessage
    {
    }
}
