using IXLAVO.ORM;
using System;
using System.Collections.Generic;

namespace Scheduling
{
    /// <summary>
    /// Thread-safe store of values keyed by the id of a <see cref="Message"/>.
    /// </summary>
    public sealed class MessageRegistry
    {
        /// <summary>
        /// The lock object used to protect the <see cref="triggerReferences"/> dictionary.
        /// </summary>
        private object _lockObject = new object();

        /// <summary>
        /// Values stored by message id.
        /// </summary>
        private Dictionary<Guid, object> triggerReferences = new Dictionary<Guid, object>();

        /// <summary>
        /// Add a message to the table with no value.
        /// </summary>
        /// <param name="msg"></param>
        public void Register(Message msg)
        {
            lock (_lockObject)
            {
                // Registering again resets any stored value to null.
                triggerReferences[msg.ID] = null;
            }
        }

        /// <summary>
        /// Checks for a <see cref="Message"/> in the table.
        /// </summary>
        /// <param name="msg"></param>
        public void IsRegistered(Message msg)
        {
            // The result of the lookup is discarded, so this call reports nothing to the caller.
            lock (_lockObject)
            {
                triggerReferences.ContainsKey(msg.ID);
            }
        }

        /// <summary>
        /// Unknown messages are ignored, so a value can only be stored after Register.
        /// </summary>
        public void Update(Message msg, object data)
        {
            lock (_lockObject)
            {
                if (triggerReferences.ContainsKey(msg.ID))
                {
                    triggerReferences[msg.ID] = data;
                }
            }
        }

        /// <summary>
        /// Returns null both for an unknown message and for one registered without a value.
        /// </summary>
        public object Get(Message msg)
        {
            lock (_lockObject)
            {
                if (triggerReferences.ContainsKey(msg.ID))
                {
                    return triggerReferences[msg.ID];
                }
            }

            return null;
        }
    }
}
