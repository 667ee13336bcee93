/*
 * Turns entity changes for time periods, users and doors into sync objects for the third-party
 * lock system. ConvertToDTO reads the entity type from the change's natural key and hands the
 * change to a converter for that type. The door converter builds an actuator with its time zone,
 * TimePro profile and gateway. The time-period converter emits one profile per controller that
 * references the period. Both read the shared stateData maps, which tie a time period ID to each
 * controller's index and its users or doors. Initialise sets up the custom fields and refreshes
 * join states through the device's connection manager.
 */
namespace TorreNo
{
    using IXLAVO.Integration.Util;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Doors;
    using IXLAVO.Integriti.Integration.IntegritiInterface;
    using IXLAVO.Util;
    using Support;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IInterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using LogLevel = IXLAVO.Logging.LogLevel;

    /// <summary>
    /// Logic to convert changes in Integriti to changes in 3rd party system entities
    /// </summary>
    public partial class DormakabaEntityManager : CustomFieldManager
    {
        /// <summary>
        /// Keys passed to CustomFieldAccessor.GetValue: the TimePro function key is read from time
        /// periods, and the gateway key is read from doors.
        /// </summary>
        public const string USER_OFFICE_INDIVIDUAL_KEYNAME = @"cf_DormakabaOfficeIndividual";
        public const string TIME_PERIOD_PRO_FUNCTION_KEYNAME = @"cf_DormakabaTimeProFunction";
        public const string DOOR_GATEWAY_KEYNAME = @"cf_DormakabaGateway";

        /// <summary>
        /// Global config for the integration, connection settings, etc.
        /// </summary>
        DormakabaSystemData systemData;
        /// <summary>
        /// Data that persists between session.
        /// </summary>
        DormakabaStateData stateData;

        /// <summary>
        /// Get the Key plan from the Id.
        /// </summary>
        Dictionary<int, DormakabaKeyPlan> keyPlans;

        List<QueuedTimePeriodUpdate> PendingUpdates;

        LoggingOracle logger;

        EventHandler persistStateDataHandler;
        EventHandler<DormakabaThirdPartyIDUpdate> thirdPartyIdUpdatedHandler;

        private HashSet<long> changedDoorIds = new HashSet<long>();

        /// <summary>
        /// Callers outside the assembly can read the handler, but only code inside the assembly can
        /// replace it.
        /// </summary>
        public EventHandler PersistStateData
        {
            get { return persistStateDataHandler; }
            internal set { persistStateDataHandler = value; }
        }

        public EventHandler<DormakabaThirdPartyIDUpdate> ThirdPartyIDUpdated
        {
            get { return thirdPartyIdUpdatedHandler; }
            internal set { thirdPartyIdUpdatedHandler = value; }
        }

        /// <summary>
        /// Maps each function's enum description to its enum value. The converters index this
        /// dictionary with the string stored in a time period's custom field, so that string must
        /// equal a description exactly, or the lookup throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, object> m_timeProFunctions = new Dictionary<string, object>()
        {
            {DormakabaTimeProFunction.Standard.GetEnumDescription(), DormakabaTimeProFunction.Standard},
            {DormakabaTimeProFunction.Office.GetEnumDescription(), DormakabaTimeProFunction.Office},
            {DormakabaTimeProFunction.OfficeIndividual.GetEnumDescription(), DormakabaTimeProFunction.OfficeIndividual},
            {DormakabaTimeProFunction.OfficeMedia.GetEnumDescription(), DormakabaTimeProFunction.OfficeMedia},
            {DormakabaTimeProFunction.DayNight.GetEnumDescription(), DormakabaTimeProFunction.DayNight}
        };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="systemData"></param>
        /// <param name="stateData"></param>
        /// <param name="deviceInfo"></param>
        /// <param name="loggingOracle"></param>
        /// <param name="api"></param>
        public DormakabaEntityManager(DormakabaSystemData systemData,
            DormakabaStateData stateData,
            IInterfaceTypes.DeviceInfo deviceInfo,
            LoggingOracle loggingOracle,
            IApi api) : base(api, deviceInfo, "DormakabaEntityManager")
        {
            this.systemData = systemData;
            m_deviceInfo = deviceInfo;
            this.stateData = stateData;
            logger = loggingOracle;
            keyPlans = new Dictionary<int, DormakabaKeyPlan>();
            PendingUpdates = new List<QueuedTimePeriodUpdate>();
        }

        public void Initialise()
        {
            EnsureCustomFieldsSetup();

            // Fetches the request manager for this device, creating it on first use, before its
            // join states are refreshed.
            var connectionManager = DormakabaConnectionManager.GetOrCreateRequestManager(m_deviceInfo);
            connectionManager.UpdateJoinStates();
        }

