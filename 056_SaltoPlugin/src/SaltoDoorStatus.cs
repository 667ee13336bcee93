/*
 * Holds one door's status as a DoorID plus four raw integer codes, with no mapping to meanings.
 * SaltoOnlineDoorStatus adds no members; its XmlType attribute only renames the type to
 * OnlineDoorStatus in XML, and that is the item type SaltoOnlineDoorStatusList carries.
 */
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoDoorStatus
    {
        private string _DoorID;
        private int _CommStatus;
        private int _DoorStatus;
        private int _BatteryStatus;
        private int _TamperStatus;

        public SaltoDoorStatus()
        {
        }

        public string DoorID
        {
            get { return _DoorID; }
            set { _DoorID = value; }
        }

        public int CommStatus
        {
            get { return _CommStatus; }
            set { _CommStatus = value; }
        }

        public int DoorStatus
        {
            get { return _DoorStatus; }
            set { _DoorStatus = value; }
        }

        public int BatteryStatus
        {
            get { return _BatteryStatus; }
            set { _BatteryStatus = value; }
        }

        public int TamperStatus
        {
            get { return _TamperStatus; }
            set { _TamperStatus = value; }
        }
    }

    [XmlType("OnlineDoorStatus")]
    public class SaltoOnlineDoorStatus : SaltoDoorStatus
    {
        public SaltoOnlineDoorStatus()
        {
        }
    }
}
