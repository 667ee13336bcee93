/*
 * Data record that stands in for a remote-capable object in a serialized stream. It holds the
 * host's assembly-qualified type name, the names of its remote interfaces and the Guid handle
 * under which the sending session registered it. The setters let ProxyPlaceholderSurrogate fill an
 * instance that the formatter created without running this constructor.
 */
using System;

namespace IXLAVO.RPC.Serialization {
    // this is a replacement object during serialization  for an interface-derived object that is netref'ed
    [Serializable]
    internal class InterfaceProxyPlaceholder {
        private string m_strHostTypeName;
        private string[] m_sharedInterfaceNames;
        private Guid m_hostObjectHandle;
        public InterfaceProxyPlaceholder(string strHostTypeName, string[] sharedInterfaceNames, Guid hostObjectHandle) {
            this.m_strHostTypeName = strHostTypeName;
            this.m_sharedInterfaceNames = sharedInterfaceNames;
            this.m_hostObjectHandle = hostObjectHandle;
        }
        public string HostTypeName {
            get {
                return this.m_strHostTypeName;
            }
            set {
                this.m_strHostTypeName = value;
            }
        }
        public string[] SharedInterfaceNames {
            get {
                return this.m_sharedInterfaceNames;
            }
            set {
                this.m_sharedInterfaceNames = value;
            }
        }
        public Guid HostObjectHandle {
            get {
                return this.m_hostObjectHandle;
            }
            set {
                this.m_hostObjectHandle = value;
            }
        }

    }
}
