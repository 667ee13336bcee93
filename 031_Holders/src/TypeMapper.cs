/*
 * Maps between two families of types in both directions: each database object type (User, Door,
 * Area and so on) is paired with a platform type. GetPlatformType fills a static dictionary on its
 * first call and answers lookups from it. GetDbObjectType builds the reverse dictionary from that
 * one, starting the forward fill first if needed. Either method can be called first, and both
 * return null for a type that has no entry.
 */
using AutomationPrimitive = IXLAVO.Quavotra.DbObjects.AutomationPrimitive;
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    /// <summary>
    /// Every member that does work is static, so the tables are shared across the whole process,
    /// and an instance created through the public constructor adds nothing.
    /// </summary>
    public sealed class TypeMapper
    {
        /// <summary>
        /// Forward table from database object type to platform type; it stays null until the first
        /// lookup in either direction.
        /// </summary>
        private static Dictionary<Type, Type> platformTypes;
        /// <summary>
        /// Reverse table from platform type to database object type, derived entirely from
        /// platformTypes.
        /// </summary>
        private static Dictionary<Type, Type> dbObjectTypes;
        public TypeMapper()
        {
        }

        /// <summary>
        /// Returns the platform type paired with a database object type, for example typeof(User)
        /// gives typeof(USERP_T), or null when the type is not listed.
        /// </summary>
        public static Type GetPlatformType(Type type)
        {
            // The null check makes the table fill only once; later calls skip straight to the
            // lookup.
            if (platformTypes == null)
            {
                // Entries are set through the indexer rather than Add, so a key assigned twice
                // keeps its last value instead of throwing.
                platformTypes = new Dictionary<Type, Type>();
                platformTypes[typeof(User)] = typeof(USERP_T);
                platformTypes[typeof(PermissionGroup)] = typeof(QGRPP_T);
                platformTypes[typeof(DoorType)] = typeof(DTYPEP_T);
                platformTypes[typeof(MenuGroup)] = typeof(MGRPP_T);
                platformTypes[typeof(ProcessGroup)] = typeof(PGRPP_T);
                platformTypes[typeof(FobTemplate)] = typeof(FPLATEP_T);
                platformTypes[typeof(Interlock)] = typeof(ILOCKP_T);
                platformTypes[typeof(AreaList)] = typeof(ALISTP_T);
                platformTypes[typeof(DoorList)] = typeof(DLISTP_T);
                platformTypes[typeof(LiftFloorList)] = typeof(FLISTP_T);
                platformTypes[typeof(LiftCarList)] = typeof(LLISTP_T);
                platformTypes[typeof(AuxiliaryList)] = typeof(XLISTP_T);
                platformTypes[typeof(TelephoneNumberList)] = typeof(TLISTP_T);
                platformTypes[typeof(TimePeriod)] = typeof(TPERIODP_T);
                platformTypes[typeof(Schedule)] = typeof(SCHEDULEP_T);
                platformTypes[typeof(Holiday)] = typeof(HOLIDAYP_T);
                platformTypes[typeof(LCDMessage)] = typeof(LCDMSGP_T);
                platformTypes[typeof(Area)] = typeof(AREAP_T);
                platformTypes[typeof(Door)] = typeof(DOORP_T);
                platformTypes[typeof(LiftFloor)] = typeof(FLOORP_T);
                platformTypes[typeof(LiftCar)] = typeof(LIFTP_T);
                platformTypes[typeof(LiftGroup)] = typeof(LGROUPP_T);
                platformTypes[typeof(Input)] = typeof(INPUTP_T);
                platformTypes[typeof(Auxiliary)] = typeof(AUXP_T);
                platformTypes[typeof(EndOfLine)] = typeof(EOLP_T);
                platformTypes[typeof(CardFormat)] = typeof(CARD_FORMATP_T);
                platformTypes[typeof(CardTemplate)] = typeof(CARD_TEMPLATEP_T);
                platformTypes[typeof(Macro)] = typeof(MACROP_T);
                platformTypes[typeof(GeneralVariable)] = typeof(GVARP_T);
                platformTypes[typeof(Compare)] = typeof(COMPAREP_T);
                platformTypes[typeof(Calibration)] = typeof(ALOGCALP_T);
                platformTypes[typeof(AirConditioner)] = typeof(AIRCONP_T);
                platformTypes[typeof(CommsTask)] = typeof(CTASKP_T);
                platformTypes[typeof(TelephoneNumber)] = typeof(TNUMP_T);
                platformTypes[typeof(GeneralVariable)] = typeof(GVARP_T);
                platformTypes[typeof(NamedAction)] = typeof(PACTIONP_T);
                platformTypes[typeof(NetworkInterface)] = typeof(NICP_T);
                platformTypes[typeof(DNSName)] = typeof(DNSP_T);
                platformTypes[typeof(Apartment)] = typeof(APARTMENTP_T);
                platformTypes[typeof(ActionList)] = typeof(ACTIONLISTP_T);
                platformTypes[typeof(CompoundEntity)] = typeof(CENTITYP_T);
                platformTypes[typeof(GeneralTimer)] = typeof(GTIMERP_T);
                platformTypes[typeof(Review)] = typeof(REVIEW_T);
                platformTypes[typeof(ControlModule)] = typeof(CM_MODP_T);
                platformTypes[typeof(LCDTerminal)] = typeof(LT_MODP_T);
                platformTypes[typeof(PowerSupplyModule)] = typeof(PM_MODP_T);
                platformTypes[typeof(GraphicTerminal)] = typeof(GT_MODP_T);
                platformTypes[typeof(ExpanderModule)] = typeof(ZE_MODP_T);
                platformTypes[typeof(ReaderModule)] = typeof(TR_MODP_T);
                platformTypes[typeof(IntelligentReaderModule)] = typeof(FR_MODP_T);
                platformTypes[typeof(RadioExpanderModule)] = typeof(RE_MODP_T);
                platformTypes[typeof(VirtualModule)] = typeof(VM_MODP_T);
                platformTypes[typeof(FobTemplate)] = typeof(FPLATEP_T);
                platformTypes[typeof(QualifiedDoorType)] = typeof(QDTYPEP_T);
                platformTypes[typeof(LiftType)] = typeof(LTYPEP_T);
                platformTypes[typeof(QualifiedLiftType)] = typeof(QLTYPEP_T);
                platformTypes[typeof(AutomationPrimitive)] = typeof(AUTOP_T);
                platformTypes[typeof(ForeignEntity)] = typeof(FOREIGNP_T);
                platformTypes[typeof(Locker)] = typeof(LOCKERP_T);
                platformTypes[typeof(LockerBank)] = typeof(LBANKP_T);
            }
            // Checking ContainsKey first turns a missing type into a null return rather than a
            // KeyNotFoundException.
            if (platformTypes.ContainsKey(type))
            {
                return platformTypes[type];
            }
            return null;
        }

        /// <summary>
        /// Returns the database object type for a platform type, for example typeof(DOORP_T) gives
        /// typeof(Door), or null when nothing maps to it.
        /// </summary>
        public static Type GetDbObjectType(Type type)
        {
            if (dbObjectTypes == null)
            {
                dbObjectTypes = new Dictionary<Type, Type>();
                // The reverse table is built from the forward one, so when the forward table does
                // not exist yet, GetPlatformType is called once with an arbitrary listed type.
                // That call fills platformTypes, and its result is discarded.
                if (platformTypes == null)
                {
                    var newBaseType = GetPlatformType(typeof(User));
                }
                // Each forward pair is inverted. If two database object types shared one platform
                // type, only one of them would remain in the reverse table.
                foreach (var typeTranslation in platformTypes)
                {
                    dbObjectTypes[typeTranslation.Value] = typeTranslation.Key;
                }
            }
            // As in GetPlatformType, an unknown type returns null instead of throwing.
            if (dbObjectTypes.ContainsKey(type))
            {
                return dbObjectTypes[type];
            }
            return null;
        }
    }
}
