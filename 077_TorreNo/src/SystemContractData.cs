/*
 * Defines containers for device configuration and sync state. DormakabaSystemData seeds its device
 * data with a single time zone conversion and creates empty client, stream and gateway lookups.
 * DormakabaStateData starts each of its controller, door, user and time profile maps empty. The
 * remaining classes are plain records stored as values in those maps. Both container constructors
 * create only the outermost maps, so nested dictionaries, lists and sets must be created by the
 * code that adds an outer key.
 */
using IXLAVO.Integration.Util;
using System;
using System.Collections.Generic;


namespace TorreNo
{
	/// <summary>
	/// Unlike DormakabaStateData, its constructor also fills DeviceData with content rather than
	/// leaving it empty.
	/// </summary>
	public class DormakabaSystemData
	{
		public DormakabaSystemData()
		{
			DormakabaDeviceData deviceData = new DormakabaDeviceData();
			List<DormakabaTimeZoneConversion> list = new List<DormakabaTimeZoneConversion>();
			DormakabaTimeZoneConversion dormakabaTimeZoneConversion = new DormakabaTimeZoneConversion();
			// The conversion pairs the machine's local zone, read when the constructor runs, with
			// a fixed zone id string, so a different host gets a different pairing against the
			// same target.
			dormakabaTimeZoneConversion.IntegritiTimeZone = TimeZoneInfo.Local;
			dormakabaTimeZoneConversion.DormakabaTimeZone = "AUS Eastern Standard Time";
			list.Add(dormakabaTimeZoneConversion);
			deviceData.TimeZoneMap = list;
			// The device data is flagged as loaded straight away, even though only this hard-coded
			// time zone list has been set on it.
			deviceData.IsLoaded = true;

			this.DeviceData = deviceData;
			// Clients and streams are keyed by object, so lookups depend on the key type's own
			// equality; gateways instead use string keys.
			this.KnownClients = new XmlDictionary<object, string>();
			this.KnownStreams = new XmlDictionary<object, string>();
			this.KnownGateways = new XmlDictionary<string, DormakabaGatewayInfo>();
		}

		public DormakabaDeviceData DeviceData { get; set; }
		public XmlDictionary<object, string> KnownClients { get; set; }
		public XmlDictionary<object, string> KnownStreams { get; set; }
		public XmlDictionary<string, DormakabaGatewayInfo> KnownGateways { get; set; }
		/// <summary>
		/// Cards are sent to the locks as the decimal value of their id rather than as hex.
		/// </summary>
		public bool UseCardfacility { get; set; }


	}

	public class DormakabaStateData
	{
		public DormakabaStateData()
		{
			// Each map is created empty, so no property is null until a caller assigns null
			// through a setter.
			this.ControllerToKeyplanMap = new XmlDictionary<int, DormakabaKeyplanInfo>();
			this.DoorToSyncedGatewayNameMap = new XmlDictionary<long, string>();
			this.DoorToTimePeriodMap = new XmlDictionary<long, long>();
			this.UserToTimePeriodMap = new XmlDictionary<long, XmlDictionary<int, List<long>>>();
			// The inner values are value tuples, so reading one from the dictionary gives a copy:
			// changing floorIndex on it does not update the stored entry, while adding ids to its
			// set does, because the HashSet is shared by reference.
			this.TimeProfileToControllerUserMap = new XmlDictionary<long, XmlDictionary<int, (int floorIndex, HashSet<long> userIDSet)>>();
			this.TimeProToControllerDoorMap = new XmlDictionary<long, XmlDictionary<int, (int floorIndex, HashSet<long> doorIDSet)>>();
			this.UserToDoorKeyplanMap = new XmlDictionary<long, DormakabaUserInfo>();
		}
        public XmlDictionary<int, DormakabaKeyplanInfo> ControllerToKeyplanMap { get; set; }
        public XmlDictionary<long, string> DoorToSyncedGatewayNameMap { get; set; }
        public XmlDictionary<long, long> DoorToTimePeriodMap { get; set; }
        /// <summary>
        /// Only the outer dictionary exists after construction; the inner dictionary and its lists
        /// must be created before use.
        /// </summary>
        public XmlDictionary<long, XmlDictionary<int, List<long>>> UserToTimePeriodMap { get; set; }
        public XmlDictionary<long, XmlDictionary<int, (int floorIndex, HashSet<long> userIDSet)>> TimeProfileToControllerUserMap { get; set; }
        public XmlDictionary<long, XmlDictionary<int, (int floorIndex, HashSet<long> doorIDSet)>> TimeProToControllerDoorMap { get; set; }
        public XmlDictionary<long, DormakabaUserInfo> UserToDoorKeyplanMap { get; set; }
    }
    /// <summary>
    /// No constructor initialises DoorInfo or CardCSN, so both are null until set, unlike
    /// DormakabaKeyplanInfo, which creates its set up front.
    /// </summary>
    public class DormakabaUserInfo
    {
        /// <summary>
        /// Each entry pairs a Guid with a cylinder index and a floor index; the list allows
        /// duplicate entries.
        /// </summary>
        private List<(Guid guid, Int32 cylIndex, int floorIndex)> _doorInfo;
        public List<(Guid guid, Int32 cylIndex, int floorIndex)> DoorInfo
        {
            get
            {
                return _doorInfo;
            }

            set
            {
                _doorInfo = value;
            }
        }

        private string _cardCSN;
        public string CardCSN
        {
            get
            {

                return _cardCSN;
            }

            set
            {
                _cardCSN = value;
            }
        }

    }
    public class DormakabaKeyplanInfo
    {
        private int _index;
        public int Index
        {
            get
            {
                return _index;
            }

            set
            {
                _index = value;
            }
        }

        private string _name;
        public string Name
        {
            get
            {

                return _name;
            }

            set
            {
                _name = value;
            }
        }

        private int _timeZone;
        public int TimeZone
        {
            get
            {
                return _timeZone;
            }

            set
            {
                _timeZone = value;
            }
        }

        private HashSet<long> _referencedDoors;

        /// <summary>
        /// ReferencedDoors starts as an empty set, but the public setter can still replace it with
        /// null.
        /// </summary>
        public DormakabaKeyplanInfo()
        {
            this.ReferencedDoors = new HashSet<long>();
        }

        public HashSet<long> ReferencedDoors
        {
            get
            {
                return _referencedDoors;
            }

            set
            {
                _referencedDoors = value;
            }
        }
    }
    /// <summary>
    /// A plain record whose three properties default to null, 0 and null, with no validation of the
    /// address string.
    /// </summary>
    public class DormakabaGatewayInfo
    {
        private string _name;
        public string Name
        {
            get
            {

                return _name;
            }

            set
            {
                _name = value;
            }
        }

        private int _index;
        public int Index
        {
            get
            {
                return _index;
            }

            set
            {
                _index = value;
            }
        }

        private string _ipAddress;
        public string IPAddress
        {
            get
            {

                return _ipAddress;
            }

            set
            {
                _ipAddress = value;
            }
        }

    }
}
