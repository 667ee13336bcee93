/*
 * Pairs an instance Guid with an event name as a value-equality key, so two keys with the same
 * handle and name match in hashed collections. The event name is dereferenced by Equals and
 * GetHashCode, so keys are expected to carry a non-null name.
 */
using System;

namespace Support
{
    sealed class EventKey
    {
        private readonly Guid _instanceHandle;
        private readonly string _strEventName;

        public EventKey(Guid instanceHandle, string strEventName)
        {
            _instanceHandle = instanceHandle;
            _strEventName= strEventName;
        }

        public Guid InstanceHandle { get { return _instanceHandle; } }

        public string EventName { get { return _strEventName; } }

        public override bool Equals(object obj)
        {
            // base.Equals here is reference equality, so comparing a key with itself returns
            // early.
            if (base.Equals(obj))
                return true;

            if (!(obj is EventKey))
                return false;

            var eventInstance = obj as EventKey;

            return this.InstanceHandle.Equals(eventInstance.InstanceHandle) && this.EventName.Equals(eventInstance.EventName);
        }

        public override int GetHashCode()
        {
            // XOR of the two hashes; keys that are equal always produce the same hash.
            return this.InstanceHandle.GetHashCode() ^ this.EventName.GetHashCode();
        }

        public override string ToString()
        {
            // Gives the full type name, then the handle, then the event name, separated by dots.
            return String.Format("{0}.{1}.{2}", typeof(EventKey).FullName, this.InstanceHandle, this.EventName);
        }
    }
}
