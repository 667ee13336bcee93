using System;
using System.Collections.Generic;
using System.Linq;

namespace Emulator
{
    /// <summary>
    /// Holds the loaded configuration items grouped by their reference type.
    /// </summary>
    public sealed class ConfigRegistry
    {
        #region Public constants

        /// <summary>
        /// Keys for the items dictionary. The count properties look items up by these strings, so
        /// an item is counted only if its Reference matches one of them exactly, case included.
        /// </summary>
        public const string ProcessGroup = "ProcessGroup";
        public const string MenuGroup = "MenuGroup";
        public const string User = "User";
        public const string Door = "Door";
        public const string Area = "Area";
        public const string Auxiliary = "Auxiliary";
        public const string Input = "Input";
        public const string DoorType = "DoorType";
        public const string PermissionGroup = "PermissionGroup";
        public const string TimePeriod = "TimePeriod";
        public const string Schedule = "Schedule";
        public const string GeneralVariable = "GeneralVariable";
        public const string AreaList = "AreaList";
        public const string DoorList = "DoorList";
        public const string LiftCarList = "LiftCarList";
        public const string LiftFloorList = "LiftFloorList";
        public const string AuxiliaryList = "AuxiliaryList";
        public const string TelephoneNumber = "TelephoneNumber";
        public const string CardFormat = "CardFormat";
        public const string CardTemplate = "CardTemplate";
        public const string Calibration = "Calibration";
        public const string EndOfLine = "EndOfLine";
        public const string Holiday = "Holiday";
        public const string DNSName = "DNSName";
        public const string LiftType = "LiftType";
        public const string LiftFloor = "LiftFloor";
        public const string LiftCar = "LiftCar";
        public const string AirConditioner = "AirConditioner";
        public const string NamedAction = "NamedAction";
        public const string CommsTask = "CommsTask";
        public const string ActionList = "ActionList";
        public const string ReaderModule = "ReaderModule";
        public const string LCDTerminal = "LCDTerminal";
        public const string PowerSupplyModule = "PowerSupplyModule";
        public const string GraphicTerminal = "GraphicTerminal";
        public const string ExpanderModule = "ExpanderModule";
        public const string IntelligentReaderModule = "IntelligentReaderModule";
        public const string RadioExpanderModule = "RadioExpanderModule";
        public const string NetworkInterface = "NetworkInterface";

        #endregion Public constants

        #region Private fields

        /// <summary>
        /// Items grouped by reference type
        /// </summary>
        private Dictionary<string, List<ConfigElement>> items = new Dictionary<string, List<ConfigElement>>();

        /// <summary>
        /// Server
        /// </summary>
        private string server = "";

        /// <summary>
        /// Database
        /// </summary>
        private string database = "";

        /// <summary>
        /// Token
        /// </summary>
        private string token = "";

        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Creates an empty registry
        /// </summary>
        /// <param name="serverName">Server</param>
        /// <param name="databaseName">Database</param>
        /// <param name="tokenValue">Token</param>
        public ConfigRegistry(string serverName, string databaseName, string tokenValue)
        {
            // The values are stored as given; a null argument replaces the empty-string field
            // default.
            Server = serverName;
            Database = databaseName;
            Token = tokenValue;
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Server
        /// </summary>
        public string Server
        {
            get { return server; }
            private set { server = value; }
        }

        /// <summary>
        /// Database
        /// </summary>
        public string Database
        {
            get { return database; }
            private set { database = value; }
        }

        /// <summary>
        /// Token
        /// </summary>
        public string Token
        {
            get { return token; }
            private set { token = value; }
        }

        /// <summary>
        /// Number of doors in use
        /// </summary>
        public int DoorCount
        {
            get { return CountOf(Door); }
        }

        /// <summary>
        /// Number of areas in use
        /// </summary>
        public int AreaCount
        {
            get { return CountOf(Area); }
        }

        /// <summary>
        /// Number of users in use
        /// </summary>
        public int UserCount
        {
            get { return CountOf(User); }
        }

        /// <summary>
        /// Number of expander modules in use
        /// </summary>
        public byte ExpanderModuleCount
        {
            // The cast wraps without an error above 255. For example, 256 expander modules in use
            // read as 0 and 300 read as 44.
            get { return (byte)CountOf(ExpanderModule); }
        }

        /// <summary>
        /// Number of reader modules in use
        /// </summary>
        public int ReaderModuleCount
        {
            get { return CountOf(ReaderModule); }
        }

        /// <summary>
        /// Number of intelligent reader modules in use
        /// </summary>
        public int IntelligentReaderModuleCount
        {
            get { return CountOf(IntelligentReaderModule); }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Adds an item under its reference type
        /// </summary>
        /// <param name="item">Item to add</param>
        public void AddItem(ConfigElement item)
        {
            // Creates the list on the first item of each reference type. Adding the same item
            // twice stores it twice and counts it twice. A null item, or one with a null
            // Reference, throws.
            if (!items.ContainsKey(item.Reference))
            {
                items[item.Reference] = new List<ConfigElement>();
            }

            items[item.Reference].Add(item);
        }

        /// <summary>
        /// Replaces the items of a reference type
        /// </summary>
        /// <param name="key">Reference type</param>
        /// <param name="list">Items</param>
        public void SetItems(string key, List<ConfigElement> list)
        {
            // Replaces any existing list, or adds a new one, without copying. The registry then
            // shares the caller's list, and a null list makes CountOf throw for that key.
            items[key] = list;
        }

        /// <summary>
        /// Whether items of a reference type are held
        /// </summary>
        /// <param name="key">Reference type</param>
        public bool HasKey(string key)
        {
            // Matches keys by exact, case-sensitive comparison, because the dictionary uses the
            // default string comparer.
            return items.Keys.Contains(key);
        }

        /// <summary>
        /// Number of items in use of a reference type
        /// </summary>
        /// <param name="key">Reference type</param>
        public int CountOf(string key)
        {
            // A key that is absent counts as zero, so a count property never throws when no items
            // of that kind were loaded.
            if (HasKey(key))
            {
                // Only items with IsInUse set are counted, so items held but not in use are
                // excluded, while GetItems still returns them.
                return items[key].Count(item => item.IsInUse);
            }

            return 0;
        }

        /// <summary>
        /// Items of a reference type, or null when none are held
        /// </summary>
        /// <param name="key">Reference type</param>
        public List<ConfigElement> GetItems(string key)
        {
            if (HasKey(key))
            {
                // Returns the stored list itself, so changes the caller makes to it also change
                // the registry.
                return items[key];
            }

            // Callers must check for null here; a key that is absent is not returned as an empty
            // list.
            return null;
        }

        #endregion Public methods
    }
}
