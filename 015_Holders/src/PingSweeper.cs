/*
 * Pings either a given list of addresses or a run of consecutive addresses, keeping a fixed number
 * of requests in flight by reusing a pool of Ping objects. Start resets the counters and sizes the
 * pool under a lock, then gives each pool member one address. Each completion reports a successful
 * reply through HostFound, hands its Ping the next address and raises SweepProgress. Completed
 * fires when every address has been answered, at once when there are none, or after Stop once the
 * last outstanding request returns. The counters and the pool are shared state guarded by
 * syncRoot, and the events are raised while that lock is held.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace Holders
{
    public sealed class PingSweeper
    {
        private bool stopping;
        private IPAddress startAddress;
        /// <summary>
        /// Number of addresses in the current sweep; SendNext stops handing out addresses once
        /// sentCount reaches it, and completion is judged against it.
        /// </summary>
        private int total;
        private int completedCount;
        /// <summary>
        /// Requests sent but not yet answered; Stop and DropBusyPool use it to tell whether a sweep
        /// is still running.
        /// </summary>
        private int outstanding;
        private int sentCount;
        /// <summary>
        /// In range mode, the next address to send as raw bytes, advanced in place after each send.
        /// </summary>
        private byte[] addressBytes;
        /// <summary>
        /// A non-null list selects list mode, where sentCount indexes into this list.
        /// </summary>
        private List<IPAddress> addressList;

        private List<Ping> pings = new List<Ping>();
        private object syncRoot = new object();

        public PingSweeper()
        {
        }

        public event EventHandler<ProgressEventArgs> SweepProgress;

        private void OnSweepProgress(int current, int count)
        {
            EventHandler<ProgressEventArgs> handler = SweepProgress;
            if (handler != null)
            {
                handler(this, new ProgressEventArgs(current, count, null));
            }
        }

        public event EventHandler<HostReplyEventArgs> HostFound;

        private void OnHostFound(IPAddress address, PingReply reply)
        {
            EventHandler<HostReplyEventArgs> handler = HostFound;
            if (handler != null)
            {
                handler(this, new HostReplyEventArgs(address, reply));
            }
        }

        public event EventHandler Completed;

        private void OnCompleted()
        {
            EventHandler handler = Completed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void Start(List<IPAddress> addresses, int concurrency)
        {
            lock (syncRoot)
            {
                stopping = false;

                completedCount = 0;
                sentCount = 0;
                total = addresses.Count;

                // If an earlier sweep still has requests in flight, its pool is discarded before a
                // fresh one is built, so late replies from the old sweep are not counted in the
                // new one.
                DropBusyPool();
                EnsurePoolSize(concurrency);
                addressList = addresses;
            }

            // Each pool member gets one address; with concurrency 5 and 2 addresses, three Ping
            // objects find sentCount already at total and send nothing.
            foreach (Ping ping in pings)
            {
                SendNext(ping);
            }

            // With no addresses no reply will ever arrive, so Completed has to be raised here.
            if (total == 0)
            {
                OnCompleted();
            }
        }

        public void Start(IPAddress firstAddress, int count, int concurrency)
        {
            lock (syncRoot)
            {
                stopping = false;

                completedCount = 0;
                sentCount = 0;
                addressList = null;
                startAddress = firstAddress;
                total = count;
                addressBytes = startAddress.GetAddressBytes();

                DropBusyPool();
                EnsurePoolSize(concurrency);
            }

            foreach (Ping ping in pings)
            {
                SendNext(ping);
            }

            if (total == 0)
            {
                OnCompleted();
            }
        }

        /// <summary>
        /// Trims surplus Ping objects from the end, unhooking and disposing each, then adds new
        /// hooked ones until the pool has exactly concurrency members.
        /// </summary>
        private void EnsurePoolSize(int concurrency)
        {
            while (pings.Count > concurrency)
            {
                pings[pings.Count - 1].PingCompleted -= new PingCompletedEventHandler(OnPingCompleted);

                pings[pings.Count - 1].Dispose();

                pings.RemoveAt(pings.Count - 1);
            }

            while (pings.Count < concurrency)
            {
                Ping ping = new Ping();
                ping.PingCompleted += new PingCompletedEventHandler(OnPingCompleted);
                pings.Add(ping);
            }
        }

        private void DropBusyPool()
        {
            if (outstanding == 0)
            {
                return;
            }

            // The busy objects are unhooked and dropped without waiting for their replies, and
            // outstanding is reset because those replies will no longer be counted.
            foreach (Ping ping in pings)
            {
                ping.PingCompleted -= new PingCompletedEventHandler(OnPingCompleted);
            }

            pings.Clear();
            outstanding = 0;
        }

        public void Stop()
        {
            lock (syncRoot)
            {
                // Stop only takes effect while requests are in flight; nothing more is sent, and
                // Completed fires when the last of them returns.
                if (outstanding != 0)
                {
                    stopping = true;
                }
            }
        }

        private void OnPingCompleted(object sender, PingCompletedEventArgs e)
        {
            Ping ping = (Ping)sender;
            IPAddress address = (IPAddress)e.UserState;
            lock (syncRoot)
            {
                // A reply from a Ping that is no longer in the pool belongs to an earlier sweep
                // and is ignored.
                if (!pings.Contains(ping))
                {
                    return;
                }

                // Only a reply with no error and status Success counts as a found host; timeouts
                // and failures just advance the sweep.
                if (e.Error == null)
                {
                    if (e.Reply.Status == IPStatus.Success)
                    {
                        OnHostFound(address, e.Reply);
                    }
                }

                // Next!!
                outstanding--;
                if (stopping && outstanding == 0)
                {
                    OnCompleted();
                    return;
                }
                // With 3 addresses and concurrency 2, the first reply sends the third address and
                // reports 1 of 3, the second has nothing left to send and reports 2 of 3, and the
                // third reports 3 of 3 and raises Completed.
                if (!stopping)
                {
                    // Send another...
                    SendNext(ping);
                    int completed = ++completedCount;
                    OnSweepProgress(completed, total);

                    if (completedCount == total)
                    {
                        OnCompleted();
                    }
                }
            }
        }

        private void SendNext(Ping ping)
        {
            lock (syncRoot)
            {
                if (stopping)
                {
                    return;
                }

                if (sentCount < total) // Only send if we need to...
                {
                    IPAddress address;
                    if (addressList != null)
                    {
                        address = addressList[sentCount];
                    }
                    else
                    {
                        address = new IPAddress(addressBytes);
                    }

                    // Waits up to 3000 ms; the address also goes in as user state so
                    // OnPingCompleted can read it back from e.UserState.
                    ping.SendAsync(address, 3000, address);
                    sentCount++;
                    outstanding++;
                    // The increment comes after the address object is built, so the current value
                    // is pinged and the next call gets the following one.
                    if (addressBytes != null)
                    {
                        IncrementAddress(addressBytes);
                    }
                }
            }
        }

        private void IncrementAddress(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[bytes.Length - 1 - i]++ != 255)
                {
                    return;
                }
            }
        }
    }
}
