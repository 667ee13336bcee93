/*
 * Surrogate selector for the receiving side. It matches exactly the InterfaceProxyPlaceholder type
 * and answers with a ProxyPlaceholderSurrogate bound to the registry, while every other type goes
 * down the chain via ReadOnlySurrogateSelector.
 */
namespace App.Networking {
    using IXLAVO.RPC.Serialization;
    using System;
    using System.Runtime.Serialization;

    internal class ProxyPlaceholderSelector : ReadOnlySurrogateSelector {

        private ObjectRegistry m_registry;

        public ProxyPlaceholderSelector(ObjectRegistry registry) {
            m_registry = registry;
        }

        public override ISerializationSurrogate GetSurrogate(Type type,
            StreamingContext context, out ISurrogateSelector selector) {
            if (type == null) {
                throw new ArgumentNullException(StringTable.GetString(5275));
            }

            // This is set before the type check so the out parameter is assigned on the match
            // path; the base call overwrites it otherwise.
            selector = this;

            // Surrogate for this type
            if (type == typeof(InterfaceProxyPlaceholder)) {
                return new ProxyPlaceholderSurrogate(m_registry);
            }

            return base.GetSurrogate(type, context, out selector);
        }
    }
}
