/*
 * Replaces a remote-capable object in an outgoing stream with an InterfaceProxyPlaceholder record.
 * Writing registers the object with the ClientSession to get a Guid handle. It then stores the
 * host type name, the names of its remote interfaces and that handle, and retypes the entry so the
 * reader builds a placeholder. Reading through this surrogate reads nothing from the stream and
 * returns null.
 */
namespace App.Networking {
    using IXLAVO.RPC.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    internal class InterfaceProxySurrogate : ISerializationSurrogate {

        // the session that registers the underlying host object we're marshaling
        private ClientSession m_session;

        public InterfaceProxySurrogate(ClientSession session) {
            m_session = session;
        }

        #region ISerializationSurrogate Members

        /// <summary>
        /// Keeps the assembly-qualified names of only those interfaces assignable to
        /// IRemoteInterface or IRemoteService, in the order given. For example, a host implementing
        /// IDisposable and one IRemoteInterface-derived interface yields a single name.
        /// </summary>
        private string[] GetSharedInterfaceNames(Type[] interfaces) {
            List<string> sharedNames =
                new List<string>();

            foreach (Type t in interfaces) {
                if (typeof(IRemoteInterface).IsAssignableFrom(t)
                    || typeof(IRemoteService).IsAssignableFrom(t)) {
                    sharedNames.Add(t.AssemblyQualifiedName);
                }
            }

            return sharedNames.ToArray();
        }

        // Method called to serialize a shared object.
        public void GetObjectData(object obj, SerializationInfo info,
            StreamingContext context) {


            // marshal a placeholder object through the interface proxy extensibility point
            // instead of the object itself

            Type tType = obj.GetType();
            // RegisterObject is called every time the object is written, and the returned handle
            // is what the reading side passes to its registry to find the object.
            Guid objectHandle = m_session.RegisterObject(obj);
            InterfaceProxyPlaceholder obj2 = new InterfaceProxyPlaceholder(tType.AssemblyQualifiedName, GetSharedInterfaceNames(tType.GetInterfaces()), objectHandle);

            // These three keys must match the ones ProxyPlaceholderSurrogate reads back.
            info.AddValue(StringTable.GetString(5371), obj2.HostTypeName);
            info.AddValue(StringTable.GetString(5396), obj2.SharedInterfaceNames);

            info.AddValue(StringTable.GetString(5431), obj2.HostObjectHandle);

            // Changing the recorded type makes the receiver instantiate InterfaceProxyPlaceholder
            // instead of the host type, so ProxyPlaceholderSelector can route the entry to
            // ProxyPlaceholderSurrogate.
            info.SetType(typeof(InterfaceProxyPlaceholder));

        }

        public Object SetObjectData(Object obj, SerializationInfo info,
                                    StreamingContext context, ISurrogateSelector selector)
            // while sucessfull de-serialization of an object will always end up calling
            // SetObjectData on the host object (deep in the formatter class, via SetObjectEnding
            // and FixupHandler), it is always possible to return a different object (such as
            // an interface proxy) from this operation
        {
            return null;
        }

        #endregion
    }
}
