/*
 * Stream serializer for a ClientSession. Outgoing graphs go through a formatter whose selector
 * chain includes InterfaceProxySelector, so remote-interface objects leave as placeholders, while
 * incoming streams use a separate formatter.
 */
namespace App.Networking {
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    internal class InterfaceSerializer : IStreamSerializer {

        //--------------------------------------
        private ClientSession m_session;


        // a special surrogate selector to use when proxying remote interface objects
        private InterfaceProxySelector m_proxySelector;

        private IFormatter m_serializeFormatter;
        private IFormatter m_deserializeFormatter;

        #region IStreamSerializer Members

        public InterfaceSerializer(ClientSession session) {
            m_session = session;

            m_proxySelector = new InterfaceProxySelector(session);

            m_serializeFormatter = new SurrogateFormatter();
            m_deserializeFormatter = new SurrogateFormatter();


            // If the new formatter has no selector, the proxy selector becomes the serializer's
            // only selector and the deserializer is left as created. Otherwise the proxy selector
            // is chained onto the serializer's existing selector and a DictionarySurrogateSelector
            // onto the deserializer's.
            if (m_serializeFormatter.SurrogateSelector == null) {
                m_serializeFormatter.SurrogateSelector = m_proxySelector;
            } else {
                m_serializeFormatter.SurrogateSelector.ChainSelector(m_proxySelector);
                m_deserializeFormatter.SurrogateSelector.ChainSelector(new DictionarySurrogateSelector());
            }


        }

        public Object Deserialize(Stream stream) {
            return this.m_deserializeFormatter.Deserialize(stream);
        }

        public void Serialize(Stream stream, object graph) {
            this.m_serializeFormatter.Serialize(stream, graph);
        }

        #endregion
    }
}
