/*
 * Holds one door record for XML exchange. XmlSerializer writes the raw int and string properties,
 * while the XmlIgnore-marked properties are typed views over the same backing fields, so changing
 * either side changes the other. The enum and bool views only cast or compare, so no value is
 * checked on the way in or out.
 */
using System;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects.Doors;

namespace SaltoPlugin
{
    [QueueForSaltoSync("doors")]
    public class SaltoDBDoor : SaltoParamsClass
    {
        private string _ExtDoorID;
        private string _Name;
        private string _Description;
        private int _OpeningMode;
        private int _OpenTime;
        private int _OpenTimeADA;
        private int _TimedPeriodsTableID;
        private int _AutomaticChangesTableID;
        private string _KeypadCode;
        private int _AuditOnKeys;
        private int _AntipassbackEnabled;
        private int _OutwardAntipassback;

        public SaltoDBDoor()
        {
        }

        public string ExtDoorID
        {
            get { return _ExtDoorID; }
            set { _ExtDoorID = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public int OpeningMode
        {
            get { return _OpeningMode; }
            set { _OpeningMode = value; }
        }

        public int OpenTime
        {
            get { return _OpenTime; }
            set { _OpenTime = value; }
        }

        public int OpenTimeADA
        {
            get { return _OpenTimeADA; }
            set { _OpenTimeADA = value; }
        }

        public int TimedPeriodsTableID
        {
            get { return _TimedPeriodsTableID; }
            set { _TimedPeriodsTableID = value; }
        }

        public int AutomaticChangesTableID
        {
            get { return _AutomaticChangesTableID; }
            set { _AutomaticChangesTableID = value; }
        }

        public string KeypadCode
        {
            get { return _KeypadCode; }
            set { _KeypadCode = value; }
        }

        public int AuditOnKeys
        {
            get { return _AuditOnKeys; }
            set { _AuditOnKeys = value; }
        }

        public int AntipassbackEnabled
        {
            get { return _AntipassbackEnabled; }
            set { _AntipassbackEnabled = value; }
        }

        public int OutwardAntipassback
        {
            get { return _OutwardAntipassback; }
            set { _OutwardAntipassback = value; }
        }

        [XmlIgnore()]
        public SaltoDoorOpenMode OpeningModeEnum
        {
            // The cast keeps any integer, so a value with no matching SaltoDoorOpenMode member
            // still reads back unchanged rather than failing.
            get { return (SaltoDoorOpenMode) this.OpeningMode; }
            set { this.OpeningMode = (int) value; }
        }

        [XmlIgnore()]
        public TimeSpan OpenTimeSpan
        {
            get { return TimeSpan.FromSeconds(OpenTime); }
            // OpenTime is stored in whole seconds, and the setter truncates toward zero, so 2.9
            // seconds stores 2 and reads back as 2 seconds.
            set { OpenTime = (int) value.TotalSeconds; }
        }

        [XmlIgnore()]
        public TimeSpan OpenTimeADASpan
        {
            get { return TimeSpan.FromSeconds(OpenTimeADA); }
            // The same whole-second rule as OpenTimeSpan, applied to the separate OpenTimeADA
            // field.
            set { OpenTimeADA = (int) value.TotalSeconds; }
        }

        [XmlIgnore()]
        public bool AuditOnKeysBool
        {
            // Only exactly 1 reads as true, so a stored 2 or -1 reads false, while the setter
            // writes only 0 or 1.
            get { return AuditOnKeys == 1; }
            set { this.AuditOnKeys = value ? 1 : 0; }
        }

        [XmlIgnore()]
        public bool AntipassbackEnabledBool
        {
            // The same 0/1 mapping as AuditOnKeysBool: any stored value other than 1 reads as
            // false.
            get { return AntipassbackEnabled == 1; }
            set { this.AntipassbackEnabled = value ? 1 : 0; }
        }

        [XmlIgnore()]
        public SaltoAntipassbackDirection OutwardAntipassbackEnum
        {
            // Like OpeningModeEnum, this is a plain cast in each direction with no range check.
            get { return (SaltoAntipassbackDirection) this.OutwardAntipassback; }
            set { this.OutwardAntipassback = (int) value; }
        }
    }
}
