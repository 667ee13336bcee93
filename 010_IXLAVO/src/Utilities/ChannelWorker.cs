/*
 * Drives a ChannelBase from a background thread and registers itself as the channel's handler. It
 * repeatedly peeks the next queued packet, sends it, and dequeues it only after an ACK, so failed
 * packets stay queued and are retried. When nothing is queued, it reconnects a timed-out channel.
 * Three failures in a row, or any exception, also force a reconnect, and each send result is
 * reported through RaiseChanged.
 */
using System;
using System.Threading;
using IXLAVO.Logging;

namespace Utilities;

public class ChannelWorker : NotifyingBase, IDeviceControl
{
    private readonly ChannelBase channel;

    private volatile bool stopRequested;

    private Thread keepAliveThread;

    public ChannelWorker(ChannelBase channelBase)
    {
        channel = channelBase;
        // ProcessByte in the channel calls back into this object's handler methods.
        channel.Handler = this;
    }

    public override void Start()
    {
        channel.Start();
        keepAliveThread = new Thread(KeepAlive)
        {
            Name = "EtcEos Connection Keep-alive",
            IsBackground = true
        };
        stopRequested = false;
        keepAliveThread.Start();
    }

    public override void Stop()
    {
        channel.Stop();
        stopRequested = true;
        // Skipping the join when Stop runs on the keep-alive thread itself avoids waiting on its
        // own exit.
        if (keepAliveThread != null && keepAliveThread != Thread.CurrentThread) keepAliveThread.Join();
    }

    /// <summary>
    ///     Timer loop to maintain connection
    /// </summary>
    private void KeepAlive()
    {
        var failures = 0;

        while (!stopRequested)
            try
            {
                if (!subscribers.TryPeek(out var packet, 1000))
                {
                    // Not connected try to reconnect
                    if (channel.IsTimedOut) channel.Reconnect();
                    continue;
                }

                var result = channel.Send(packet.Payload);
                // Send returns 0, the default Priority, only when the exchange ended in an ACK.
                if (result == default(Priority))
                {
                    // Delivered, remove the message from the queue
                    subscribers.Dequeue();
                    failures = 0;
                }
                else if (++failures >= 3)
                {
                    // too many failures, something could be wrong
                    channel.Reconnect();
                    failures = 0;
                }

                RaiseChanged(packet, result);
            }
            catch (Exception t)
            {
                Log.WriteException(LogLevel.Warning, t, "Exception while maintaining connection");
                channel.Reconnect();
            }
    }

    public bool IsConnected()
    {
        // A sync byte from the server, received while not sending, lands here and resets the
        // channel.
        channel.Reset();
        return true;
    }

    public void Connect()
    {
    }

    public void Disconnect()
    {
    }

    public void Reset()
    {
    }

    public void Flush()
    {
    }

    public void SendByte(byte data)
    {
    }
}
