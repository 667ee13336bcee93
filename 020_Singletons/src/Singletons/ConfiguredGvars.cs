/*
 * XML-serializable list of gvar entities built on ConfiguredEntities; XmlSerializer uses the
 * parameterless constructor to create it.
 */
using IXLAVO.Integriti.ServerCommon.Communication.SmartPhoneXMLObjects;
using System.Collections.Generic;

namespace Singletons
{
    [System.Xml.Serialization.XmlType("ConfiguredGvars")]
   public class ConfiguredGvars : ConfiguredEntities
    {
        public ConfiguredGvars()
        {

        }
        public ConfiguredGvars(List<object> entities) : base(entities) { }
    }

}
