/*
 * Response record for a mobile key assignment that carries one string, ExtUserID, on top of its
 * SaltoParamsClass base.
 */
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoAssignMobileKeyResponse : SaltoParamsClass
    {
        private string _ExtUserID;

        public SaltoAssignMobileKeyResponse()
        {
        }

        public string ExtUserID
        {
            get { return _ExtUserID; }
            set { _ExtUserID = value; }
        }
    }
}
