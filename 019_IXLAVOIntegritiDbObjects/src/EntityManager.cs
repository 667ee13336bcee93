/*
 * Keeps a static registry that ties each supported entity type to its CLR class, its address
 * prefix and, for modules, its module type, and uses it to convert between readable addresses,
 * 64-bit natural keys and entity instances. The static constructor fills the lookup dictionaries
 * through the Register helpers and only then builds the three address regular expressions from the
 * registered prefixes, so the patterns match exactly what was registered. GetNaturalKey chooses a
 * parser by the shape of the address: a colon means a module point, an arrow means a unibus
 * module, and anything else is a prefix followed by a number. It then passes the parts to
 * NaturalKey or UnibusKey, and GetAddress formats a key back into text. The CreateInstance
 * overloads resolve the class from a key or entity type and fill in identity, controller and site.
 * The GetEntityInfo lookups return the shared None entry rather than null when nothing is
 * registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Quavotra.DbObjects;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// All state is static. The private Register helpers are called only from the Populate methods,
    /// which run once in the static constructor, so every later call only reads the dictionaries.
    /// </summary>
    public static class EntityManager
    {
        /// <summary>
        /// Classifies how an entity is identified. Entry derives it from the CLR base class, and
        /// GetNaturalKey and GetAddress switch on it to choose the key layout and the address
        /// format.
        /// </summary>
        public enum EntityIdentityType
        {
            /// <summary>
            /// Kept when the CLR type is null or derives from none of the recognised bases, as for
            /// the None entry. GetAddress throws for it and GetNaturalKey rejects it.
            /// </summary>
            None,
            GlobalEntity,
            ControllerEntity,
            ModulePoint
        }

        #region Entry Class
        //This classs records important information about each entity type supported by Integriti.
        public class Entry
        {
            /// <summary>
            /// Entries cannot change after construction: every property has a private setter and is
            /// assigned only in this constructor.
            /// </summary>
            public Entry(EntityType entityType, ModuleType moduleType, Type clrType, string addressPrefix)
            {
                EntityType = entityType;
                ModuleType = moduleType;
                Type = clrType;
                AddressPrefix = addressPrefix;

                // The identity type is tested in a fixed order: GlobalEntity first, then
                // ControllerEntity or UnknownEntity, then ModuleEntity. A null type leaves the
                // default None, because IsAssignableFrom returns false for null.
                if (typeof(GlobalEntity).IsAssignableFrom(clrType))
                {
                    IdentityType = EntityIdentityType.GlobalEntity;
                }
                else if (typeof(ControllerEntity).IsAssignableFrom(clrType) || typeof(UnknownEntity).IsAssignableFrom(clrType))
                {
                    // UnknownEntity is grouped with controller entities, so GetNaturalKey builds
                    // its keys from the controller id rather than the partition.
                    IdentityType = EntityIdentityType.ControllerEntity;
                }
                else if (typeof(ModuleEntity).IsAssignableFrom(clrType))
                {
                    IdentityType = EntityIdentityType.ModulePoint;
                }
            }
            public EntityType EntityType { get; private set; }
            public Type Type { get; private set; }
            public string AddressPrefix { get; private set; }
            public ModuleType ModuleType { get; private set; }
            public EntityManager.EntityIdentityType IdentityType { get; private set; }
            /// <summary>
            /// True for entries that belong to a single controller, meaning controller entities and
            /// module points. Global entities and the None entry give false.
            /// </summary>
            public bool IsLocalEntity
            {
                get
                {
                    return IdentityType == EntityIdentityType.ControllerEntity || IdentityType == EntityIdentityType.ModulePoint;
                }
            }
        }

        /// <summary>
        /// Describes one unibus module kind and its text prefix, such as "UZ" for inputs.
        /// RegisterUnibus stores each instance in both unibus dictionaries.
        /// </summary>
        public class UnibusEntry
        {
            public UnibusEntry(UnibusType ubType, string addressPrefix)
            {
                UnibusType = ubType;
                AddressPrefix = addressPrefix;
            }
            public UnibusType UnibusType { get; private set; }
            public string AddressPrefix { get; private set; }
        }
        //Define an empty Entity Info
        public static readonly Entry None = new Entry(EntityType.None, ModuleType.None, null, null);

        #region Private Static Data Storage
        //Index to natural key type map
        private static Dictionary<EntityType, Entry> _entityMap = new Dictionary<EntityType, Entry>();
        //Index to entity info by type name 
        private static Dictionary<Type, Entry> _typeMap = new Dictionary<Type, Entry>();
        //Index to entity info by address prefix
        private static Dictionary<string, Entry> _prefixMap = new Dictionary<string, Entry>();
        //Index to controller entity info by module type
        private static Dictionary<ModuleType, Entry> _moduleMap = new Dictionary<ModuleType, Entry>();
        //Index to entity info by point postfix
        private static Dictionary<string, Entry> _postfixMap = new Dictionary<string, Entry>();
        //Reverse Index from UnibusType to UnibusEntry info
        private static Dictionary<UnibusType, UnibusEntry> _unibusMap = new Dictionary<UnibusType, UnibusEntry>();
        //Reverse Index from UnibusType to UnibusEntry info
        private static Dictionary<string, UnibusEntry> _unibusPrefixMap = new Dictionary<string, UnibusEntry>();
        #endregion //Private Static Data Storage

        //Map that defines the relationship between an entity type and its related Entity State Type
        private static Dictionary<Type, Type> _entityStateTypeMap = new Dictionary<Type, Type>
        {
            {typeof(Area), typeof(AreaState)},
            {typeof(Input), typeof(InputState)},
            {typeof(Door), typeof(DoorState)},
            {typeof(Auxiliary), typeof(AuxState)},
            {typeof(User), typeof(UserState)},
            {typeof(TimePeriod), typeof(TimePeriodState)},
            {typeof(Schedule), typeof(ScheduleState)},
            {typeof(LiftFloor), typeof(FloorState)},
            {typeof(LiftCar), typeof(LiftFloorState)},
            {typeof(Holiday), typeof(HolidayState)},
            {typeof(CommsTask), typeof(CommsTaskState)},
            {typeof(Macro), typeof(MacroState)},
            {typeof(LANModuleBase), typeof(ModuleState)},
            {typeof(GeneralVariable), typeof(GeneralVariableState)},
            {typeof(Locker), typeof(LockerState)},
            {typeof(Location), typeof(LocationState) }
        };
       
        //Maps for Entity Lists in Common
        private static Dictionary<EntityType, EntityType> _entityListMap = new Dictionary<EntityType, EntityType>
        {
            { EntityType.UserList, EntityType.User },
            { EntityType.FloorList, EntityType.Floor },
            { EntityType.AreaList, EntityType.Area },
            { EntityType.DoorList, EntityType.Door },
            { EntityType.AuxList, EntityType.Aux },
            { EntityType.Module, EntityType.LanModule },
            { EntityType.LocationList, EntityType.Location }
        };

        /// <summary>
        /// Reverse of _entityListMap, from an entity type to its list type. Static field
        /// initializers run in textual order, so this declaration must stay after the map it reads.
        /// ToDictionary throws if two list types ever map to the same entity type.
        /// </summary>
        private static Dictionary<EntityType, EntityType> _listEntityMap = _entityListMap.ToDictionary(x => x.Value, x => x.Key);

        //Regular expressions
        private static Regex _moduleEntityAddressRegex;
        /// <summary>
        /// Matches a registered prefix followed by digits, anywhere in the upper-cased input. For
        /// "AL5", the "A" alternative fails because "L" is not a digit, so the match backtracks to
        /// "AL" and yields Number "5".
        /// </summary>
        private static Regex _entityAddressRegex;
        /// <summary>
        /// Matches a module prefix and number, then "-&gt;", then a unibus prefix and number, for
        /// example "E02-&gt;UZ3".
        /// </summary>
        private static Regex _unibusAddressRegex;
        //Static data initiliasation
        static EntityManager()
        {
            //Populate Entity Types
            PopulateEntityTypes();

            //Populate Module Types
            PopulateModuleTypes();

            //Populate Unibus Types
            PopulateUnibusTypes();

            //Generate regex to parse module entity addresses
            string mePattern = string.Format("(?<ModuleType>{0})(?<ModuleNumber>\\d+):(?<PointType>[a-zA-Z]+)(?<PointNumber>\\d+)", GetModuleTypes());
            // For "C01:Z05" this yields ModuleType "C", ModuleNumber "01", PointType "Z" and
            // PointNumber "05". The pattern is not anchored, so text around a match is ignored.
            _moduleEntityAddressRegex = new Regex(mePattern);

            //Generate regex to parse non module address
            string ePattern = string.Format("(?<EntityType>{0})(?<Number>\\d+)", GetEntityTypes());
            // Every prefix in _prefixMap goes into this pattern, including the module prefixes
            // added by RegisterModule. A plain "C3" therefore parses as entity type ControlModule
            // with number 3.
            _entityAddressRegex = new Regex(ePattern);

            //Generate regex to parse unibus module addresses
            string ubPattern = string.Format("(?<ModuleType>{0})(?<ModuleNumber>\\d+)->(?<UnibusType>{1})(?<UnibusNumber>\\d+)", GetModuleTypes(), GetUnibusTypes());
            // All three patterns must be built after the Populate calls. Their alternations are
            // read from the dictionaries at that moment and are never rebuilt.
            _unibusAddressRegex = new Regex(ubPattern);
        }
        //Initilize all supported entity types
        private static void PopulateEntityTypes()
        {
            //Define Controller Entities
            Register(EntityType.Controller, typeof(Controller));
            // This first postfix call finds no Input entry, so RegisterEntityByPostFix registers
            // Input without a prefix. The following "S" call reuses that entry and only adds its
            // postfix.
            RegisterEntityByPostFix("Z", EntityType.Input, typeof(Input));
            RegisterEntityByPostFix("S", EntityType.Input, typeof(Input));
            // Aux gets only the "X" postfix. Like Input it has no address prefix, so it is absent
            // from _prefixMap and cannot be parsed as a plain prefix-and-number address.
            RegisterEntityByPostFix("X", EntityType.Aux, typeof(Auxiliary));
            //Define Global Entities
            Register("U", EntityType.User, typeof(User));
            Register("DT", EntityType.DoorType, typeof(DoorType));
            Register("MG", EntityType.MenuGroup, typeof(MenuGroup));
            Register("PG", EntityType.ProcessGroup, typeof(ProcessGroup));
            Register("QG", EntityType.QPairGroup, typeof(PermissionGroup));
            Register("FT", EntityType.FobTemplate, typeof(FobTemplate));
            Register("TP", EntityType.TimePeriod, typeof(TimePeriod));
            Register("LM", EntityType.LcdMsg, typeof(LCDMessage));
            Register("SK", EntityType.Schedule, typeof(Schedule));
            Register("GV", EntityType.GeneralVariable, typeof(GeneralVariable));
            // A short prefix such as "A" can coexist with a longer one such as "AL" because the
            // entity pattern requires digits straight after the prefix.
            Register("A", EntityType.Area, typeof(Area));
            Register("AL", EntityType.AreaList, typeof(AreaList));
            Register("D", EntityType.Door, typeof(Door));
            Register("DL", EntityType.DoorList, typeof(DoorList));
            Register("LF", EntityType.Floor, typeof(LiftFloor));
            Register("FL", EntityType.FloorList, typeof(LiftFloorList));
            Register("LC", EntityType.LiftCar, typeof(LiftCar));
            Register("LG", EntityType.LiftGroup, typeof(LiftGroup));
            Register("LL", EntityType.LiftCarList, typeof(LiftCarList));
            Register("XL", EntityType.AuxList, typeof(AuxiliaryList));
            Register("PA", EntityType.NamedAction, typeof(NamedAction));
            Register("IL", EntityType.Interlock, typeof(Interlock));
            Register("TN", EntityType.TelNum, typeof(TelephoneNumber));
            Register("TL", EntityType.TNumList, typeof(TelephoneNumberList));
            Register("CF", EntityType.CardFormat, typeof(CardFormat));
            Register("GT", EntityType.GeneralTimer, typeof(GeneralTimer));
            Register("IA", EntityType.Calibration, typeof(Calibration));
            Register("AC", EntityType.AirCon, typeof(AirConditioner));
            Register("MA", EntityType.Macro, typeof(Macro));
            Register("CP", EntityType.Compare, typeof(Compare));
            Register("EL", EntityType.EndOfLine, typeof(EndOfLine));
            Register("TM", EntityType.CardTemplate, typeof(CardTemplate));
            Register("CT", EntityType.CommsTask, typeof(CommsTask));
            Register("QD", EntityType.QualifiedDoorType, typeof(QualifiedDoorType));
            Register("HY", EntityType.Holiday, typeof(Holiday));
            Register("DS", EntityType.DNSName, typeof(DNSName));
            Register("AP", EntityType.Apartment, typeof(Apartment));
            Register("CE", EntityType.CompoundEntity, typeof(CompoundEntity));
            Register("CL", EntityType.ActionList, typeof(ActionList));
            Register("FE", EntityType.ForeignEntity, typeof(ForeignEntity));
            Register("LK", EntityType.Locker, typeof(Locker));
            Register("LB", EntityType.LockerBank, typeof(LockerBank));
            Register("LT", EntityType.LiftType, typeof(LiftType));
            Register("QL", EntityType.QualifiedLiftType, typeof(QualifiedLiftType));
            Register("NIC", EntityType.NetworkInterface, typeof(NetworkInterface));
            Register("UQ", EntityType.UserQualification, typeof(UserQualification));
            Register("L", EntityType.Location, typeof(Location));
            Register("LOL", EntityType.LocationList, typeof(LocationList));
            Register("AU", EntityType.AutomationPrimitive, typeof(AutomationPrimitive));

            // UnknownEntity is registered here like a global entity, but Entry classifies it as a
            // controller entity from its CLR type.
            Register("UNK", EntityType.UnknownEntity, typeof(UnknownEntity));
        }
        //Initilize all supported module types
        private static void PopulateModuleTypes()
        {
            //Define Controller Entities
            RegisterModule("C", EntityType.ControlModule, ModuleType.ControlModule, typeof(ControlModule));
            // Module prefixes go into _prefixMap with Dictionary.Add alongside the global
            // prefixes, so a module prefix must never equal a global one.
            RegisterModule("T", EntityType.LCDTerminal, ModuleType.LCDTerminal, typeof(LCDTerminal));
            RegisterModule("P", EntityType.LANPowerSupply, ModuleType.LANPowerSupply, typeof(PowerSupplyModule));
            RegisterModule("G", EntityType.GraphicTerminal, ModuleType.GraphicTerminal, typeof(GraphicTerminal));
            RegisterModule("E", EntityType.Expander, ModuleType.Expander, typeof(ExpanderModule));
            RegisterModule("R", EntityType.TwoDoorReader, ModuleType.TwoDoorReader, typeof(ReaderModule));
            // FourDoorReader is paired with ModuleType.IntelligentReader, so lookups by that
            // entity type and by that module type both reach this same entry.
            RegisterModule("I", EntityType.FourDoorReader, ModuleType.IntelligentReader, typeof(IntelligentReaderModule));
            RegisterModule("F", EntityType.RadioExpander, ModuleType.RFExpander, typeof(RadioExpanderModule));
            RegisterModule("V", EntityType.VirtualModule, ModuleType.VirtualModule, typeof(VirtualModule));
        }
        //Initilize all supported unibus types
        private static void PopulateUnibusTypes()
        {
            // The "?" is literal text in the prefix, not a wildcard. The prefixes are escaped
            // when they are put into the unibus pattern, and the matched prefix is then looked
            // up here.
            RegisterUnibus(UnibusType.None, "U?");
            // RegisterUnibus assigns through the indexer, so a repeated type or prefix replaces
            // the earlier entry instead of throwing.
            RegisterUnibus(UnibusType.TcpIp, "UT");
            RegisterUnibus(UnibusType.UART, "UU");
            RegisterUnibus(UnibusType.Input, "UZ");
            RegisterUnibus(UnibusType.Auxiliary, "UA");
            RegisterUnibus(UnibusType.LiftControl, "UL");
            RegisterUnibus(UnibusType.Door, "UD");
            RegisterUnibus(UnibusType.Reader, "UR");
            RegisterUnibus(UnibusType.Aux8, "U8A");
            RegisterUnibus(UnibusType.Analog, "UN");
        }
        //Register a Global Entity Type with the Entity Manager
        private static void Register(string prefix, EntityType entityType, Type type)
        {
            // Global entries carry ModuleType.None. A null prefix leaves an entry reachable by
            // entity type and CLR type but not by address.
            Entry info = new Entry(entityType, ModuleType.None, type, prefix);
            _entityMap.Add(entityType, info);
            _typeMap.Add(type, info);
            if (prefix != null)
                _prefixMap.Add(prefix, info);
        }
        //Registers a module point type with the Entity Manager
        private static void RegisterModule(string prefix, EntityType entityType, ModuleType moduleType, Type type)
        {
            // Module entries are indexed four ways: by entity type, CLR type, prefix and module
            // type. ModuleType.None is kept out of _moduleMap, so GetEntityInfo(ModuleType.None)
            // still returns the None entry.
            Entry info = new Entry(entityType, moduleType, type, prefix);
            _entityMap.Add(entityType, info);
            _typeMap.Add(type, info);
            if (prefix != null)
                _prefixMap.Add(prefix, info);
            if (moduleType != ModuleType.None)
                _moduleMap.Add(moduleType, info);
        }
        //Registers a controller entity type with the Entity Manager
        private static void Register(EntityType entityType, Type type)
        {
            // Entries registered here have no prefix, so they reach only _entityMap and _typeMap
            // and never appear in the address patterns.
            Entry info = new Entry(entityType, ModuleType.None, type, null);
            _entityMap.Add(entityType, info);
            _typeMap.Add(type, info);
        }
        //Registers a point type with a postfix identifier as is the 
        //case for input and aux entities with Z, S and X entities
        private static void RegisterEntityByPostFix(string postfix, EntityType entityType, Type type)
        {
            // GetEntityInfo returns the shared None instance for a missing type, and Entry does
            // not override Equals. This is therefore a reference check that the entity type is not
            // registered yet.
            Entry info = GetEntityInfo(entityType);
            if (None.Equals(info))
            {
                Register(entityType, type);
                info = GetEntityInfo(entityType);
            }
            // Each postfix maps to its entity type's entry, so "Z" and "S" both lead to the single
            // Input entry.
            if (postfix != null)
                _postfixMap.Add(postfix, info);
        }
        //Registers a unibus type with the Entity Manager
        private static void RegisterUnibus(UnibusType ubType, string prefix)
        {
            UnibusEntry ubInfo = new UnibusEntry(ubType, prefix);
            _unibusMap[ubType] = ubInfo;
            _unibusPrefixMap[prefix] = ubInfo;
        }
        #endregion //Private Static Data Storage

        #region Public Static Data Access
        /// <summary>
        /// An unmapped module type, including ModuleType.None, gives the None entry, never null.
        /// </summary>
        public static Entry GetEntityInfo(ModuleType moduleType)
        {
            Entry entry;
            if (_moduleMap.TryGetValue(moduleType, out entry))
                return entry;
            return None;
        }
        //Returns a Entry based on its entity identifier
        public static Entry GetEntityInfo(EntityType entityType)
        {
            Entry entry;
            if (_entityMap.TryGetValue(entityType, out entry))
                return entry;
            return None;
        }
        //Returns Entry based on the IRType name
        public static Entry GetEntityInfo(Type clrType)
        {
            Entry entry;
            if (_typeMap.TryGetValue(clrType, out entry))
                return entry;
            return None;
        }
        //Converts an IRType name into its corresponding entity identifier.
        public static EntityType GetEntityType(Type type)
        {
            // Uses the indexer, so unlike GetEntityInfo an unregistered type throws
            // KeyNotFoundException.
            return _typeMap[type].EntityType;
        }
        public static ModuleType GetModuleType(Type type)
        {
            // Same throwing lookup. Entries not registered through RegisterModule return
            // ModuleType.None.
            return _typeMap[type].ModuleType;
        }
        //Converts an IRType name into its corresponding entity address prefix.
        public static string GetAddressPrefix(Type type)
        {
            // Same throwing lookup. Returns null for entries registered without a prefix, such as
            // Controller, Input and Aux.
            return _typeMap[type].AddressPrefix;
        }
        //Determines wheather the specified entity identifier is mapped.
        public static bool IsMapped(EntityType entityType)
        {
            return _entityMap.ContainsKey(entityType);
        }
        //Determines wheather the specified module type is mapped.
        public static bool IsMapped(ModuleType moduleType)
        {
            return _moduleMap.ContainsKey(moduleType);
        }
        //Determines wheather the specified type is mapped.
        public static bool IsMapped(Type type)
        {
            return _typeMap.ContainsKey(type);
        }
        //Returns a defaul name appropiate for the wizards to use when creating new entities.
        public static string GetDefaultName(long id)
        {
            // Resolves the CLR type from the entity type stored in the key. Module entities are
            // named by their unscoped address instead of a display name.
            Type type = GetEntityInfo(NaturalKey.GetEntityType(id)).Type;
            int number = NaturalKey.GetNumber(id);
            if (typeof(ModuleEntity).IsAssignableFrom(type))
                return GetAddress(id, "");
            // The display name attribute, searched with inheritance, overrides the class name when
            // present.
            EntityDisplayNameAttribute nameAtt = AttributeHelper.GetFirstCustomAttribute<EntityDisplayNameAttribute>(type, true);
            // Number zero gives the translated "New {name}" form. Otherwise, number 3 on a class
            // named Area without the attribute gives "Area 3".
            if (number == 0)
                return TS.TranslateFS("New {0}", (nameAtt != null) ? nameAtt.DisplayName : type.Name);
            else
                return string.Format("{0} {1}", (nameAtt != null) ? nameAtt.DisplayName : type.Name, number);
        }
        #endregion //Public Static Data Access

        #region Internal Address Processing
        public static string GetModuleEntityAddress(EntityType entityType, ModuleType moduleType, byte moduleIndex, byte entityIndex)
        {
            // With module prefix "C", module 1, Input index 20 and a zone count of 16, this gives
            // "C01:S04". Both numbers are padded to two digits, and ParseEntityAddress reverses
            // the S offset.
            return string.Format("{0}{1:d02}:{2}{3:d02}", GetModulePrefix(moduleType), moduleIndex, GetEntityPostFix(entityType, moduleType, entityIndex), GetEntityIndex(entityType, moduleType, entityIndex));
        }
        private static int GetEntityIndex(EntityType entityType, ModuleType moduleType, int entityIndex)
        {
            // Inputs above the module's zone count are numbered again from 1 under the S postfix.
            // An index equal to the zone count stays a Z point.
            if (entityType == EntityType.Input)
            {
                int zoneCount = Controller.NumZones(moduleType);
                if (entityIndex > zoneCount)
                {
                    return entityIndex - zoneCount;
                }
            }

            return entityIndex;
        }
        private static string GetEntityPostFix(EntityType entityType, ModuleType moduleType, int entityIndex)
        {
            switch (entityType)
            {
                case EntityType.Input:
                    {
                        // Uses the same threshold as GetEntityIndex, so postfix and number agree.
                        // With 16 zones, index 16 is "Z16" and index 17 is "S01".
                        int zoneCount = Controller.NumZones(moduleType);
                        if (entityIndex > zoneCount)
                            return "S";
                        else
                            return "Z";
                    }
                case EntityType.Aux:
                    return "X";
                default:
                    // Other entity types get "?", which the letters-only point-type group of the
                    // module pattern does not match.
                    return "?";
            }
        }
        public static string GetModulePrefix(ModuleType moduleType)
        {
            Entry entry;
            // An unmapped module type gives "?" rather than throwing, so an address can still be
            // formatted.
            if (!_moduleMap.TryGetValue(moduleType, out entry))
                return "?";
            return entry.AddressPrefix;
        }

        public static string GetUnibusModulePrefix(UnibusType unibusType)
        {
            UnibusEntry entry;
            // "U?" is also the prefix registered for UnibusType.None, so an unmapped type and None
            // format the same way.
            if (!_unibusMap.TryGetValue(unibusType, out entry))
                return "U?";
            return entry.AddressPrefix;
        }

        public static string GetUnibusModuleAddress(UnibusType unibusType, int unibusNumber)
        {
            // The unibus number is not padded, so Input with number 3 gives "UZ3".
            return string.Format("{0}{1}", GetUnibusModulePrefix(unibusType), unibusNumber);
        }

        public static string GetUnibusModuleAddress(long parentModuleKey, UnibusType unibusType, int unibusNumber)
        {
            // The parent's module type and number are read from its natural key, and the module
            // number is padded, giving for example "E02->UZ3", the form the unibus pattern parses.
            string mPrefix = GetModulePrefix(NaturalKey.GetModuleType(parentModuleKey));
            int mNumber = NaturalKey.GetModuleNumber(parentModuleKey);
            string ubAddress = GetUnibusModuleAddress(unibusType, unibusNumber);
            return string.Format("{0}{1:d02}->{2}", mPrefix, mNumber, ubAddress);
        }

        public static string GetEntityAddress(EntityType entityType, int number)
        {
            Entry entry;
            // An unmapped entity type gives "?" followed by the number rather than throwing.
            if (!_entityMap.TryGetValue(entityType, out entry))
                return string.Format("?{0}", number);
            // Only entries made by RegisterModule have a module type, so module addresses pad to
            // two digits ("C01") and others do not ("A5"). Entries without a prefix format as the
            // bare number, because a null argument formats as empty.
            if (entry.ModuleType != ModuleType.None)
                return string.Format("{0}{1:d02}", entry.AddressPrefix, number);
            return string.Format("{0}{1:d}", entry.AddressPrefix, number);
        }
        #endregion //Internal Address Processing

        #region Private Address Parsing
        private static string GetModuleTypes()
        {
            StringBuilder sb = new StringBuilder();
            // Joins the module prefixes into a regex alternation such as "C|T|P". These prefixes
            // are inserted without escaping.
            foreach (Entry entry in _moduleMap.Values)
            {
                if (sb.Length > 0)
                    sb.Append("|");
                sb.Append(entry.AddressPrefix);
            }
            return sb.ToString();
        }
        private static string GetEntityTypes()
        {
            StringBuilder sb = new StringBuilder();
            // Also includes the module prefixes, because RegisterModule writes to _prefixMap as
            // well.
            foreach (Entry entry in _prefixMap.Values)
            {
                if (sb.Length > 0)
                    sb.Append("|");
                sb.Append(entry.AddressPrefix);
            }
            return sb.ToString();
        }
        private static string GetUnibusTypes()
        {
            StringBuilder sb = new StringBuilder();
            foreach (UnibusEntry entry in _unibusPrefixMap.Values)
            {
                if (sb.Length > 0)
                    sb.Append("|");
                sb.Append(Regex.Escape(entry.AddressPrefix));
            }
            return sb.ToString();
        }
        private static void ParseEntityAddress(string entityAddress, out EntityType et, out ModuleType mt, out byte mIndex, out byte pIndex)
        {
            // Matching runs on the upper-cased address, so lower-case input is accepted and the
            // lookups below always see upper-case text.
            Match m = _moduleEntityAddressRegex.Match(entityAddress.ToUpper());
            if (!m.Success)
                throw new FormatException(TS.TranslateFS("'{0}' is not a valid address", entityAddress));
            Group moduleTypeGroup = m.Groups["ModuleType"];
            Group moduleNumberGrp = m.Groups["ModuleNumber"];
            Group pointTypeGroup = m.Groups["PointType"];
            Group pointNumberGrp = m.Groups["PointNumber"];

            Entry info;
            if (!_prefixMap.TryGetValue(moduleTypeGroup.Value, out info))
                throw new FormatException(TS.TranslateFS("'{0}' does not contain a valid module type", entityAddress));
            mt = info.ModuleType;
            // byte.Parse throws an OverflowException for numbers above 255, and it is not turned
            // into a FormatException.
            mIndex = byte.Parse(moduleNumberGrp.Value);
            pIndex = byte.Parse(pointNumberGrp.Value);
            Entry pointInfo;
            // The point-type group accepts any run of letters, so an unregistered postfix such as
            // "Q" is rejected here.
            if (!_postfixMap.TryGetValue(pointTypeGroup.Value, out pointInfo))
                throw new FormatException(TS.TranslateFS("'{0}' does not contain a valid point type", entityAddress));
            et = pointInfo.EntityType;
            // Reverses GetEntityIndex: with a zone count of 16, "S04" becomes point 20, while
            // "Z05" stays 5.
            if (pointTypeGroup.Value.Equals("S", StringComparison.InvariantCultureIgnoreCase))
                pIndex += (byte)Controller.NumZones(info.ModuleType);
        }
        private static void ParseEntityAddress(string entityAddress, out EntityType et, out int pIndex)
        {
            // A plain address is a registered prefix followed by digits, so "D12" gives Door and
            // 12.
            Match m = _entityAddressRegex.Match(entityAddress.ToUpper());
            if (!m.Success)
                throw new FormatException(TS.TranslateFS("'{0}' is not a valid address", entityAddress));
            try
            {
                Group pointTypeGroup = m.Groups["EntityType"];
                Group pointNumberGrp = m.Groups["Number"];
                // The group can only capture registered prefixes, so this indexer lookup finds an
                // entry.
                et = _prefixMap[pointTypeGroup.Value].EntityType;

                pIndex = int.Parse(pointNumberGrp.Value);
            }
            catch (FormatException)
            {

                // Only FormatException is caught. The result is EntityType.None with 0, which
                // GetNaturalKey then rejects because the None entry has no identity type.
                et = EntityType.None;
                pIndex = 0;
            }
        }
        private static void ParseEntityAddress(string entityAddress, out ModuleType mt, out byte mIndex, out UnibusType ut, out byte uIndex)
        {
            // Both numbers must fit in a byte. "E02->UZ3" gives the Expander module type, module
            // 2, UnibusType.Input and unibus number 3.
            Match m = _unibusAddressRegex.Match(entityAddress.ToUpper());
            if (!m.Success)
                throw new FormatException(TS.TranslateFS("'{0}' is not a valid address", entityAddress));

            Group moduleTypeGroup = m.Groups["ModuleType"];
            Group moduleNumberGrp = m.Groups["ModuleNumber"];
            Group ubTypeGroup = m.Groups["UnibusType"];
            Group ubNumberGrp = m.Groups["UnibusNumber"];

            Entry info;
            if (!_prefixMap.TryGetValue(moduleTypeGroup.Value, out info))
                throw new FormatException(TS.TranslateFS("'{0}' does not contain a valid module type", entityAddress));
            mt = info.ModuleType;
            mIndex = byte.Parse(moduleNumberGrp.Value);
            uIndex = byte.Parse(ubNumberGrp.Value);

            UnibusEntry ubInfo;
            // The captured unibus prefix is the literal text, so "U?" resolves to the None unibus
            // entry here.
            if (!_unibusPrefixMap.TryGetValue(ubTypeGroup.Value, out ubInfo))
                throw new FormatException(TS.TranslateFS("'{0}' does not contain a valid unibus module type", entityAddress));
            ut = ubInfo.UnibusType;
        }
        #endregion //Private Address Parsing

        #region Natural Key Processing
        public static long GetNaturalKey(ushort partitionId, ushort controllerId, string address)
        {
            EntityType et;
            ModuleType mt;
            byte mIndex, pIndex;

            // A colon marks a module point address such as "C01:Z05". This test runs first, so
            // such addresses never reach the plain parser.
            if (address.Contains(":"))
            {
                ParseEntityAddress(address, out et, out mt, out mIndex, out pIndex);
                return NaturalKey.Create(controllerId, et, mt, mIndex, pIndex);
            }

            ModuleType subUbModuleType;
            byte subUbModuleIndex;
            UnibusType ubt;
            byte ubIndex;
            // An arrow marks a unibus module address. Text containing "<->" is excluded here and
            // goes on to the plain parser.
            if (address.Contains("->") && !address.Contains("<->"))
            {
                ParseEntityAddress(address, out subUbModuleType, out subUbModuleIndex, out ubt, out ubIndex);
                return UnibusKey.Create(controllerId, subUbModuleType, subUbModuleIndex, ubt, ubIndex);
            }

            int pointIndex;
            EntityType entityType;
            // Everything up to and including the first '.' is dropped, which removes the scope
            // that GetAddress prepends. Without a dot, IndexOf returns -1 and the whole string is
            // parsed.
            ParseEntityAddress(address.Substring(address.IndexOf('.') + 1), out entityType, out pointIndex);

            // Global entities are keyed by partition and controller entities by controller. Module
            // points and None fall through to the exception.
            switch (GetEntityInfo(entityType).IdentityType)
            {
                case EntityIdentityType.GlobalEntity:
                    return NaturalKey.Create(partitionId, entityType, (uint)pointIndex);
                case EntityIdentityType.ControllerEntity:
                    return NaturalKey.Create(controllerId, entityType, (uint)pointIndex);
            }
            throw new FormatException(TS.TranslateFS("'{0}' is not a valid address", address));
        }
        //Returns the human readbale address for the specified identity.
        public static string GetAddress(long naturalKey, string shortNameScope)
        {
            // A blank scope adds nothing. Otherwise scope "North" with Area 5 gives "North.A5",
            // which GetNaturalKey strips back to "A5".
            string scope = string.IsNullOrWhiteSpace(shortNameScope) ? "" : shortNameScope + ".";
            EntityType et = NaturalKey.GetEntityType(naturalKey);

            switch (GetEntityInfo(et).IdentityType)
            {
                case EntityIdentityType.None:
                    break;
                case EntityIdentityType.GlobalEntity:
                case EntityIdentityType.ControllerEntity:
                    return scope + GetEntityAddress(et, NaturalKey.GetNumber(naturalKey));
                case EntityIdentityType.ModulePoint:
                    // Module points rebuild the colon form from the module type, module number and
                    // point number stored in the key.
                    return scope + GetModuleEntityAddress(et, NaturalKey.GetModuleType(naturalKey), NaturalKey.GetModuleNumber(naturalKey), NaturalKey.GetPointNumber(naturalKey));
                default:
                    break;
            }
 

            // Reached for keys whose entity type is unregistered or classified as None.
            throw new InvalidIdentityException(TS.TranslateFS("Invalid Entity ID {0}", naturalKey));
        }
        #endregion //Natural Key Processing

        #region Entity Instance Creation
        //Creates an instance of an entity using the specified controller and enity address.
        public static Entity CreateInstance(ControllerBase controller, string address)
        {
            //Create an instance of the required entity.
            Entity entity = CreateInstance(GetNaturalKey(controller.PartitionID, (ushort)controller.ID, address), controller.ControllerType);
            // The key overload has already attached a controller it built from the key. For
            // controller entities it is replaced here by the passed controller. controller.ID is
            // cast to ushort, so only its low 16 bits enter the key.
            IControllerEntity controllerEntity = entity as IControllerEntity;
            if (controllerEntity != null)
            {
                //If the entity is a controller entity then attach the specified controller to the newly created entity.
                controllerEntity.Controller = controller;

            }
            return entity;
        }
        //Creates an instance of an entity using the specified natural key.
        public static Entity CreateInstance(long naturalKey)
        {
            // The partition-or-controller part of the key decides between an Integriti controller
            // and an unknown third-party one.
            ControllerType cType = ControllerBase.IsControllerIntegritiController(NaturalKey.GetPartitionOrControllerID(naturalKey)) ? ControllerType.IntegritiController : ControllerType.UnknownThirdPartyController;
            return CreateInstance(naturalKey, cType);
        }

        //Creates an instance of an entity using the specified natural key and controller type.
        public static Entity CreateInstance(long naturalKey, ControllerType cType)
        {
            //Create an instance of the required entity.
            Entity entity = (Entity)Activator.CreateInstance(GetEntityInfo(NaturalKey.GetEntityType(naturalKey)).Type);
            // The key becomes the entity's ID right after construction. An unregistered entity
            // type leaves a null type, on which Activator.CreateInstance throws
            // ArgumentNullException.
            entity.ID = naturalKey;
            IControllerEntity controllerEntity = entity as IControllerEntity;
            if (controllerEntity != null)
            {
                //If the entity is a controller entity then attach a dummy controller to the newly created entity.
                controllerEntity.Controller = CreateControllerInstance(naturalKey, cType);
                controllerEntity.Controller.AcceptChanges();
            }


            GlobalEntity gentity = entity as GlobalEntity;
            if (gentity != null)
            {
                // Partition 0 gets the site from DummySite<SiteKeyword>(1). Any other partition
                // gets a Partition site built from the partition id.
                ushort partitionId = NaturalKey.GetPartition(naturalKey);

                gentity.Site = partitionId == 0 ? NavigationGroup.DummySite<SiteKeyword>(1) : SiteKeyword.DummySite<Partition>(partitionId, partitionId);
            }


            return entity;
        }

        private static ControllerBase CreateControllerInstance(long naturalKey, ControllerType cType)
        {
            // Each supported controller type is constructed from the key's partition. Any other
            // value throws with the enum description in the message, so a new controller type must
            // be added to this switch.
            switch (cType)
            {
                case ControllerType.IntegritiController:
                    return new Controller(NaturalKey.GetPartition(naturalKey));
                case ControllerType.SaltoController:
                    return new IXLAVO.Integriti.DbObjects.Controllers.SaltoController(NaturalKey.GetPartition(naturalKey));
                case ControllerType.DormakabaController:
                    return new IXLAVO.Integriti.DbObjects.Controllers.DormakabaController(NaturalKey.GetPartition(naturalKey));
                case ControllerType.InceptionController:
                    return new IXLAVO.Integriti.DbObjects.Controllers.InceptionController(NaturalKey.GetPartition(naturalKey));
                case ControllerType.UnknownThirdPartyController:
                    return new IXLAVO.Integriti.DbObjects.Controllers.UnknownThirdPartyController(NaturalKey.GetPartition(naturalKey));
                case ControllerType.Veldadex1KController:
                    return new Integriti.DbObjects.Controllers.Veldadex1KController(NaturalKey.GetPartition(naturalKey));
                case ControllerType.SchindlerController:
                    return new Integriti.DbObjects.Controllers.SchindlerController(NaturalKey.GetPartition(naturalKey));
                default:
                    throw new Exception("The Controller Type '" + EnumDescriptionTypeConverter.GetEnumDescription(cType) + "' has not been implemented in 'CreateControllerInstance'");
            }
        }

        //Creates an instance of a module point.
        public static Entity CreateInstance(EntityType entityType, Controller controller, ModuleType modType, byte moduleNo, byte pointNo)
        {
            // Returns null, after constructing the object, when the registered type is not a
            // ModuleEntity, so callers must check the result.
            ModuleEntity entity = Activator.CreateInstance(GetEntityInfo(entityType).Type) as ModuleEntity;
            if (entity != null)
            {
                entity.Controller = controller;
                entity.ModuleType = modType;
                entity.ModuleNumber = moduleNo;
                entity.PointNumber = pointNo;
            }
            return entity;
        }
        //Creates an instance of a controller entity.
        public static Entity CreateInstance(EntityType entityType, Controller controller, int number)
        {
            // A registered type that is not a ControllerEntity yields null.
            ControllerEntity entity = Activator.CreateInstance(GetEntityInfo(entityType).Type) as ControllerEntity;
            if (entity != null)
            {
                entity.Controller = controller;
                entity.Number = number;
            }
            return entity;
        }
        //Creates an instance of a global entity.
        public static Entity CreateInstance(EntityType entityType, int number)
        {
            // A registered type that is not a GlobalEntity yields null. Unlike the natural-key
            // overload, no site is assigned here.
            GlobalEntity entity = Activator.CreateInstance(GetEntityInfo(entityType).Type) as GlobalEntity;
            if (entity != null)
            {
                entity.Number = number;
            }
            return entity;
        }

       
        #endregion //Entity Instance Creation

        #region Entity Query Support

        public static Type GetType(long naturalKey)
        {
            // Returns null for an unregistered entity type, because the None entry has no type.
            return GetEntityInfo(NaturalKey.GetEntityType(naturalKey)).Type;
        }

        public static TypedIdentifier GetTypedIdentifier(long naturalKey)
        {
            return new TypedIdentifier(GetType(naturalKey), naturalKey);
        }
        #endregion //Entity Query Support

        public static Type ConvertToEntityStateType(Type entityType)
        {
            // Returns the state type of the first key, in the map's enumeration order, that the
            // given type derives from, so any LANModuleBase subclass gives ModuleState. Returns
            // null when no key matches.
            foreach (Type t1 in _entityStateTypeMap.Keys)
            {
                if (t1.IsAssignableFrom(entityType))
                    return _entityStateTypeMap[t1];
            }

            return null;
        }

        public static EntityType ConvertEntityTypeToListType(EntityType type)
        {
            EntityType entityListType;
            // Uses the reverse map, so User gives UserList and LanModule gives Module. Types
            // without a list give EntityType.None.
            if (_listEntityMap.TryGetValue(type, out entityListType))
                return entityListType;
            return EntityType.None;
        }

        public static EntityType ConvertListTypeToEntityType(EntityType listType)
        {
            EntityType entityType;
            // Uses the forward map, so DoorList gives Door. Anything else, including non-list
            // types, gives EntityType.None.
            if (_entityListMap.TryGetValue(listType, out entityType))
                return entityType;
            return EntityType.None;
        }
    }

}
