/*
 * Turns an incoming placeholder record into a local object. It refills the uninitialized
 * InterfaceProxyPlaceholder from the stream, resolves the listed interface names to types, and
 * asks the ObjectRegistry for the object tied to the handle, which is returned in the
 * placeholder's place. Writing through this surrogate always throws.
 */
namespace App.Networking {
    using IXLAVO.RPC.Serialization;
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    internal class ProxyPlaceholderSurrogate : ISerializationSurrogate {

        // the registry that creates a local proxy in this connection context
        private ObjectRegistry m_registry;
        public ProxyPlaceholderSurrogate(ObjectRegistry registry) {
            m_registry = registry;
        }
        public void GetObjectData(object obj, SerializationInfo info,
                                    StreamingContext context) {
            throw new Exception(StringTable.GetString(5284));
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context,
                                      ISurrogateSelector selector) {


            InterfaceProxyPlaceholder p = (InterfaceProxyPlaceholder)obj;

            p.HostTypeName = info.GetString(StringTable.GetString(5371));
            // Names starting with a given prefix are dropped before resolution. For example, two
            // names of which the first has the prefix leave a one-element array.
            p.SharedInterfaceNames = ((string[])info.GetValue(StringTable.GetString(5396), typeof(string[]))).Where(interfaceName => !interfaceName.StartsWith(StringTable.GetString(7903))).ToArray();
            p.HostObjectHandle = (Guid)info.GetValue(StringTable.GetString(5431), typeof(Guid));

            Type[] arrInterfaces = new Type[p.SharedInterfaceNames.Length];
            for (int i = 0; i < arrInterfaces.Length; i++) {
                // Type.GetType returns null for a name it cannot resolve, so an entry of
                // arrInterfaces may be null when it reaches GetOrCreate.
                arrInterfaces[i] = Type.GetType(p.SharedInterfaceNames[i]);
            }


            return m_registry.GetOrCreate(p.HostTypeName, arrInterfaces, p.HostObjectHandle);
        }
    }
}
