using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// Turns one event of an integrated system (lift access log entries, elevator events, XML
    /// event envelopes) into the review the server records.
    /// </summary>
    public interface IReviewSource<T>
    {
        Review GetReview(T message);
    }
}