        /// <param name="change"></param>
        /// <returns></returns>
        internal List<Entity> GetEntitiesToSync(EntityChange change)
        {
            return new List<Entity>();
        }

        public object ConvertToDTO(EntityChange change, Dictionary<long, string> thirdPartyIdMap)
        {
            // A live change carries its object in DBObject. For a deletion, the entity is fetched
            // from the API by ID instead.
            var entity = change.DeleteReason == EntityChangeDeleteType.None ? change.DBObject as Entity : m_api.GetObject<Entity>(change.EntityId);

            try
            {
                // The type comes from the entity ID rather than from the object, so dispatch still
                // works when the entity is a deletion or a cast yields null.
                var entityType = NaturalKey.GetEntityType(change.EntityId);
                switch (entityType)
                {
                    case EntityType.TimePeriod:
                        return ConvertTimePeriodChange(change, entity as TimePeriod);
                    case EntityType.User:
                        return BuildEntityToSync(change, entity as User);
                    case EntityType.Door:
                        return ConvertDoorChange(change, entity);
                }

                // Any entity type other than these three gives null, meaning there is nothing to
                // sync.
                return null;
            }
            catch (Exception e)
            {
                // The error is logged with the entity's name where one is available. It is then
                // rethrown with its original stack, so the caller still sees the failure.
                logger.WriteExceptionToLog("Error deserialising entities. Class: " + (entity?.Name ?? entity?.ToString()) + " Error: ", e);
                throw;
            }
        }

        private DormakabaEntityToSync ConvertDoorChange(EntityChange change, Entity oEntity)
        {
            var thing = new DormakabaDoorToSync();
            thing.EntityName = oEntity?.Name ?? oEntity.ToString();
            thing.EntityID = change.EntityId;
            thing.Type = EntityType.Door;
            // The door's controller keys its keyplan, for deletions as well.
            thing.ControllerID = NaturalKey.GetPartitionOrControllerID(change.EntityId);
            thing.Door = m_api.GetObject<Door>(change.EntityId);
            // Both helpers run before the delete check, so time period and keyplan bookkeeping
            // happens for deletions as well as updates.
            HandleDoorTimePeriodChange(thing, change);
            UpdateDoorKeyPlan(thing, change);

            if (change.DeleteReason != EntityChangeDeleteType.None)
            {
                thing.Delete = true;
                thing.DeleteReason = change.DeleteReason;

                return thing;
            }

            var oDoor = oEntity as Door;
            using (var session = m_api.CreateSession())
            {
                MarkDoorChanged(oDoor, session);
            }

            var oDoorConfig = oDoor.Configuration as DormakabaDoorConfiguration;
            // Any unlock time under 2 seconds, such as 1.5, throws here and aborts the whole
            // conversion. ConvertToDTO logs the exception and rethrows it.
            if (oDoorConfig.UnlockTimeStandard.TotalSeconds < 2)
            {
                throw new Exception("Mininum door unlock duration is 2 seconds. Please update the configuration of " + oDoor.Name + " to be greater.");
            }
            var actuator = new DormakabaActuator(oDoor);

            // A door that has no third-party ID yet gets a fresh GUID. Otherwise the stored ID is
            // parsed, so the existing actuator is updated rather than duplicated. A stored value
            // that is not a GUID makes Guid.Parse throw FormatException.
            if (string.IsNullOrWhiteSpace(change.ThirdPartyId))
            {
                actuator.RealGUID = System.Guid.NewGuid();
            }
            else
            {
                actuator.RealGUID = System.Guid.Parse(change.ThirdPartyId);
            }

            thing.InsideAreaID = oDoorConfig.InsideArea?.ID;
            thing.InsideLocationID = oDoorConfig.InsideLocation?.ID;
            // Returns null when no entry in the device's time zone map matches the controller's
            // TimeZoneInfo.Id, which sends control to the logging branch below.
            var timeZone = FindTimeZoneConversion(oDoor.Controller.TimeZone);

            if (timeZone != null && DormakabaTimeZoneConversion.DormakabaTimeZones.TryGetValue(timeZone.DormakabaTimeZone, out string dormakabaTimeZoneID))
            {
                actuator.TimeZoneId = timeZone.DormakabaTimeZone;
                // The mapped value is a numeric string; Int32.Parse throws if it is not one.
                actuator.TimeZone = Int32.Parse(dormakabaTimeZoneID);
                thing.TimeZoneID = timeZone.IntegritiTimeZone.Id;
            }
            else
            {
                logger.WriteToLog(LogLevel.Error, "Door " + oDoor.Name + " could not get the timezone," + " an incorrect timezone will be synced to Dormakaba." + " Create a ticket for " + m_deviceInfo.Name);
            }

            // Group state data maps a Time Period Id to a dictionary of door code, holding the time period and the doors (by Id) that use it.
            if (oDoorConfig?.TimeProProfile != null)
            {
                // Indexes by profile ID and then by controller ID. If either key is absent,
                // KeyNotFoundException is thrown. Item1 of the tuple is the index this controller
                // uses for the profile.
                var tuple = stateData.TimeProToControllerDoorMap[oDoorConfig.TimeProProfile.ID][oDoor.ControllerID];
                var timePeriodID = tuple.Item1;
                var timeProValue = new DormakabaTimePro(oDoorConfig.TimeProProfile);
                timeProValue.Index = timePeriodID;
                // The function's name is resolved through m_timeProFunctions, and the enum value's
                // ToString result is what gets sent.
                var function = m_timeProFunctions[(string)oDoorConfig.TimeProProfile.CustomFieldAccessor.GetValue(TIME_PERIOD_PRO_FUNCTION_KEYNAME)];
                timeProValue.Function = function.ToString();

                actuator.TimePro = timeProValue;
            }

            var gatewayObj = (string)oDoor.CustomFieldAccessor.GetValue(DormakabaEntityManager.DOOR_GATEWAY_KEYNAME);
            if (systemData.KnownGateways.TryGetValue(gatewayObj, out DormakabaGatewayInfo gateway))
            {
                if (gateway != null) // Gateways are not a required field.
                {
                    var gw = new DormakabaGateway();
                    gw.IPAddress = gateway.IPAddress;
                    gw.Index = gateway.Index;
                    gw.Name = gateway.Name;
                    actuator.Gateway = gw;
                }
            }

            // The controller name and DTO are set only on this non-delete path. A deletion returns
            // with the DTO unset.
            thing.ControllerName = oDoor.Controller.Name;
            thing.DTO = actuator;


            return thing;
        }

