using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
namespace Holders {
    using System;
    using System.Collections.Generic;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using EntityIdentityType = IXLAVO.Integriti.DbObjects.EntityManager.EntityIdentityType;

    /// <summary>
    /// Static two-way map between database entity kinds and controller structure kinds, filled once
    /// by the static constructor; every lookup that finds no match yields the shared Unmapped
    /// descriptor instead of null.
    /// </summary>
    public static class EntityStructMap {
        private static List<EntityType> entityTypes;

        private static Dictionary<EntityManager.Entry, EntityDescriptor> byEntityEntry;

        private static Dictionary<StructInfo.Entry, EntityDescriptor> byStructEntry;

        public static readonly EntityDescriptor Unmapped;

        static EntityStructMap() {
            entityTypes = InstanceHolder0905.Invoke();
            byEntityEntry = ValueHolder069.Invoke();
            byStructEntry = InstanceHolder118.Invoke();
            // Unmapped pairs the two None entries, so callers can read its properties without a
            // null check.
            Unmapped = new EntityDescriptor(EntityManager.None, StructInfo.None);
            Register(EntityType.Area, STRUCT_TYPE_T.AREA);
            Register(EntityType.Site, STRUCT_TYPE_T.SITE);
            Register(EntityType.Server, STRUCT_TYPE_T.SERVER);
            Register(EntityType.GSM, STRUCT_TYPE_T.GSM_MODULE);
            Register(EntityType.ModemServer, STRUCT_TYPE_T.MODEM);
            Register(EntityType.SiteDependency, STRUCT_TYPE_T.SITE_DEPENDENCY);
            Register(EntityType.AreaDependency, STRUCT_TYPE_T.AREA_DEPENDENCY);
            Register(EntityType.OperatorProfile, STRUCT_TYPE_T.OPERATOR_PROFILE);
            Register(EntityType.SiteSchedule, STRUCT_TYPE_T.SCHEDULE);
            Register(EntityType.TimeZone, STRUCT_TYPE_T.TIMEZONE);
            Register(EntityType.PhoneNumber, STRUCT_TYPE_T.PHONE_NUMBER_DATABOX);
            Register(EntityType.EmailAddress, STRUCT_TYPE_T.EMAIL_ADDRESS);
            Register(EntityType.CaseType, STRUCT_TYPE_T.CASE_TYPE);
            Register(EntityType.SitePolicies, STRUCT_TYPE_T.SITE_POLICIES);
            Register(EntityType.AreaSchedOpt, STRUCT_TYPE_T.AREA_SCHED_OPT);
            Register(EntityType.DoorSchedOpt, STRUCT_TYPE_T.DOOR_SCHED_OPT);
            Register(EntityType.OutputSchedOpt, STRUCT_TYPE_T.OUTPUT_SCHED_OPT);
            Register(EntityType.SiteCalendar, STRUCT_TYPE_T.SITE_CALENDAR);
            Register(EntityType.DateSchedule, STRUCT_TYPE_T.DATE_SCHEDULE);
            Register(EntityType.Region, STRUCT_TYPE_T.REGION);
            Register(EntityType.ModemConfigProfile, STRUCT_TYPE_T.MODEM_CONFIG_PROFILE);
            Register(EntityType.Schedule, STRUCT_TYPE_T.SCHEDULE_MOD);
            Register(EntityType.AreaGroup, STRUCT_TYPE_T.AREA_GROUP);
            Register(EntityType.Room, STRUCT_TYPE_T.ROOM);
            Register(EntityType.AreaDatabox, STRUCT_TYPE_T.AREA_DATABOX);
            Register(EntityType.SitePolicy, STRUCT_TYPE_T.SITE_POLICY);
            Register(EntityType.Door, STRUCT_TYPE_T.DOOR);
            Register(EntityType.DoorGroup, STRUCT_TYPE_T.DOOR_GROUP);
            Register(EntityType.DoorDatabox, STRUCT_TYPE_T.DOOR_DATABOX);
            Register(EntityType.AlarmInput, STRUCT_TYPE_T.INPUT);
            Register(EntityType.PhysicalInputGroup, STRUCT_TYPE_T.INPUT_GROUP);
            Register(EntityType.InputDatabox, STRUCT_TYPE_T.INPUT_DATABOX);
            Register(EntityType.PhysicalOutput, STRUCT_TYPE_T.OUTPUT);
            Register(EntityType.PhysicalOutputGroup, STRUCT_TYPE_T.OUTPUT_GROUP);
            Register(EntityType.OutputDatabox, STRUCT_TYPE_T.OUTPUT_DATABOX);
            Register(EntityType.ServerDatabox, STRUCT_TYPE_T.SERVER_DATABOX);
            Register(EntityType.SignalSource, STRUCT_TYPE_T.SIGNAL_SOURCE);
            Register(EntityType.SignalSourceGroup, STRUCT_TYPE_T.SIGNAL_SOURCE_GROUP);
            Register(EntityType.SignalSourceDatabox, STRUCT_TYPE_T.SIGNAL_SOURCE_DATABOX);
            Register(EntityType.Operator, STRUCT_TYPE_T.OPERATOR);
            Register(EntityType.OperatorGroup, STRUCT_TYPE_T.OPERATOR_GROUP);
            Register(EntityType.ExposedDevice, STRUCT_TYPE_T.EXPOSED_DEVICE);
            Register(EntityType.ExposedDeviceGroup, STRUCT_TYPE_T.EXPOSED_DEVICE_GROUP);
            Register(EntityType.ExposedDeviceDatabox, STRUCT_TYPE_T.EXPOSED_DEVICE_DATABOX);
            Register(EntityType.CCTV, STRUCT_TYPE_T.CCTV);
            Register(EntityType.CCTVGroup, STRUCT_TYPE_T.CCTV_GROUP);
            Register(EntityType.CCTVDatabox, STRUCT_TYPE_T.CCTV_DATABOX);
            Register(EntityType.CCTVGeneric, STRUCT_TYPE_T.CCTV_GENERIC);
            Register(EntityType.OperationalScene, STRUCT_TYPE_T.OPERATIONAL_SCENE_ENTITY);
            Register(EntityType.OperationalSceneGroup, STRUCT_TYPE_T.OPERATIONAL_SCENE_GROUP_ENTITY);
            Register(EntityType.OperationalSceneDatabox, STRUCT_TYPE_T.OPERATIONAL_SCENE_DATABOX);
            Register(EntityType.LiftGroup, STRUCT_TYPE_T.LIFT_GROUP);
            Register(EntityType.LiftDatabox, STRUCT_TYPE_T.LIFT_DATABOX);
            Register(EntityType.LiftLevel, STRUCT_TYPE_T.LIFT_LEVEL);
            Register(EntityType.LiftLevelDatabox, STRUCT_TYPE_T.LIFT_LEVEL_DATABOX);
            Register(EntityType.SupervisedStation, STRUCT_TYPE_T.SUPERVISED_STATION);
            Register(EntityType.SupervisedStationGroup, STRUCT_TYPE_T.SUPERVISED_STATION_GROUP);
            // These last two use ENTITY_ENUM_T and so go through the overload that also records
            // the kind in entityTypes; moving a line between overloads changes what GetEntityTypes
            // returns.
            Register(EntityType.SupervisedStationDatabox, ENTITY_ENUM_T.SUPERVISED_STATION_DATABOX);
            Register(EntityType.Location, ENTITY_ENUM_T.LOCATION);
        }

