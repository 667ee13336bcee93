/*
 * Keeps one ExpiringConnection per controller serial number and runs a background thread that
 * checks them roughly every quarter second, calling Touch on each entry whose IsExpired reports
 * true. The dictionary is shared by Register, Unregister and that thread, so every access goes
 * through one lock object. The static constructor builds the dictionary and starts the thread the
 * first time the class is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using IXLAVO.Logging;
using IXLAVO.Skytunnel.Common;


namespace Holders
{
    public static class CacheCleaner
    {
        static Thread _thread;

        static Dictionary<string, ExpiringConnection> _insecurePacketHistory;
        static object _insecurePacketHistoryLock;
        static CacheCleaner()
        {
            _insecurePacketHistory = new Dictionary<string, ExpiringConnection>();
            _insecurePacketHistoryLock = new object();


            _thread = new Thread(PacketCleanUpThreadDelegate);
            _thread.IsBackground = true;
            _thread.Name = StringResources.GetString(7581);
            _thread.Start();
        }

        public static void Register(ControllerConnection3 connection)
        {
            // The expiry window is the controller's heartbeat timeout, so a HeartbeatTimeoutMSecs
            // of 5000 gives a five second window.
            var val = new ExpiringConnection(connection, TimeSpan.FromMilliseconds(connection.Controller.HeartbeatTimeoutMSecs));

            lock (_insecurePacketHistoryLock)
            {
                // Assigning through the indexer replaces any earlier entry for the same serial
                // number, so the newest connection wins.
                _insecurePacketHistory[connection.Controller.SerialNumber] = val;
            }
        }

        internal static void Unregister(ControllerConnection3 connection)
        {
            lock (_insecurePacketHistoryLock)
            {
                ExpiringConnection existing;
                if (_insecurePacketHistory.TryGetValue(connection.Controller.SerialNumber, out existing))
                {
                    // Reference comparison: an older connection that unregisters after a newer one
                    // took its serial number leaves the newer entry in place.
                    if ((object)existing.WELLEVIOConnection == (object)connection)
                        _insecurePacketHistory.Remove(connection.Controller.SerialNumber);
                }
            }
        }

        static void PacketCleanUpThreadDelegate()
        {
            while (true)
            {
                // The catch keeps the loop alive after an error, but it also skips the sleep, so
                // the next pass starts at once.
                try
                {
                    CheckThatReceivedPacketHistoyHasNoExpiredPackets();
                    Thread.Sleep(250); //every 1/4 of a second
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.ERROR, e, StringResources.GetString(7219));
                }
            }
        }

        static void CheckThatReceivedPacketHistoyHasNoExpiredPackets()
        {
            List<ExpiringConnection> list;
            lock (_insecurePacketHistoryLock)
            {
                // ToList copies the expired entries while the lock is held, so the Touch calls
                // below run without blocking Register or Unregister.
                list = _insecurePacketHistory.Values.Where(c => c.IsExpired()).ToList();
            }

            foreach (var itm in list)
            {
                // Each entry has its own try block, so one failing Touch does not stop the others.
                try
                {
                    var count = itm.Touch();
                    // Touch returns a count, and a warning is logged only once it goes above 10.
                    if (count > 10)
                        Log.Write(LogLevel.WARN, StringResources.GetString(7286), itm.SerialNumber, count);
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.INFO, e, StringResources.GetString(7478), itm.SerialNumber);
                }
            }
        }

    }
}
