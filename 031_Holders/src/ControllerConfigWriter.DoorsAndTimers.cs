/*
 * Converts door and general-timer records between the controller's binary structures and database
 * objects, in both directions. The Build methods decode a DOORP_T or GTIMERP_T from parent.Data at
 * offset 0, find or create the matching entity, copy each field across, add the entity to objs and
 * return success. The Read methods go the other way: they take converter.CurrentEntity, start from
 * a default structure for it, fill its fields, serialize it into a job's Data and queue that job
 * with converter.AddPendingItem. Both directions use the shared converter for entity, area,
 * location and enum lookups, so each field mapping on one side has a mirror on the other.
 */
using System;
using System.Collections.Generic;
using ORM = IXLAVO.ORM;
using CB = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase;
using ENUMS = IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.ServerCommon.Dbi;
using IXLAVO.Integriti.DbObjects.Doors;
using System.Runtime.CompilerServices;
using IXLAVO.Util;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
#pragma warning restore RECS0017 // Possible compare of value type with 'null'
#pragma warning restore RECS0018 // Comparison of floating point numbers with equality operator


        /// <summary>
        /// Decodes a door structure from the start of parent.Data and copies it onto a new or
        /// existing Door, resolving every referenced entity through the converter relative to
        /// parent.Controller.
        /// </summary>
        private SyncResult BuildDoorRecord(ControllerWriteBase parent, List<ORM.DBObject> objs)
        {
            DOORP_T hmsg = CommonCodebase.FromBytes<DOORP_T>(parent.Data, 0);

            Door door = FindOrCreate<Door>(parent);

            // The 32 limit matches the one ReadDoorRecord passes to GetTruncatedName, so names
            // round-trip at the same length.
            SetTruncatedName(door, hmsg.Name, 32u);

            // A null configuration, or one of any other type, is replaced with a fresh
            // IntegritiDoorConfiguration, so settings held in another configuration type are not
            // carried over.
            IntegritiDoorConfiguration config = door.Configuration as IntegritiDoorConfiguration;
            if (config == null)
            {
                door.Configuration = config = new IntegritiDoorConfiguration();
            }

            config.LockAux = converter.CreateEntity(parent.Controller, hmsg.m_hware) as Auxiliary;

            config.UnlockTime1Sec = CB.FromBytes(ref hmsg.m_unlock_time1_sec);
            config.UnlockTime2Sec = CB.FromBytes(ref hmsg.m_unlock_time2_sec);
            config.DotlTimeSec = CB.FromBytes(ref hmsg.m_dotl_time_sec);
            config.WarnTimeSec = CB.FromBytes(ref hmsg.m_warn_time_sec);
            config.ForceDebounce100ms = CB.FromBytes(ref hmsg.m_force_debounce_100ms);

            // Areas, the leaf door and the interlock are looked up per controller, while locations
            // and the free-access time period are looked up as global entities with no controller.
            config.InsideArea = converter.CreateControllerEntity<Area>(parent.Controller, CB.FromBytes(hmsg.m_inside_area));

            config.OutsideArea = converter.CreateControllerEntity<Area>(parent.Controller, CB.FromBytes(hmsg.m_outside_area));

            config.InsideLocation = converter.CreateGlobalEntity<Location>(CB.FromBytes(hmsg.m_inside_location));
            config.OutsideLocation = converter.CreateGlobalEntity<Location>(CB.FromBytes(hmsg.m_outside_location));

            config.RenMode = converter.GetEnumValue<DoorConfiguration.RenInputMode>(hmsg.m_ren_mode);

            config.DoorRexChallengeTimeout = CB.FromBytes(ref hmsg.m_challenge_timeout_s);

            config.EntryAreaTimedBypass = CB.FromBytes(ref hmsg.m_enter_tbypass);
            config.ExitAreaTimedBypass = CB.FromBytes(ref hmsg.m_exit_tbypass);

            config.LeafDoor = converter.CreateControllerEntity<Door>(parent.Controller, CB.FromBytes(hmsg.m_leaf_door));
            config.WhenOffline = converter.GetEnumValue<IntegritiDoorConfiguration.OfflineInclination>(hmsg.m_door_offline);

            config.Interlock = converter.CreateControllerEntity<Interlock>(parent.Controller, CB.FromBytes(hmsg.m_ilock));

            config.PhysicalType = converter.GetEnumValue<IntegritiDoorConfiguration.PhysicalTypes>(hmsg.m_door_type);

            config.DoorStateFollowsArea = converter.GetEnumValue<IntegritiDoorConfiguration.DoorFollowsAreaState>(hmsg.m_area_lock_control);

            config.InhibitInput = converter.CreateEntity<INPUT_T, Input>(parent.Controller, hmsg.m_inhibit_input);

            config.FreeAccessTimePeriod = 
                converter.CreateGlobalEntity<TimePeriod>(CB.FromBytes(hmsg.m_free_access_tperiod.m_num));

            // m_gdp packs six flags plus the relock mode; Parameter0 to Parameter5 map to the same
            // properties, in the same order, as in ReadDoorRecord.
            config.TenancyAreaCounting = hmsg.m_gdp.Parameter0;
            config.GenerateDoorNotOpenedReview = hmsg.m_gdp.Parameter1;
            config.SaveOpenReview = hmsg.m_gdp.Parameter2;
            config.SuppressAuxReview = hmsg.m_gdp.Parameter3;
            config.NoPassbackOnEntry = hmsg.m_gdp.Parameter4;
            config.NoPassbackOnExit = hmsg.m_gdp.Parameter5;
            config.ReLockMode = converter.GetEnumValue<IntegritiDoorConfiguration.DoorRelockModes>(hmsg.m_gdp.Relock);

            // DoorAction is assigned first, so the two calls below receive its new value as their
            // last argument; reordering these three assignments would change what they are given.
            config.DoorAction = ToAction(
                hmsg.m_access_granted_action, 
                parent.Controller, 
                CB.FromBytes(door.Address), 
                config.DoorAction);

            config.TwoBadgeAction = ToAction(
                hmsg.m_badge_2_action,
                parent.Controller,
                CB.FromBytes(door.Address), 
                config.DoorAction);

            config.PrivacyAction = ToAction(
                hmsg.m_privacy_action,
                parent.Controller,
                CB.FromBytes(door.Address), 
                config.DoorAction);

            config.IntegritiDoorPhysicalGroupDeviceType = converter.CreateEntity(parent.Controller, hmsg.m_dtype);

            // The door is added to objs only after every field is set.
            objs.Add(door);
            return SyncResult.Success;
        }

        /// <summary>
        /// Requires converter.CurrentEntity to be a Door, since the cast throws otherwise.
        /// </summary>
        private void ReadDoorRecord()
        {
            Door door = (Door)converter.CurrentEntity;

            ControllerWriteRequest batch = CreateDefaultJob();

            DOORP_T hmsg = CreateDefault<DOORP_T>(door);

            hmsg.Name = GetTruncatedName(door, 32u);

            IntegritiDoorConfiguration config = door.Configuration as IntegritiDoorConfiguration;

            // With no IntegritiDoorConfiguration nothing is queued, so no record is sent for this
            // door.
            if (config == null)
            {
                return;
            }

            // The fields below mirror BuildDoorRecord, converting entity references back to byte
            // ids, global numbers or entity types.
            hmsg.m_hware = converter.GetEntityType(config.LockAux);
            CB.Assign(ref hmsg.m_unlock_time1_sec, config.UnlockTime1Sec);
            CB.Assign(ref hmsg.m_unlock_time2_sec, config.UnlockTime2Sec);
            CB.Assign(ref hmsg.m_dotl_time_sec, config.DotlTimeSec);
            CB.Assign(ref hmsg.m_force_debounce_100ms, config.ForceDebounce100ms);
            CB.Assign(ref hmsg.m_warn_time_sec, config.WarnTimeSec);

            hmsg.m_inside_area = CB.ToBytes(converter.ToByteId(config.InsideArea));
            hmsg.m_outside_area = CB.ToBytes(converter.ToByteId(config.OutsideArea));

            hmsg.m_inside_location = CB.ToBytes(converter.GetGlobalEntityNumber(config.InsideLocation));
            hmsg.m_outside_location = CB.ToBytes(converter.GetGlobalEntityNumber(config.OutsideLocation));

            hmsg.m_ren_mode = converter.GetEnumValue<REN_MODE_T>(config.RenMode);

            CB.Assign(ref hmsg.m_challenge_timeout_s, config.DoorRexChallengeTimeout);

            CB.Assign(ref hmsg.m_enter_tbypass, config.EntryAreaTimedBypass);
            CB.Assign(ref hmsg.m_exit_tbypass, config.ExitAreaTimedBypass);

            hmsg.m_leaf_door = CB.ToBytes(converter.ToByteId(config.LeafDoor));
            hmsg.m_door_offline = converter.GetEnumValue<DOOR_OFFLINE_T>(config.WhenOffline);

            hmsg.m_ilock = CB.ToBytes(converter.ToByteId(config.Interlock));

            hmsg.m_door_type = converter.GetEnumValue<DOOR_TYPE_T>(config.PhysicalType);
            hmsg.m_area_lock_control = converter.GetEnumValue<AREA_LOCK_CONTROL_T>(config.DoorStateFollowsArea);

            hmsg.m_inhibit_input = converter.ConvertEntity<INPUT_T, Entity>(config.InhibitInput);

            // An address is built for the time period and only its m_tperiod part is kept, the
            // counterpart of reading m_free_access_tperiod.m_num in BuildDoorRecord.
            hmsg.m_free_access_tperiod = EntityAddressing.CreateAddress(config.FreeAccessTimePeriod).EntityData.m_tperiod;

            hmsg.m_gdp.Parameter0 = config.TenancyAreaCounting;
            hmsg.m_gdp.Parameter1 = config.GenerateDoorNotOpenedReview;
            hmsg.m_gdp.Parameter2 = config.SaveOpenReview;
            hmsg.m_gdp.Parameter3 = config.SuppressAuxReview;
            hmsg.m_gdp.Parameter4 = config.NoPassbackOnEntry;
            hmsg.m_gdp.Parameter5 = config.NoPassbackOnExit;
            hmsg.m_gdp.Relock = converter.GetEnumValue<DOOR_RELOCK_T>(config.ReLockMode);

            hmsg.m_access_granted_action = ToActionType(
                door.Controller,
                config.DoorAction
                );

            hmsg.m_badge_2_action = ToActionType(
                door.Controller,
                config.TwoBadgeAction
                );

            hmsg.m_privacy_action = ToActionType(
                door.Controller,
                config.PrivacyAction
                );

            // Group doors always send the default ENTITY_T; only non-group doors send their
            // configured physical device type.
            hmsg.m_dtype = (!door.IsGroup()
                ? converter.GetEntityType(config.IntegritiDoorPhysicalGroupDeviceType)
                : default(ENUMS.ENTITY_T));

            // Serialization happens only after every field is filled, and the queued job carries
            // these bytes.
            batch.Data = CB.ToBytes(hmsg);

            converter.AddPendingItem(batch);
        }

        /// <summary>
        /// Decodes a general-timer structure from the start of parent.Data; only the name and the
        /// timer value are copied onto the GeneralTimer.
        /// </summary>
        private SyncResult BuildTimerRecord(ControllerWriteBase parent, List<ORM.DBObject> objs)
        {
            GTIMERP_T hmsg = CommonCodebase.FromBytes<GTIMERP_T>(parent.Data, 0);

            GeneralTimer timer = FindOrCreate<GeneralTimer>(parent);

            SetTruncatedName(timer, hmsg.Name, 32u);

            // The value is assigned directly, with no byte conversion as used for the door fields.
            timer.Value = hmsg.m_gtimer_value;


            objs.Add(timer);
            return SyncResult.Success;
        }
        /// <summary>
        /// Requires converter.CurrentEntity to be a GeneralTimer; it fills the name and value into
        /// a default GTIMERP_T and queues it as the door method does.
        /// </summary>
        private void ReadTimerRecord()
        {
            GeneralTimer timer = (GeneralTimer)converter.CurrentEntity;

            ControllerWriteRequest batch = CreateDefaultJob();

            GTIMERP_T hmsg = CreateDefault<GTIMERP_T>(timer);

            hmsg.Name = GetTruncatedName(timer, 32u);


            // Every other field keeps the value CreateDefault gave it for this timer.
            hmsg.m_gtimer_value = timer.Value;

            batch.Data = CB.ToBytes(hmsg);

            converter.AddPendingItem(batch);

        }
    }
}
