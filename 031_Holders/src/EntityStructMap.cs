/*
 * Keeps a two-way lookup between entity-manager entries and struct-info entries, filled once by
 * the static constructor through a fixed series of Register calls. Each registered pair becomes
 * one EntityDescriptor, stored under its entity entry in one dictionary and under its struct entry
 * in the other, so either side resolves to the same object. The Resolve overloads first convert
 * their key (module type, entity type, struct or enum code, CLR type) into one of the two entry
 * kinds and then look it up. Anything not found yields the shared Unmapped descriptor.
 * ResolveEntityLink builds an EntityKey from a packed long value using these lookups.
 */
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
namespace Holders {
    using System;
    using System.Collections.Generic;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using EntityIdentityType = IXLAVO.Integriti.DbObjects.EntityManager.EntityIdentityType;

    public static class EntityStructMap {
        /// <summary>
        /// Only the ENTITY_ENUM_T overload of Register passes this list to a helper, so what it
        /// holds depends on those registrations.
        /// </summary>
        private static List<EntityType> entityTypes;

        /// <summary>
        /// Keyed by entity entry; it shares its descriptor objects with byStructEntry.
        /// </summary>
        private static Dictionary<EntityManager.Entry, EntityDescriptor> byEntityEntry;

        private static Dictionary<StructInfo.Entry, EntityDescriptor> byStructEntry;

        /// <summary>
        /// Built from the None entries on both sides and returned by every lookup that finds no
        /// match, so callers get this descriptor instead of null.
        /// </summary>
        public static readonly EntityDescriptor Unmapped;

