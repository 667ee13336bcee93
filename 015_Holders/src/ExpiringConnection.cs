using IXLAVO.Util;
using System;

namespace Holders
{

    /// <summary>
    /// A class to wrap the time-expiry on the serial numbers of Integriti controllers.
    /// </summary>
    public sealed class ExpiringConnection
    {
        /// <summary>
        /// Gets the serial number of the controller entry.
        /// </summary>
        public string SerialNumber { get; private set; }
        /// <summary>
        /// Gets or sets the WELLEVIOConnection that would normally be spawned for this connection.
        /// </summary>
        public ControllerConnection3 WELLEVIOConnection { get; internal set; }
        /// <summary>
        /// Starting at MinValue means a new entry counts as expired until Touch is first called.
        /// </summary>
        private DateTime LastUpdate = DateTime.MinValue;
        private TimeSpan TimeoutAllowance;

        /// <summary>
        /// Create a new device entry using the provided component parts (all fields are required for correct
        /// operation).
        /// </summary>
        /// <param name="connection">The initial connection that this device came from.</param>
        /// <param name="timeout">The amount of idle-time that this device should be preserved for.</param>
        public ExpiringConnection(ControllerConnection3 connection, TimeSpan timeout)
        {
            if (connection == null) throw new ArgumentNullException(nameof(connection));
            // A zero or negative timeout makes the entry expire at once after every Touch.
            this.TimeoutAllowance = timeout;
            SerialNumber = connection.Controller.SerialNumber;
        }

        /// <summary>
        /// Check against the timestamp, and test if the timeout has expired.
        /// </summary>
        /// <returns>True if the entry has timed out.</returns>
        public bool IsExpired()
        {
            // Strictly greater than, so an entry idle for exactly the allowance is still live.
            // Example: timeout 30s, last touch 30s ago, not expired.
            return (DateTime.UtcNow - LastUpdate) > TimeoutAllowance;
        }

        /// <summary>
        /// Update the timestamp. 
        /// Set the timestamp to UTC on call.
        /// </summary>
        /// <returns>The pending count reported by the connection.</returns>
        public int Touch()
        {
            // The timestamp is set before the pending count is read, so a throw from the
            // connection still leaves the entry refreshed.
            LastUpdate = DateTime.UtcNow;
            // WELLEVIOConnection is never set by the constructor, so this needs it assigned first.
            return WELLEVIOConnection.GetPendingCount();
        }
    }
}
