/*
 * Shapes time zone data as a named table holding a list of zones, each a shared time window with
 * day flags plus its own and its table's IDs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    /// <summary>
    /// Tags the table type with QueueForSaltoSync under the label "time periods".
    /// </summary>
    [QueueForSaltoSync("time periods")]
    public class SaltoDBTimezoneTable
    {
        public SaltoDBTimezoneTable()
        {

        }

        public string TimezoneTableID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<SaltoDBTimezone> SaltoDBTimezoneList { get; set; }
    }

    public class SaltoDBTimezone : SaltoAbstractTimePeriod
    {
        /// <summary>
        /// These explicit names match the property names, so the element names stay fixed even if a
        /// property is renamed.
        /// </summary>
        [XmlElement(ElementName = "TimezoneID")]
        public string TimezoneID { get; set; }
        [XmlElement(ElementName = "TimezoneTableID")]
        public string TimezoneTableID { get; set; }
    }
}