        /// <summary>
        /// The collections must be created before the first Register call, because Register writes
        /// into them. The runtime finishes this constructor before any other member of the class is
        /// used, so no Resolve call can see a half-filled map.
        /// </summary>
        static EntityStructMap() {
            entityTypes = InstanceHolder0905.Invoke();
            byEntityEntry = ValueHolder069.Invoke();
            byStructEntry = InstanceHolder118.Invoke();
            Unmapped = new EntityDescriptor(EntityManager.None, StructInfo.None);
            Register(EntityType.Area, STRUCT_TYPE_T.AREA);
            Register(EntityType.User, STRUCT_TYPE_T.STRUCT_T_USERP);
            Register(EntityType.DoorType, STRUCT_TYPE_T.STRUCT_T_DTYPEP);
            Register(EntityType.MenuGroup, STRUCT_TYPE_T.STRUCT_T_MGRPP);
            Register(EntityType.ProcessGroup, STRUCT_TYPE_T.STRUCT_T_PGRPP);
            Register(EntityType.QPairGroup, STRUCT_TYPE_T.STRUCT_T_QGRPP);
            Register(EntityType.FobTemplate, STRUCT_TYPE_T.STRUCT_T_FPLATEP);
            Register(EntityType.TimePeriod, STRUCT_TYPE_T.STRUCT_T_TPERIODP);
            Register(EntityType.LcdMsg, STRUCT_TYPE_T.STRUCT_T_LCDMSGP);
            Register(EntityType.GeneralVariable, STRUCT_TYPE_T.STRUCT_T_GVARP);
            Register(EntityType.AreaList, STRUCT_TYPE_T.STRUCT_T_ALISTP);
            Register(EntityType.DoorList, STRUCT_TYPE_T.STRUCT_T_DLISTP);
            Register(EntityType.Floor, STRUCT_TYPE_T.STRUCT_T_FLOORP);
            Register(EntityType.FloorList, STRUCT_TYPE_T.STRUCT_T_FLISTP);
            Register(EntityType.LiftCar, STRUCT_TYPE_T.STRUCT_T_LIFTP);
            Register(EntityType.LiftCarList, STRUCT_TYPE_T.STRUCT_T_LLISTP);
            Register(EntityType.Aux, STRUCT_TYPE_T.STRUCT_T_AUXP);
            Register(EntityType.AuxList, STRUCT_TYPE_T.STRUCT_T_XLISTP);
            Register(EntityType.NamedAction, STRUCT_TYPE_T.STRUCT_T_PACTIONP);
            Register(EntityType.Interlock, STRUCT_TYPE_T.STRUCT_T_ILOCKP);
            Register(EntityType.TelNum, STRUCT_TYPE_T.STRUCT_T_TNUMP);
            Register(EntityType.Schedule, STRUCT_TYPE_T.SCHEDULE);
            Register(EntityType.TNumList, STRUCT_TYPE_T.STRUCT_T_TLISTP);
            Register(EntityType.CardFormat, STRUCT_TYPE_T.STRUCT_T_CARD_FORMATP);
            Register(EntityType.GeneralTimer, STRUCT_TYPE_T.STRUCT_T_GTIMERP);
            Register(EntityType.Calibration, STRUCT_TYPE_T.STRUCT_T_ALOGCALP);
            Register(EntityType.Door, STRUCT_TYPE_T.DOOR);
            Register(EntityType.AirCon, STRUCT_TYPE_T.STRUCT_T_AIRCONP);
            Register(EntityType.Macro, STRUCT_TYPE_T.STRUCT_T_MACROP);
            Register(EntityType.Input, STRUCT_TYPE_T.INPUT);
            Register(EntityType.Compare, STRUCT_TYPE_T.STRUCT_T_COMPAREP);
            Register(EntityType.EndOfLine, STRUCT_TYPE_T.STRUCT_T_EOLP);
            Register(EntityType.CardTemplate, STRUCT_TYPE_T.STRUCT_T_CARD_TEMPLATEP);
            Register(EntityType.CommsTask, STRUCT_TYPE_T.STRUCT_T_CTASKP);
            Register(EntityType.QualifiedDoorType, STRUCT_TYPE_T.STRUCT_T_QDTYPEP);
            Register(EntityType.Holiday, STRUCT_TYPE_T.STRUCT_T_HOLIDAYP);
            Register(EntityType.DNSName, STRUCT_TYPE_T.STRUCT_T_DNSP);
            Register(EntityType.Apartment, STRUCT_TYPE_T.STRUCT_T_APARTMENTP);
            Register(EntityType.CompoundEntity, STRUCT_TYPE_T.STRUCT_T_CENTITYP);
            Register(EntityType.ActionList, STRUCT_TYPE_T.STRUCT_T_ACTIONLISTP);
            Register(EntityType.ForeignEntity, STRUCT_TYPE_T.STRUCT_T_FOREIGNP);
            Register(EntityType.Locker, STRUCT_TYPE_T.STRUCT_T_LOCKERP);
            Register(EntityType.LockerBank, STRUCT_TYPE_T.STRUCT_T_LBANKP);
            Register(EntityType.LiftType, STRUCT_TYPE_T.STRUCT_T_LTYPEP);
            Register(EntityType.QualifiedLiftType, STRUCT_TYPE_T.STRUCT_T_QLTYPEP);
            Register(EntityType.NetworkInterface, STRUCT_TYPE_T.STRUCT_T_NICP);
            Register(EntityType.AutomationPrimitive, STRUCT_TYPE_T.STRUCT_T_AUTOP);
            Register(EntityType.ControlModule, STRUCT_TYPE_T.STRUCT_T_CM_MODP);
            Register(EntityType.LCDTerminal, STRUCT_TYPE_T.STRUCT_T_LT_MODP);
            Register(EntityType.LANPowerSupply, STRUCT_TYPE_T.STRUCT_T_PM_MODP);
            Register(EntityType.GraphicTerminal, STRUCT_TYPE_T.STRUCT_T_GT_MODP);
            Register(EntityType.LiftGroup, STRUCT_TYPE_T.STRUCT_T_LGROUPP);
            Register(EntityType.Expander, STRUCT_TYPE_T.STRUCT_T_ZE_MODP);
            Register(EntityType.TwoDoorReader, STRUCT_TYPE_T.STRUCT_T_TR_MODP);
            Register(EntityType.FourDoorReader, STRUCT_TYPE_T.STRUCT_T_FR_MODP);
            Register(EntityType.RadioExpander, STRUCT_TYPE_T.STRUCT_T_RE_MODP);
            Register(EntityType.VirtualModule, STRUCT_TYPE_T.STRUCT_T_VM_MODP);
            // These two types are paired with ENTITY_ENUM_T codes instead of STRUCT_TYPE_T codes,
            // which routes them through the other Register overload.
            Register(EntityType.UserQualification, ENTITY_ENUM_T.ET_QUALIFICATION);
            Register(EntityType.Location, ENTITY_ENUM_T.ET_LOCATION);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes a caller makes show up in every
        /// later call.
        /// </summary>
        public static List<EntityType> GetEntityTypes() {
            return entityTypes;
        }

        public static EntityDescriptor Resolve(StructInfo.Entry e) {
            EntityDescriptor f;

            // f is used only when the helper returns true; on false the method returns Unmapped
            // and f is ignored.
            if ((InstanceHolder08510.Call(byStructEntry, e, out f))) {
                return f;
            }

            return Unmapped;
        }

        public static EntityDescriptor Resolve(EntityManager.Entry e) {
            EntityDescriptor f;

            if ((InstanceHolder1199.Call(byEntityEntry, e, out f))) {
                return f;
            }

            return Unmapped;
        }

        /// <summary>
        /// Each overload from here on converts its key with a helper and then relies on one of the
        /// two entry-based lookups above.
        /// </summary>
        public static EntityDescriptor Resolve(ModuleType e) {
            return Resolve(InstanceHolder0469.Invoke(e));
        }

        public static EntityDescriptor Resolve(EntityType e) {
            return Resolve(InstanceHolder02410.Invoke(e));
        }

        public static EntityDescriptor Resolve(STRUCT_TYPE_T e) {
            return Resolve(InstanceHolder1195.Invoke(e));
        }

        public static EntityDescriptor Resolve(ENTITY_ENUM_T e) {
            return Resolve(InstanceHolder0364.Invoke(e));
        }

        public static EntityDescriptor Resolve(MOD_TYPES_T e) {
            return Resolve(SingletonHolder0533.Invoke(e));
        }

        /// <summary>
        /// The struct side is tried first, so a CLR type that maps on both sides resolves through
        /// its struct entry. Only when both conversions give None does the method return Unmapped.
        /// </summary>
        public static EntityDescriptor Resolve(Type e) {
            StructInfo.Entry f = ClrTypeToStructEntry.Invoke(e);

            if (StructInfo.None != f) {
                return Resolve(f);
            }

            EntityManager.Entry g = SingletonHolder1135.Invoke(e);

            if (EntityManager.None != g) {
                return Resolve(g);
            }

            return Unmapped;
        }

        /// <summary>
        /// The entity type is taken from the packed value, and its identity type decides the key
        /// layout. For GlobalEntity and ControllerEntity, the key is the struct type plus one value
        /// taken from e. For ModulePoint, it is the entity enum, the module's MOD_TYPES_T and two
        /// int parts of e. Any other identity type gives a default EntityKey.
        /// </summary>
        public static EntityKey ResolveEntityLink(long e) {
            EntityType i = Sentinel0172.Invoke(e);
            EntityDescriptor f = Resolve(i);

            switch (InstanceHolder09210.Call(InstanceHolder02410.Invoke(i))) {
                case EntityIdentityType.GlobalEntity:
                case EntityIdentityType.ControllerEntity:

                    return new EntityKey(f.StructType, SelfHolder57.Invoke(e));
                case EntityIdentityType.ModulePoint:
                    // The module type comes from a separate part of e, resolved through the
                    // ModuleType overload. An unknown module gives Unmapped, whose ModType is read
                    // from StructInfo.None.
                    MOD_TYPES_T g = Resolve(BufferSlot.Invoke(e)).ModType;
                    return new EntityKey(f.EntityEnum, g, (int)SingletonHolder1410.Invoke(e), (int)IdLowPart.Invoke(e));
            }

            return new EntityKey();
        }

        /// <summary>
        /// The descriptor is always built, but it is stored only under entries that are neither
        /// null nor None. A pair with one missing side is therefore reachable from the other side
        /// alone.
        /// </summary>
        private static void Register(EntityType e, STRUCT_TYPE_T f) {
            EntityManager.Entry g = InstanceHolder02410.Invoke(e);
            StructInfo.Entry h = InstanceHolder1195.Invoke(f);
            EntityDescriptor i = new EntityDescriptor(g, h);

            if (null != g) {
                if (EntityManager.None != g) {
                    SelfHolder0592.Call(byEntityEntry, g, i);
                }
            }

            if (null != h) {
                if (StructInfo.None != h) {
                    ValueHolder023.Call(byStructEntry, h, i);
                }
            }
        }

        private static void Register(EntityType e, ENTITY_ENUM_T f) {
            EntityManager.Entry g = InstanceHolder02410.Invoke(e);
            StructInfo.Entry h = InstanceHolder0364.Invoke(f);
            EntityDescriptor i = new EntityDescriptor(g, h);

            // This step is the only difference from the STRUCT_TYPE_T overload. Here the helper
            // gets entityTypes together with the EntityType read from the entity entry, and it
            // runs even when that entry is None.
            if (null != g) {
                InstanceHolder1264.Call(entityTypes, SingletonHolder602.Call(g));
            }

            if (null != g) {
                if (EntityManager.None != g) {
                    SelfHolder0592.Call(byEntityEntry, g, i);
                }
            }

            if (null != h) {
                if (StructInfo.None != h) {
                    ValueHolder023.Call(byStructEntry, h, i);
                }
            }
        }

        /// <summary>
        /// Holds one entity entry and one struct entry and never changes after construction. Every
        /// property is recomputed on each read from one of the two entries.
        /// </summary>
        public sealed class EntityDescriptor {
            private readonly EntityManager.Entry entityEntry;

            private readonly StructInfo.Entry structEntry;

            public EntityDescriptor(EntityManager.Entry e, StructInfo.Entry f) {
                entityEntry = e;
                structEntry = f;
            }

            /// <summary>
            /// The properties from here through IdentityType read only the entity entry.
            /// </summary>
            public EntityType EntityType => SingletonHolder602.Call(entityEntry);

            public Type EntityClrType => SingletonHolder0453.Call(entityEntry);

            public string Name => StaticHolder0952.Call(entityEntry);

            public ModuleType ModuleType => InstanceHolder05010.Call(entityEntry);

            public EntityIdentityType IdentityType => InstanceHolder09210.Call(entityEntry);

            /// <summary>
            /// The properties from here to the end read only the struct entry. For Unmapped, both
            /// groups read from the None entries.
            /// </summary>
            public STRUCT_TYPE_T StructType => Sentinel035.Call(structEntry);

            public ENTITY_ENUM_T EntityEnum => InstanceHolder3.Call(structEntry);

            public MOD_TYPES_T ModType => ValueHolder016.Call(structEntry);

            public Type StructClrType => ValueHolder009.Call(structEntry);
        }
    }
}
