/*
 * Base row type, serialized as Row, holding an EncoderID, an integer Type and an IPAddress string.
 * SaltoDatasetRowsResponse accepts only SaltoRow or classes derived from it as its row type.
 */
using System;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    [XmlType("Row")]
    public partial class SaltoRow
    {
        private string _EncoderID;
        private int _Type;
        private string _IPAddress;

        public SaltoRow()
        {
        }

        public string EncoderID
        {
            get { return _EncoderID; }
            set { _EncoderID = value; }
        }

        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }
    }
}
