/*
 * Wraps a list of SaltoOnlineDoorStatus items, which XmlSerializer writes under an
 * OnlineDoorStatusList element instead of the property name StatusList.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoOnlineDoorStatusList : SaltoParamsClass
    {
        private List<SaltoOnlineDoorStatus> _StatusList;

        public SaltoOnlineDoorStatusList()
        {
        }

        [XmlArray("OnlineDoorStatusList")]
        public List<SaltoOnlineDoorStatus> StatusList
        {
            get { return _StatusList; }
            set { _StatusList = value; }
        }

    }
}
