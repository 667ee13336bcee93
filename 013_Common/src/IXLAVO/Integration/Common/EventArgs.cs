using System;

namespace IXLAVO.Integration.Common {

    /// <summary>
    /// EventArgs with Data value
    /// </summary>
    public class EventArgs<T> : EventArgs {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="data">
        /// The event data
        /// </param>
        public EventArgs(T data) {
            // Stored as given; the class never copies or checks the value, so a null reference
            // type is kept as null.
            Data = data;
        }

        /// <summary>
        /// Event data
        /// </summary>
        public T Data { get; private set; }
    }
}
