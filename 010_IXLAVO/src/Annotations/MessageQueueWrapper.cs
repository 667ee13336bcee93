using System;
using System.ComponentModel;

namespace Annotations;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("DO NOT USE", true)]
public class MessageQueueWrapper<T> : IDisposable
{
    /// <summary>
    /// Every member forwards to this queue. Dispose releases it.
    /// </summary>
    private readonly IXLAVO.Util.MessageQueue<T> queue = new();

    public int Count => queue.Count;

    public void Enqueue(T value)
    {
        queue.Enqueue(value);
    }

    public T Dequeue()
    {
        return queue.Dequeue();
    }

    /// <summary>
    /// The timeout is passed through unchanged to the inner queue.
    /// </summary>
    public bool TryDequeue(out T value, int timeout)
    {
        return queue.TryDequeue(out value, timeout);
    }

    public bool TryPeek(out T result, int timeout)
    {
        return queue.TryPeek(out result, timeout);
    }

    public void Reset()
    {
        queue.Reset();
    }

    public void Dispose()
    {
        queue.Dispose();
    }
}
