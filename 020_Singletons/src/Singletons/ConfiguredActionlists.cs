/*
 * XML-serializable list of action list entities built on ConfiguredEntities; XmlSerializer uses
 * the parameterless constructor to create it.
 */
using IXLAVO.Integriti.ServerCommon.Communication.SmartPhoneXMLObjects;
using System.Collections.Generic;

namespace Singletons
{
    [System.Xml.Serialization.XmlType("ConfiguredActionlists")]
    public class ConfiguredActionlists : ConfiguredEntities
    {
        public ConfiguredActionlists()
        {

        }
        public ConfiguredActionlists(List<object> entities) : base(entities) { }
    }
}
