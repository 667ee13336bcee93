using System;

namespace Utilities;

/// <summary>
/// Reports one delivery attempt, with both values fixed at construction.
/// </summary>
public class ResponseEventArgs : EventArgs
{
    public ResponseEventArgs(Packet message, Priority result)
    {
        Message = message;
        Result = result;
    }

    /// <summary>
    ///     Gets the message sent
    /// </summary>
    public Packet Message { get; private set; }

    /// <summary>
    ///     Gets sends reslt of delivery
    /// </summary>
    public Priority Result { get; private set; }
}
