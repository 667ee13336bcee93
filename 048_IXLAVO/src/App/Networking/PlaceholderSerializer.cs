/*
 * Stream serializer backed by an ObjectRegistry that reads what InterfaceSerializer writes. Its
 * deserialize formatter routes InterfaceProxyPlaceholder entries to ProxyPlaceholderSurrogate,
 * which turns them into local objects taken from the registry. The serialize formatter gets no
 * extra selector here and writes graphs as the formatter itself does.
 */
namespace App.Networking {
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    internal class PlaceholderSerializer : IStreamSerializer {

        //--------------------------------------
        private ObjectRegistry m_registry;

        // special surrogate selector forr creating interface proxy records
        private ProxyPlaceholderSelector m_placeholderSelector;

        private IFormatter m_serializeFormatter;
        private IFormatter m_deserializeFormatter;


        #region IStreamSerializer Members

        public PlaceholderSerializer(ObjectRegistry registry) {
            m_registry = registry;
            m_placeholderSelector = new ProxyPlaceholderSelector(m_registry);

            m_serializeFormatter = new SurrogateFormatter();
            m_deserializeFormatter = new SurrogateFormatter();


            // Without an existing selector, the placeholder selector is installed alone. Otherwise
            // it and a DictionarySurrogateSelector are both chained onto the deserializer's
            // existing selector.
            if (m_deserializeFormatter.SurrogateSelector == null) {
                m_deserializeFormatter.SurrogateSelector = this.m_placeholderSelector;
            } else {
                m_deserializeFormatter.SurrogateSelector.ChainSelector(this.m_placeholderSelector);
                m_deserializeFormatter.SurrogateSelector.ChainSelector(new DictionarySurrogateSelector());
            }

        }

        public Object Deserialize(Stream stream) {
            return this.m_deserializeFormatter.Deserialize(stream);
        }

        public void Serialize(Stream stream, object graph) {
            m_serializeFormatter.Serialize(stream, graph);
        }

        #endregion
    }
}
