/*
 * XML-serializable list of paction entities built on ConfiguredEntities; XmlSerializer uses the
 * parameterless constructor to create it.
 */
using IXLAVO.Integriti.ServerCommon.Communication.SmartPhoneXMLObjects;
using System.Collections.Generic;

namespace Singletons
{
    [System.Xml.Serialization.XmlType("ConfiguredPactions")]
   public class ConfiguredPactions : ConfiguredEntities
    {
        public ConfiguredPactions()
        {

        }
        public ConfiguredPactions(List<object> entities) : base(entities) { }
    }
}
