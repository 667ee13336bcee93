namespace SaltoPlugin
{
    /// <summary>
    /// Persisted sync state: event read position plus maps from local record IDs to lock-system
    /// records.
    /// </summary>
    public class SaltoStateData
    {

        /// <summary>
        /// Stored as a property with a backing field so XML serialisation can read and write it.
        /// </summary>
        private long _LastRowVersion;
        /// <summary>
        /// Last extracted event row version.
        /// </summary>
        public long LastRowVersion { get { return _LastRowVersion; } set { _LastRowVersion = value; } }

        private int _LastEventID;
        /// <summary>
        /// Last extracted event ID.
        /// </summary>
        public int LastEventID { get { return _LastEventID; } set { _LastEventID = value; } }

        /// <summary>
        /// Integriti To Salto User Map
        /// </summary>
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoUserMap { get; set; }

        /// <summary>
        /// Integriti To Salto User Group Map
        /// </summary>
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoGroupMap { get; set; }

        /// <summary>
        /// Integriti To Salto Zone Map
        /// </summary>
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoZoneMap { get; set; }

        /// <summary>
        /// Integriti To Salto Door Map
        /// </summary>
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoDoorMap { get; set; }

        /// <summary>
        /// Integriti To Salto Timezone Table Map
        /// </summary>
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoTimezoneTableMap { get; set; }

        /// <summary>
        /// Integriti To Salto Timed Period Table Map
        /// </summary>
        public XmlDictionary<long, SaltoEntity> IntegritiToSaltoTimedPeriodTableMap { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public SaltoStateData()
        {
            // A fresh state starts event extraction from zero.
            LastRowVersion = 0;
            LastEventID = 0;
            // Every map is created empty so a newly created state never holds null maps.
            IntegritiToSaltoUserMap = new XmlDictionary<long, SaltoEntity>();
            IntegritiToSaltoGroupMap = new XmlDictionary<long, SaltoEntity>();
            IntegritiToSaltoZoneMap = new XmlDictionary<long, SaltoEntity>();
            IntegritiToSaltoDoorMap = new XmlDictionary<long, SaltoEntity>();
            IntegritiToSaltoTimezoneTableMap = new XmlDictionary<long, SaltoEntity>();
            IntegritiToSaltoTimedPeriodTableMap = new XmlDictionary<long, SaltoEntity>();
        }

    }

    /// <summary>
    /// A lock-system record referenced by a map entry; ID is the lock system's own identifier as
    /// text.
    /// </summary>
    public class SaltoEntity
    {
        private string _ID;
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private int _ControllerID;
        public int ControllerID
        {
            get { return _ControllerID; }
            set { _ControllerID = value; }
        }
        /// <summary>
        /// Parameterless constructor needed for XML deserialisation; ID and Name start empty, not
        /// null, and ControllerID starts at 0.
        /// </summary>
        public SaltoEntity()
        {
            ID = "";
            Name = "";
        }
        public SaltoEntity(string id, string name)
        {
            ID = id;
            Name = name;
        }
    }
}