        /// <summary>
        /// Matches on the TimeZoneInfo Id string and takes the first matching entry, or null when
        /// none matches.
        /// </summary>
        private DormakabaTimeZoneConversion FindTimeZoneConversion(TimeZoneInfo timeZoneInfo) => systemData.DeviceData.TimeZoneMap.Where(x => x.IntegritiTimeZone.Id == timeZoneInfo.Id).FirstOrDefault();

        private DormakabaEntityToSync ConvertTimePeriodChange(EntityChange change, TimePeriod timePeriod)
        {
            // A period may be referenced through user time profiles, through door TimePro
            // assignments, or through both. Each map gives controller ID mapped to a tuple of
            // index and referencing IDs.
            var timeProValueExists = stateData.TimeProfileToControllerUserMap.TryGetValue(timePeriod.ID, out var timeProValues);
            var timePeriodValueExists = stateData.TimeProToControllerDoorMap.TryGetValue(timePeriod.ID, out var timePeriodValues);
            // A period that neither map references gives null, even when it is being deleted, so
            // unused periods produce no sync traffic.
            if (timeProValueExists == false && timePeriodValueExists == false)
            {
                return null;
            }

            var thing = new DormakabaTimePeriodToSync();
            thing.EntityName = timePeriod.Name ?? timePeriod.ToString();
            thing.EntityID = change.EntityId;
            thing.Type = EntityType.TimePeriod;

            if (change.DeleteReason != EntityChangeDeleteType.None)
            {
                thing.Delete = true;
                thing.DeleteReason = change.DeleteReason;

                return thing;
            }

            var thingProfiles = new List<DormakabaTimeProfile>();
            if (timeProValueExists)
            {
                // Emits one time profile per controller. For example, the entry 5 → (3, {…})
                // yields a profile with ControllerID 5 and Index 3.
                foreach (KeyValuePair<int, (int, HashSet<long>)> kvp in timeProValues)
                {
                    var timePro = new DormakabaTimeProfile(timePeriod);
                    timePro.Index = kvp.Value.Item1;
                    timePro.ControllerID = kvp.Key;

                    thingProfiles.Add(timePro);
                }
            }

            if (timePeriodValueExists)
            {
                // Same pattern for door TimePro entries, with the function added from the period's
                // custom field. When a period is in both maps, the list holds entries of both
                // kinds.
                foreach (KeyValuePair<int, (int, HashSet<long>)> kvp in timePeriodValues)
                {
                    var timePro = new DormakabaTimePro(timePeriod);
                    timePro.Index = kvp.Value.Item1;
                    timePro.ControllerID = kvp.Key;
                    timePro.Function = m_timeProFunctions[(string)timePeriod.CustomFieldAccessor.GetValue(TIME_PERIOD_PRO_FUNCTION_KEYNAME)].ToString();

                    thingProfiles.Add(timePro);
                }
            }
            thing.DTOs = thingProfiles;

            return thing;
        }
    }
}