        /// <summary>
        /// Returns the live list, not a copy; changes made by a caller are seen by every later
        /// caller.
        /// </summary>
        public static List<EntityType> GetEntityTypes() {
            return entityTypes;
        }

        public static EntityDescriptor Resolve(StructInfo.Entry e) {
            EntityDescriptor f;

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
        /// Tries the structure side first and falls back to the entity side, so a CLR type known to
        /// both resolves through its structure entry.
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
        /// Builds a controller address from a database entity ID; the entity kind is taken from the
        /// ID itself, and the identity kind of that entity decides which address form is used.
        /// </summary>
        public static EntityKey ResolveEntityLink(long e) {
            EntityType i = Sentinel0172.Invoke(e);
            EntityDescriptor f = Resolve(i);

            // Flat and Parent identities address by structure type plus one number taken from the
            // ID; UserIndexed addresses by entity enum, module type and two numbers taken from the
            // ID.
            switch (InstanceHolder09210.Call(InstanceHolder02410.Invoke(i))) {
                case EntityIdentityType.GlobalEntity:
                case EntityIdentityType.ControllerEntity:

                    return new EntityKey(f.StructType, SelfHolder57.Invoke(e));
                case EntityIdentityType.ModulePoint:
                    // The module type comes from a second lookup on a value read out of the ID,
                    // not from the entity's own descriptor.
                    MOD_TYPES_T g = Resolve(BufferSlot.Invoke(e)).ModType;
                    // Both ID parts are cast to int, so any bits above 32 are dropped.
                    return new EntityKey(f.EntityEnum, g, (int)SingletonHolder1410.Invoke(e), (int)IdLowPart.Invoke(e));
            }

            // Any other identity kind yields a default address rather than an error.
            return new EntityKey();
        }

        private static void Register(EntityType e, STRUCT_TYPE_T f) {
            EntityManager.Entry g = InstanceHolder02410.Invoke(e);
            StructInfo.Entry h = InstanceHolder1195.Invoke(f);
            EntityDescriptor i = new EntityDescriptor(g, h);

            // Null and None entries are both skipped, so a kind with no counterpart is never a
            // key; its lookups fall back to Unmapped.
            if (null != g) {
                if (EntityManager.None != g) {
                    SelfHolder0592.Call(byEntityEntry, g, i);
                }
            }

            // The same descriptor object is stored under both keys, so lookups from either side
            // return the same instance.
            if (null != h) {
                if (StructInfo.None != h) {
                    ValueHolder023.Call(byStructEntry, h, i);
                }
            }
        }

        /// <summary>
        /// This overload differs from the STRUCT_TYPE_T one: it also adds the entity's type to
        /// entityTypes, so GetEntityTypes lists only kinds registered through an ENTITY_ENUM_T
        /// value.
        /// </summary>
        private static void Register(EntityType e, ENTITY_ENUM_T f) {
            EntityManager.Entry g = InstanceHolder02410.Invoke(e);
            StructInfo.Entry h = InstanceHolder0364.Invoke(f);
            EntityDescriptor i = new EntityDescriptor(g, h);

            if (null != g) {
                // This runs before the None check, so an entity entry equal to None still has its
                // type added to entityTypes.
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
        /// Pairs one entity entry with one structure entry; each property reads one side, so for
        /// Unmapped or a one-sided registration half the properties come from a None entry.
        /// </summary>
        public sealed class EntityDescriptor {
            private readonly EntityManager.Entry entityEntry;

            private readonly StructInfo.Entry structEntry;

            public EntityDescriptor(EntityManager.Entry e, StructInfo.Entry f) {
                entityEntry = e;
                structEntry = f;
            }

            public EntityType EntityType => SingletonHolder602.Call(entityEntry);

            public Type EntityClrType => SingletonHolder0453.Call(entityEntry);

            public string Name => StaticHolder0952.Call(entityEntry);

            public ModuleType ModuleType => InstanceHolder05010.Call(entityEntry);

            public EntityIdentityType IdentityType => InstanceHolder09210.Call(entityEntry);

            public STRUCT_TYPE_T StructType => Sentinel035.Call(structEntry);

            public ENTITY_ENUM_T EntityEnum => InstanceHolder3.Call(structEntry);

            public MOD_TYPES_T ModType => ValueHolder016.Call(structEntry);

            public Type StructClrType => ValueHolder009.Call(structEntry);
        }
    }
}
