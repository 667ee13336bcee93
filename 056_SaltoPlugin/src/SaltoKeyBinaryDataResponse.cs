/*
 * Response that links an ExtUserID to a nested SaltoMobilePhoneBinaryData object, which
 * XmlSerializer writes as a child element. The nested object keeps an integer DataType code beside
 * BinaryData, a plain string that these classes store and return unchanged without checking or
 * converting. MobilePhoneBinaryData is null until assigned.
 */
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoKeyBinaryDataResponse : SaltoParamsClass
    {
        private string _ExtUserID;
        private SaltoMobilePhoneBinaryData _MobilePhoneBinaryData;

        public SaltoKeyBinaryDataResponse()
        {
        }

        public string ExtUserID
        {
            get { return _ExtUserID; }
            set { _ExtUserID = value; }
        }

        public SaltoMobilePhoneBinaryData MobilePhoneBinaryData
        {
            get { return _MobilePhoneBinaryData; }
            set { _MobilePhoneBinaryData = value; }
        }
    }

    public class SaltoMobilePhoneBinaryData
    {
        private int _DataType;
        private string _BinaryData;

        public SaltoMobilePhoneBinaryData()
        {
        }

        public int DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        public string BinaryData
        {
            get { return _BinaryData; }
            set { _BinaryData = value; }
        }
    }
}
