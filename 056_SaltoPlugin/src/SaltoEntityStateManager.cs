/*
 * Keeps an in-memory map from Integriti entities to their Salto IDs for one integrated device, and
 * keeps the reverse links between time periods and the doors, users and groups that use them.
 * BuildEntityMap loads the map from the device's ThirdPartyEntityId records, plus the related-ID
 * lists kept in SaltoStateData. The Add and Remove methods then keep both the map and the reverse
 * maps in step. RefreshTimePeriodLists writes the time period links back into the state data.
 * MigrateToNewStateStructure runs once: it turns the older per-type dictionaries into
 * ThirdPartyEntityId records and related-ID lists, then sets them to null.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM.LinqLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SaltoPlugin
{
    public class SaltoEntityStateManager
    {
        #region Class members and Constructor

        /// <summary>
        /// Its ID filters the records BuildEntityMap loads and is stamped on every record
        /// CreateThirdPartyEntityId builds, so the two stay matched.
        /// </summary>
        private DeviceInfo _deviceInfo;
        private LoggingOracle loggingOracle;
        private SaltoStateData stateData;
        /// <summary>
        /// Keyed by Integriti type, then by Integriti entity ID. It stays null until BuildEntityMap
        /// runs, so every lookup through GetSaltoEntityMap depends on that call coming first.
        /// </summary>
        private Dictionary<Type, XmlDictionary<long, SaltoEntity>> entityMap;

        public SaltoEntityStateManager(DeviceInfo deviceInfo, SaltoStateData stateData, LoggingOracle loggingOracle)
        {
            _deviceInfo = deviceInfo;
            this.loggingOracle = loggingOracle;
            this.StateData = stateData;
        }

        public SaltoStateData StateData
        {
            get => stateData;
            private set => stateData = value;
        }
        public Dictionary<Type, XmlDictionary<long, SaltoEntity>> EntityMap { get => entityMap; private set => entityMap = value; }


        #endregion Class members and Constructor

        #region Entity management

        /// <summary>
        /// Replaces any earlier map. Reading the same records again gives the same result, so
        /// calling this a second time only rebuilds the map.
        /// </summary>
        public void BuildEntityMap(IApiSession session)
        {
            EntityMap = new Dictionary<Type, XmlDictionary<long, SaltoEntity>>()
                {
                    { typeof(User), new XmlDictionary<long, SaltoEntity>() },
                    { typeof(Door), new XmlDictionary<long, SaltoEntity>() },
                    { typeof(DoorList), new XmlDictionary<long, SaltoEntity>() },
                    { typeof(PermissionGroup), new XmlDictionary<long, SaltoEntity>() },
                    { typeof(TimePeriod), new XmlDictionary<long, SaltoEntity>() },
                };

            // Keyed by Entity_ID, so the entity query below can fetch only the entities this
            // device has IDs for. ToDictionary throws if two records share an Entity_ID.
            Dictionary<long, IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId> relevantEntityIds = session.Query<IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId>()
                .Where(x => x.IntegratedDevice_ID == _deviceInfo.ID)
                .ToDictionary((x) => x.Entity_ID, (x) => x);

            var relevantEntityIDs = relevantEntityIds
                .Select(x => x.Key)
                .ToHashSet();

            var entities = session.Query<IXLAVO.Integriti.DbObjects.Entity>()
                .Where(x => relevantEntityIDs.Contains(x.ID))
                .ToList();

            foreach (IXLAVO.Integriti.DbObjects.Entity entity in entities)
            {
                // The entities come from this dictionary's keys, so the lookup normally succeeds.
                // If it fails, the method returns and adds none of the remaining entities.
                if (!relevantEntityIds.TryGetValue(entity.ID, out var entityIDEntry))
                {
                    return;
                }

                var itype = entity.Type;
                var saltoEntity = new SaltoEntity();
                saltoEntity.Name = entity.Name;
                // The ID class follows the entity type: users and time periods get types that can
                // hold more than one Salto ID, while doors and groups get the plain type.
                saltoEntity.EntityID = GetIDInstance(itype);

                // Restores the Salto ID or IDs from the stored string, which
                // CreateThirdPartyEntityId built with GetSerialisedID.
                saltoEntity.EntityID.SetSerialisedID(entityIDEntry.ThirdPartyId);


                switch (entity.Type)
                {
                    case EntityType.User:
                        {
                            // Stores the distinct card type IDs of the user's cards.
                            // AddSaltoEntity replaces this set later from a request.
                            saltoEntity.CardTemplateIDs = (entity as User).Cards.Select(x => x.CardType.ID).Distinct().ToHashSet();
                        }
                        break;
                    case EntityType.TimePeriod:
                        AddTimePeriodDefinitions(saltoEntity, entity.ID);
                        break;
                    case EntityType.Door: break;
                    case EntityType.PermissionGroup: break;
                    case EntityType.DoorList: break;
                    // Only the five types registered in EntityMap are accepted; any other type
                    // stops the build with an exception.
                    default: throw new Exception("Entity type not expected");
                }
                // Looked up by runtime type, which must equal one of the five keys above. Add
                // throws if the same entity ID comes twice.
                EntityMap[entity.GetType()].Add(entity.ID, saltoEntity);
            }
        }

        /// <summary>
        /// Must cover the same entity types as BuildEntityMap's switch, or the build throws before
        /// reaching it.
        /// </summary>
        private SaltoEntityID GetIDInstance(EntityType eType)
        {
            switch (eType)
            {
                case EntityType.PermissionGroup:
                case EntityType.DoorList:
                case EntityType.Door:
                    {
                        return new SaltoEntityID();
                    }
                case EntityType.User: { return new SaltoUserID(); }
                case EntityType.TimePeriod: { return new SaltoTimePeriodID(); }
                default: throw new Exception("Entity type not expected");
            }
        }

        /// <summary>
        /// Gives a loaded time period both related-ID sets, TimezoneTable and TimedPeriodTable, so
        /// later Add, Remove and Contains calls never miss a key. The stored lists are copied into
        /// new sets, so duplicates collapse and later edits leave the stored lists unchanged until
        /// RefreshTimePeriodLists writes them back.
        /// </summary>
        private void AddTimePeriodDefinitions(SaltoEntity savedTimePeriod, long timePeriodID)
        {
            if (savedTimePeriod.RelatedIDsByType is null) savedTimePeriod.RelatedIDsByType = new XmlDictionary<SaltoEntityType, HashSet<(SaltoEntityType saltoType, long ID)>>();

            if (stateData.TimezoneTableToRelatedIDMap.TryGetValue(timePeriodID, out var tpxReferences))
            {
                savedTimePeriod.RelatedIDsByType[SaltoEntityType.TimezoneTable] = tpxReferences.ToHashSet();
            }
            else
            {
                savedTimePeriod.RelatedIDsByType[SaltoEntityType.TimezoneTable] = new HashSet<(SaltoEntityType saltoType, long ID)>();
            }

            if (stateData.TimedPeriodTableToRelatedIDMap.TryGetValue(timePeriodID, out var tppReferences))
            {
                savedTimePeriod.RelatedIDsByType[SaltoEntityType.TimedPeriodTable] = tppReferences.ToHashSet();
            }
            else
            {
                savedTimePeriod.RelatedIDsByType[SaltoEntityType.TimedPeriodTable] = new HashSet<(SaltoEntityType saltoType, long ID)>();
            }

        }


        /// <summary>
        /// Throws for a type that BuildEntityMap did not register.
        /// </summary>
        public XmlDictionary<long, SaltoEntity> GetSaltoEntityMap(Type type)
        {
            if (!EntityMap.TryGetValue(type, out var internalEntityMap))
            {
                throw new Exception($"Missing Map for {type}");
            }
            return internalEntityMap;
        }

        public void RemoveSaltoEntity(long integritiID, Type entityType, SaltoEntityType saltoType)
        {
            var internalEntityMap = GetSaltoEntityMap(entityType);
            // Door, Group and Zone entries hold one Salto ID, so removing that ID removes the
            // whole entry.
            if (saltoType == SaltoEntityType.Door || saltoType == SaltoEntityType.Group || saltoType == SaltoEntityType.Zone)
            {
                internalEntityMap.Remove(integritiID);
            }
            else
            {
                // The other Salto types share one Integriti entry. For example, a time period with
                // both a TimezoneTable and a TimedPeriodTable ID keeps its entry when only the
                // TimezoneTable ID is removed. The entry goes only after its last ID is gone.
                if (internalEntityMap.TryGetValue(integritiID, out var entity))
                {
                    IComplexSaltoEntityID entityID = entity.EntityID as IComplexSaltoEntityID;
                    // Reaching here with a plain SaltoEntityID means the Salto type and the stored
                    // ID class disagree, so the method throws rather than guess.
                    if (entityID is null) throw new Exception();

                    entityID.RemoveID(saltoType);
                    if (entityID.HasNoID())
                    {
                        internalEntityMap.Remove(integritiID);
                    }
                }
            }

        }
        public void AddSaltoEntity(SaltoSHIPRequest request)
        {
            this.AddSaltoEntity(request.IntegritiEntityType, request.IntegritiEntityID, request.IntegritiEntityName, request.SaltoEntityType, request.SaltoID, request.CardTemplateIDs);
        }

        /// <summary>
        /// Creates the entry on first use, then sets or replaces the ID for saltoType. Calling it
        /// again for the same entity and Salto type updates in place. A second Salto type adds a
        /// further ID to the same complex ID.
        /// </summary>
        public void AddSaltoEntity(Type integritiType, long integritiID, string entityName, SaltoEntityType saltoType, string saltoID, HashSet<long> cardTemplateIDs = null)
        {
            var internalEntityMap = GetSaltoEntityMap(integritiType);
            if (!internalEntityMap.TryGetValue(integritiID, out var matchingEntry))
            {
                matchingEntry = new SaltoEntity(saltoID, entityName, saltoType);
                if (integritiType == typeof(TimePeriod))
                {
                    // New time periods get both empty related-ID sets, as AddTimePeriodDefinitions
                    // gives loaded ones, so AddRelatedIDToSaltoEntity can index them at once.
                    matchingEntry.RelatedIDsByType = new XmlDictionary<SaltoEntityType, HashSet<(SaltoEntityType saltoType, long ID)>>();
                    matchingEntry.RelatedIDsByType[SaltoEntityType.TimezoneTable] = new HashSet<(SaltoEntityType, long)>();
                    matchingEntry.RelatedIDsByType[SaltoEntityType.TimedPeriodTable] = new HashSet<(SaltoEntityType, long)>();


                }
                internalEntityMap[integritiID] = matchingEntry;
            }

            matchingEntry.EntityID.SetID(saltoID, saltoType);
            // The name is overwritten on every call, so the most recent request's name wins.
            matchingEntry.Name = entityName;

            if (integritiType == typeof(User))
            {
                // Replaced on every user call, including with null when the caller passes no card
                // template IDs.
                matchingEntry.CardTemplateIDs = cardTemplateIDs;
            }
        }

        /// <summary>
        /// Records the link in two places: in the time period entry's set and in the matching
        /// reverse map in the state data. The entity and the saltoType set must already exist,
        /// since they are indexed directly.
        /// </summary>
        public void AddRelatedIDToSaltoEntity((SaltoEntityType saltoType, long ID) relatedID, long entityID, Type entityType, SaltoEntityType saltoType)
        {
            GetSaltoEntityMap(entityType)[entityID].RelatedIDsByType[saltoType].Add(relatedID);

            if (relatedID.saltoType == SaltoEntityType.Door)
            {
                // A door maps to one time period, so linking a door again overwrites its earlier
                // time period.
                this.stateData.DoorToTimePeriodRefMap[relatedID.ID] = entityID;
            }
            else
            {
                // Groups, users and other non-door IDs can point to many time periods, so each
                // gets a set that is created on first use.
                if (!this.stateData.PermissionContainerToTimePeriodRefMap.TryGetValue(relatedID.ID, out var timePeriods))
                {
                    timePeriods = new HashSet<long>();
                    this.stateData.PermissionContainerToTimePeriodRefMap[relatedID.ID] = timePeriods;
                }
                timePeriods.Add(entityID);
            }
        }
        /// <summary>
        /// Reverses AddRelatedIDToSaltoEntity. A door's reverse entry is deleted whichever time
        /// period it pointed to. A container's set is kept even when it becomes empty.
        /// </summary>
        public void RemoveRelatedIDToSaltoEntity((SaltoEntityType saltoType, long ID) relatedID, long entityID, Type entityType, SaltoEntityType saltoType)
        {
            GetSaltoEntityMap(entityType)[entityID].RelatedIDsByType[saltoType].Remove(relatedID);

            if (relatedID.saltoType == SaltoEntityType.Door)
            {
                this.stateData.DoorToTimePeriodRefMap.Remove(relatedID.ID);
            }
            else
            {
                if (!this.stateData.PermissionContainerToTimePeriodRefMap.TryGetValue(relatedID.ID, out var timePeriods)) return;
                timePeriods.Remove(entityID);
            }
        }
        public bool IsIDRelatedToSaltoEntity((SaltoEntityType saltoType, long ID) relatedID, long entityID, Type entityType, SaltoEntityType saltoType)
        {
            return GetSaltoEntityMap(entityType)[entityID].RelatedIDsByType[saltoType].Contains(relatedID);
        }

        /// <summary>
        /// Checks only the set for saltoType. A true result means RemoveSaltoEntity ran for that
        /// type. For a time period that still holds another Salto ID, the entry stays in the map
        /// and only that one ID is dropped.
        /// </summary>
        public bool RemoveSaltoEntityIfNoRelatedIDs(long entityID, Type entityType, SaltoEntityType saltoType)
        {
            if (GetSaltoEntityMap(entityType).TryGetValue(entityID, out var entity))
            {
                if (!entity.RelatedIDsByType[saltoType].Any())
                {
                    this.RemoveSaltoEntity(entityID, entityType, saltoType);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a new set each time: at most one ID for a door, every linked time period for
        /// other types, and an empty set when nothing is linked.
        /// </summary>
        public HashSet<long> GetReferencedTimePeriodIDs(SaltoEntityType saltoType, long referencerID)
        {
            var returnSet = new List<long>();

            if (saltoType == SaltoEntityType.Door)
            {
                if (stateData.DoorToTimePeriodRefMap.TryGetValue(referencerID, out var source)) returnSet.Add(source);
            }
            else
            {
                if (this.stateData.PermissionContainerToTimePeriodRefMap.TryGetValue(referencerID, out var timePeriods))
                {
                    returnSet.AddRange(timePeriods);
                }
            }

            return returnSet.ToHashSet();
        }

        #endregion Entity management

        #region Persistent state management

        /// <summary>
        /// Copies each time period's related sets into the state data lists.
        /// AddTimePeriodDefinitions reads these lists back on the next BuildEntityMap, so changes
        /// made since then are kept only after this runs.
        /// </summary>
        internal void RefreshTimePeriodLists()
        {
            foreach (var tp in EntityMap[typeof(TimePeriod)])
            {
                if (tp.Value.RelatedIDsByType.TryGetValue(SaltoEntityType.TimedPeriodTable, out var tppRefs))
                {
                    stateData.TimedPeriodTableToRelatedIDMap[tp.Key] = tppRefs.ToList();
                }
                if (tp.Value.RelatedIDsByType.TryGetValue(SaltoEntityType.TimezoneTable, out var tpxRefs))
                {
                    stateData.TimezoneTableToRelatedIDMap[tp.Key] = tpxRefs.ToList();
                }
            }
        }

        /// <summary>
        /// Moves the legacy saved state into third party ID records. Returns true if the migration
        /// was performed, and false if the state had already been migrated.
        /// </summary>
        public bool MigrateToNewStateStructure(IApiSession session)
        {
            // The flag is set only at the end, so it makes the migration a one-time step once it
            // has finished.
            if (this.StateData.HasPerformedIDMigration) return false;

            // BuildTimePeriodState writes into these two maps by index, so they must exist before
            // it runs.
            if (this.stateData.TimezoneTableToRelatedIDMap == null)
            {
                this.stateData.TimezoneTableToRelatedIDMap = new XmlDictionary<long, List<(SaltoEntityType saltoType, long ID)>>();
            }

            if (this.stateData.TimedPeriodTableToRelatedIDMap == null)
            {
                this.stateData.TimedPeriodTableToRelatedIDMap = new XmlDictionary<long, List<(SaltoEntityType saltoType, long ID)>>();
            }

            BuildThirdPartyIDRecords(session);

            // Each older map is set to null right after its records are saved. Other code reading
            // the state therefore sees either the older form or nothing for that type.
            SaveEntitiesAsThirdPartyIdRecords(session, stateData.IntegritiToSaltoDoorMap);
            this.stateData.IntegritiToSaltoDoorMap = null;

            SaveEntitiesAsThirdPartyIdRecords(session, stateData.IntegritiToSaltoGroupMap);
            this.stateData.IntegritiToSaltoGroupMap = null;

            SaveEntitiesAsThirdPartyIdRecords(session, stateData.IntegritiToSaltoZoneMap);
            this.stateData.IntegritiToSaltoZoneMap = null;

            BuildTimePeriodState(session);

            this.StateData.HasPerformedIDMigration = true;

            return true;
        }

        void SaveEntitiesAsThirdPartyIdRecords(IApiSession session, Dictionary<long, SaltoEntity> entities)
        {
            foreach (var entry in entities)
            {
                var log = CreateThirdPartyEntityId(entry.Key, entry.Value.ID);
                session.Save(log);
            }
        }

        /// <summary>
        /// Each older user entry becomes a SaltoUserID holding only the User ID, so BuildEntityMap
        /// can later restore it as a complex ID.
        /// </summary>
        void BuildThirdPartyIDRecords(IApiSession session)
        {
            foreach (var entry in stateData.IntegritiToSaltoUserMap)
            {
                SaltoUserID userID = new SaltoUserID();
                userID.SetID(entry.Value.ID, SaltoEntityType.User);

                var log = CreateThirdPartyEntityId(entry.Key, userID);

                session.Save(log);
            }
            stateData.IntegritiToSaltoUserMap = null;
        }

        /// <summary>
        /// Merges the TimezoneTable and TimedPeriodTable maps by Integriti ID into one
        /// SaltoTimePeriodID per time period. For example, time period 7 found in both maps gives
        /// one record holding both IDs. Time period 9 found only in the TimedPeriodTable map is
        /// handled by the second loop and gives a record with just that ID.
        /// </summary>
        void BuildTimePeriodState(IApiSession session)
        {
            var timePeriodIDSaltoEntities = this.stateData.IntegritiToSaltoTimezoneTableMap;
            // Copied so that matched entries can be removed while the first loop runs, leaving
            // only the unmatched TimedPeriodTable entries for the second loop.
            var timePeriodEntities = this.stateData.IntegritiToSaltoTimedPeriodTableMap.ToDictionary(x => x.Key, x => x.Value);

            foreach (var tpIDEntry in timePeriodIDSaltoEntities)
            {
                var tpEntitySaltoEntityID = new SaltoTimePeriodID();
                tpEntitySaltoEntityID.SetID(tpIDEntry.Value.ID, SaltoEntityType.TimezoneTable);

                this.stateData.TimezoneTableToRelatedIDMap[tpIDEntry.Key] = CreateRelatedIDsCollection(tpIDEntry.Value.RelatedIDs, tpIDEntry.Key);

                if (timePeriodEntities.TryGetValue(tpIDEntry.Key, out var tpIDSaltoEntity))
                {
                    tpEntitySaltoEntityID.SetID(tpIDSaltoEntity.ID, SaltoEntityType.TimedPeriodTable);
                    this.stateData.TimedPeriodTableToRelatedIDMap[tpIDEntry.Key] = CreateRelatedIDsCollection(tpIDSaltoEntity.RelatedIDs, tpIDEntry.Key);
                    // Removing the match here stops the second loop from saving a second record
                    // for the same time period.
                    timePeriodEntities.Remove(tpIDEntry.Key);
                }

                var log = CreateThirdPartyEntityId(tpIDEntry.Key, tpEntitySaltoEntityID);
                session.Save(log);
            }

            foreach (var tpEntitySaltoEntityEntry in timePeriodEntities)
            {
                var tpEntitySaltoEntityID = new SaltoTimePeriodID();
                tpEntitySaltoEntityID.SetID(tpEntitySaltoEntityEntry.Value.ID, SaltoEntityType.TimedPeriodTable);

                this.stateData.TimedPeriodTableToRelatedIDMap[tpEntitySaltoEntityEntry.Key] = CreateRelatedIDsCollection(tpEntitySaltoEntityEntry.Value.RelatedIDs, tpEntitySaltoEntityEntry.Key);

                var log = CreateThirdPartyEntityId(tpEntitySaltoEntityEntry.Key, tpEntitySaltoEntityID);
                session.Save(log);
            }

            this.stateData.IntegritiToSaltoTimedPeriodTableMap = null;
            this.stateData.IntegritiToSaltoTimezoneTableMap = null;
        }

        /// <summary>
        /// Stores the serialised form, which SetSerialisedID in BuildEntityMap turns back into an
        /// ID object.
        /// </summary>
        IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId CreateThirdPartyEntityId(long id, SaltoEntityID saltoID)
        {
            return CreateThirdPartyEntityId(id, saltoID.GetSerialisedID());
        }

        IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId CreateThirdPartyEntityId(long id, string saltoID)
        {
            IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId log = new ThirdPartyEntityId();
            log.Entity_ID = id;
            log.IntegratedDevice_ID = this._deviceInfo.ID;
            log.ThirdPartyId = saltoID;
            // The record uses the enum's default sync direction and has action logging turned on.
            log.SyncDirection = default(ThirdPartySyncDirection);
            log.LogThirdPartyActions = true;
            return log;
        }

        /// <summary>
        /// Keeps only IDs whose type, read by NaturalKey.GetEntityType, is User, PermissionGroup or
        /// Door, mapped to the Salto types User, Group and Door. All others are skipped. It also
        /// fills the reverse maps in the same way AddRelatedIDToSaltoEntity does, so migrated links
        /// can be found from both sides.
        /// </summary>
        List<(SaltoEntityType saltoType, long ID)> CreateRelatedIDsCollection(HashSet<long> relatedIDs, long sourceID)
        {
            var returnList = new List<(SaltoEntityType saltoType, long ID)>();
            foreach (var id in relatedIDs)
            {
                EntityType timePeriodType = NaturalKey.GetEntityType(id);
                SaltoEntityType sType;
                switch (timePeriodType)
                {
                    case EntityType.User:
                        {
                            sType = SaltoEntityType.User;
                            break;
                        }
                    case EntityType.PermissionGroup:
                        {
                            sType = SaltoEntityType.Group;
                            break;
                        }
                    case EntityType.Door:
                        {
                            sType = SaltoEntityType.Door;
                            break;
                        }
                    // An unsupported type is skipped, so it appears neither in the list nor in the
                    // reverse maps.
                    default: continue;
                };

                returnList.Add((sType, id));
                if (sType == SaltoEntityType.Door)
                {
                    // As in AddRelatedIDToSaltoEntity, a door keeps one time period, and the later
                    // one wins if it is listed twice.
                    this.stateData.DoorToTimePeriodRefMap[id] = sourceID;
                }
                else
                {
                    if (!this.stateData.PermissionContainerToTimePeriodRefMap.TryGetValue(id, out var timePeriods))
                    {
                        timePeriods = new HashSet<long>();
                        this.stateData.PermissionContainerToTimePeriodRefMap[id] = timePeriods;
                    }
                    timePeriods.Add(sourceID);
                }
            }
            return returnList;
        }

        #endregion Persistent state management
    }
}
