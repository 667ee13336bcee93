using System;
using System.Text;
using System.Threading;
using IXLAVO.Logging;

namespace Utilities;

/// <summary>
/// This class manages the connection to an ETC CobaltView server.
/// </summary>
public abstract class ChannelBase
{
    public const char SyncChar = 'S';

    public const string OkayResponse = "\n00 OKAY @\r";

    public const char AckByte = (char)6;

    public const char ErrorByte = (char)15;

    /// <summary>
    /// The same text as OkayResponse, encoded as ASCII.
    /// </summary>
    public static byte[] PreambleBytes = Encoding.ASCII.GetBytes("\n00 OKAY @\r");

    // Stored in seconds
    private readonly int connectionTimeout;

    // Stored in seconds
    private readonly int responseTimeout;

    private EventHandler updated;

    /// <summary>
    ///     Current status of the ETC CobaltView connection
    /// </summary>
    private ProcessingStage state;

    /// <summary>
    ///     Time the last data was received
    /// </summary>
    protected TickTime readStatus = TickTime.Zero;

    /// <summary>
    ///     Lock object for stuff
    /// </summary>
    protected object syncLock = new object();

    protected volatile ExchangeState exchangeState;

    private IDeviceControl handler;

    public ChannelBase(int connectionTimeoutSeconds, int responseTimeoutSeconds)
    {
        connectionTimeout = connectionTimeoutSeconds;
        responseTimeout = responseTimeoutSeconds;
    }

    /// <summary>
    ///     Event that fires whenever communication is established or terminted with an ETC CobaltView
    /// </summary>
    public event EventHandler Updated
    {
        // Lock-free subscribe: if another thread swapped the delegate between the read and the
        // CompareExchange, the loop retries with the newer value.
        add
        {
            var initialValue = updated;
            EventHandler comparand;
            do
            {
                comparand = initialValue;
                var value2 = (EventHandler)Delegate.Combine(comparand, value);
                initialValue = Interlocked.CompareExchange(ref updated, value2, comparand);
            } while (initialValue != comparand);
        }
        remove
        {
            var initialValue = updated;
            EventHandler comparand;
            do
            {
                comparand = initialValue;
                var value2 = (EventHandler)Delegate.Remove(comparand, value);
                initialValue = Interlocked.CompareExchange(ref updated, value2, comparand);
            } while (initialValue != comparand);
        }
    }

    /// <summary>
    ///     Raises the Updated event.
    /// </summary>
    private void RaiseUpdated()
    {
        // Copied to a local so an unsubscribe between the null check and the call cannot leave a
        // null delegate to invoke.
        var connectionUpdatedEvent = updated;

        if (connectionUpdatedEvent == null) return;

        connectionUpdatedEvent(this, null);
    }

    /// <summary>
    ///     Gets a boolean value indicating if the communications timer has expired.
    /// </summary>
    public virtual bool IsTimedOut => TickTime.IsLaterThan(
        TickTime.Now,
        TickTime.Add(readStatus, TimeSpan.FromSeconds(connectionTimeout)));

    /// <summary>
    ///     Gets or sets the connection Handler.
    /// </summary>
    public IDeviceControl Handler
    {
        get => handler;
        set => handler = value;
    }

    /// <summary>
    ///     Gets the current status of the ETC CobaltView connection.
    /// </summary>
    public ProcessingStage State
    {
        get => state;

        protected set
        {
            // Setting the same value raises no Updated event.
            if (state == value) return;

            state = value;

            // notified of updated connection status
            RaiseUpdated();
        }
    }

    /// <summary>
    ///     Parse incoming message.
    /// </summary>
    protected void ProcessByte(byte data)
    {
        switch ((char)data)
        {
            case 'S':
                readStatus = TickTime.Now;

                State = ProcessingStage.Failed;
                lock (syncLock)
                {
                    Log.Write(LogLevel.Trace, "CobaltView connection was shutdown by the server...");
                    // No handler call while a send is in progress.
                    if (exchangeState != ExchangeState.Sending)
                        Handler.IsConnected();
                }

                break;

            case AckByte:
                readStatus = TickTime.Now;
                // An ACK counts only in the Awaiting state; anything else is reported as
                // unexpected.
                if (exchangeState == ExchangeState.Awaiting)
                {
                    Log.Write(LogLevel.Trace, "Data received was an ACK.");
                    lock (syncLock)
                    {
                        exchangeState = ExchangeState.Succeeded;
                        State = ProcessingStage.Failed;
                        // Wakes the Send call blocked in Monitor.Wait so it reads the new
                        // exchangeState.
                        Monitor.PulseAll(syncLock);
                        Handler.Connect();
                    }
                }
                else
                {
                    Log.Write(LogLevel.Warning, "Received unexpected ACK message");
                    Handler.Reset();
                }

                break;

            case ErrorByte:
                if (exchangeState == ExchangeState.Awaiting)
                {
                    lock (syncLock)
                    {
                        exchangeState = ExchangeState.Failed;
                        Monitor.PulseAll(syncLock);
                    }

                    Log.Write(LogLevel.Warning, "Received a NACK and failed to write data");
                    Handler.Disconnect();
                    // NACK Response Handler
                }
                else
                {
                    Log.Write(LogLevel.Warning, "Received unexpected NACK message");
                    Handler.Flush();
                    // NACK Handler
                }

                break;

            default:
                Handler.SendByte(data);
                Log.Write(LogLevel.Warning, "Data type: {0} ({1}) received is not supported", (char)data, data);
                break;
        }
    }


    internal Priority Send(Packet packet) => Send(packet.Payload);

    /// <summary>
    ///     Writes data to ETC system synchronously
    /// </summary>
    internal Priority Send(string packet)
    {
        Log.Write(LogLevel.Trace, "Sending cobaltview data: \"{0}\"", packet.Trim());
        var bytes = Encoding.ASCII.GetBytes(packet);

        lock (syncLock)
        {
            exchangeState = ExchangeState.Sending;
            SendBytes(bytes);

            // Monitor.Wait releases syncLock, which lets ProcessByte take it and pulse; e.g. a
            // responseTimeout of 5 waits up to 5000 ms.
            Monitor.Wait(syncLock, responseTimeout * 1000);

            var ack = exchangeState switch
            {
                ExchangeState.Succeeded => 0, // GOOD
                ExchangeState.Failed => 1, // NACK
                _ => 2 // failure (timeout)
            };

            // Back to Idle so a late ACK or NACK after the wait ends counts as unexpected.
            exchangeState = ExchangeState.Idle;
            if (ack != 0) State = ProcessingStage.Paused;
            // 0 means acknowledged, 1 rejected, 2 no answer in time, cast to Priority.
            return (Priority)ack;
        }
    }

    // Used to denote the last result for sending data to ETC
    protected enum ExchangeState
    {
        Idle,

        // Has not been sent yet
        Sending,

        // Still waiting on the response
        Awaiting,

        // Write was ACKed
        Succeeded,

        // NACK returned
        Failed
    }

    public abstract void Start();

    public abstract void Stop();

    public abstract void Reconnect();

    protected abstract void SendBytes(byte[] data);

    public abstract void Reset();
}
