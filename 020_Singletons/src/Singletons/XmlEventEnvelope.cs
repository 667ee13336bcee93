using System.Xml;

namespace Singletons
{   /// <summary>
    /// Wraps an XmlNode together with the name of its expected root element.
    /// </summary>
    public class XmlEventEnvelope
    {
        XmlNode _xmlEvent;
        string _rootName;
        /// <summary>
        /// Neither setter checks that the node's root element matches RootName. Callers must keep
        /// the two consistent.
        /// </summary>
        public XmlNode XmlEvent { get => _xmlEvent; set => _xmlEvent = value; }
        public string RootName { get => _rootName; set => _rootName = value; }
    }
}
