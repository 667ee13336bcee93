/*
 * Reports the outcome of an action on one door as a DoorID, an integer ErrorCode and an
 * ErrorMessage. XmlType names it OnlineDoorActionResult, the item type inside the
 * OnlineDoorActionResultList array of SaltoOnlineDoorActionResultList.
 */
using System.Xml.Serialization;

namespace SaltoPlugin
{
    [XmlType("OnlineDoorActionResult")]
    public class SaltoOnlineDoorActionResult
    {
        private string _DoorID;
        private int _ErrorCode;
        private string _ErrorMessage;

        public SaltoOnlineDoorActionResult()
        {
        }

        public string DoorID
        {
            get { return _DoorID; }
            set { _DoorID = value; }
        }

        public int ErrorCode
        {
            get { return _ErrorCode; }
            set { _ErrorCode = value; }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }
    }
}
