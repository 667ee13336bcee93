/*
 * Empty base that satisfies the SaltoRequestCall constraint for every parameter type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoRequestParamsClass
    {
        public SaltoRequestParamsClass()
        {
        }
    }

    public class SaltoExtUserIDListRequest : SaltoRequestParamsClass
    {
        public SaltoExtUserIDListRequest() : base() { }

        /// <summary>
        /// The list serializes inside an element named ExtUserID.
        /// </summary>
        [XmlArray("ExtUserID")]
        public List<string> ExtUserIDs { get; set; }
    }
}
