/*
 * Serves as a value key that pairs an instance Guid with an event name. Two keys built from the
 * same handle and name are equal and hash alike, so they can be used in dictionaries and sets.
 * ToString formats both parts with the type name through a string table entry.
 */
using System;
using System.Text;

namespace App.Networking
{
    internal class EventKey
    {
        #region Class Data

        /// <summary>
        /// The instance handle.
        /// </summary>
        private readonly Guid instanceHandle;

        /// <summary>
        /// The event name.
        /// </summary>
        private readonly string eventName;
        #endregion
        #region Properties

        /// <summary>
        /// Gets the instance handle.
        /// </summary>
        /// <value>
        /// The instance handle.
        /// </value>
        public Guid InstanceHandle => instanceHandle;

        /// <summary>
        /// Gets the name of the event.
        /// </summary>
        /// <value>
        /// The name of the event.
        /// </value>
        public string EventName => eventName;
        #endregion
        #region Canonical Methods

        public EventKey(Guid handle, string name)
        {
            instanceHandle = handle;
            eventName = name;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // This checks reference equality first, which returns early when a key is compared
            // with itself.
            if (base.Equals(obj))
            {
                return true;
            }

            // Null and objects of other types fail here.
            if (!(obj is EventKey))
            {
                return false;
            }

            var rpcEvent = obj as EventKey;
            // The name is compared with string.Equals, which is ordinal and case-sensitive.
            return InstanceHandle.Equals(rpcEvent.InstanceHandle) && EventName.Equals(rpcEvent.EventName);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // XOR of the two component hashes keeps keys that are equal under Equals at the same
            // hash code.
            return InstanceHandle.GetHashCode() ^ EventName.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The format string comes from the string table, with the type's full name, the handle
            // and the event name as its arguments.
            return string.Format(StringTable.GetString(3883), typeof(EventKey).FullName, InstanceHandle, EventName);
        }
        #endregion
    }
}
