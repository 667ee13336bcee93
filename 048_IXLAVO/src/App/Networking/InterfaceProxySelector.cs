/*
 * Surrogate selector for the sending side. Types that implement IRemoteInterface or IRemoteService
 * get an InterfaceProxySurrogate bound to this session, and every other type is passed down the
 * chain through ReadOnlySurrogateSelector.
 */
namespace App.Networking {
    using System;
    using System.Runtime.Serialization;

    internal class InterfaceProxySelector : ReadOnlySurrogateSelector {
        private ClientSession m_session;

        internal InterfaceProxySelector(ClientSession session) {
            m_session = session;
        }
        public override ISerializationSurrogate GetSurrogate(Type type,
            StreamingContext context, out ISurrogateSelector selector) {
            if (type == null) {
                throw new ArgumentNullException(StringTable.GetString(5275));
            }

            selector = this;

            // IsAssignableFrom also matches the two interfaces themselves, and a new surrogate is
            // built on every lookup.
            if (typeof(IRemoteInterface).IsAssignableFrom(type) || 
                typeof(IRemoteService).IsAssignableFrom(type)) {
                return new InterfaceProxySurrogate(m_session);
            }

            return base.GetSurrogate(type, context, out selector);
        }
    }
}
