using System;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public partial class SaltoGenericDeviceData
    {
        /// <summary>The magic-key system related to this device (runtime only, set when the connection starts).</summary>
        [XmlIgnore]
        public Guid CardDataCodecId { get; set; }
    }
}
