/*
 * Turns entity changes into Dormakaba sync records and keeps per-controller key plans current.
 * BuildEntityToSync turns a user change into a user sync record. A deletion, or a user with no
 * card, becomes a delete record and has its access removed. Otherwise the first card is encoded
 * through GetUserCSN, and each permitted location is checked for conflicting conditions and
 * schedules before it is mapped to its controller. The schedules gathered per controller go to
 * SyncUserTimeProfiles inside the same session. UpdateDoorKeyPlan rebuilds the cached keyPlans
 * entry for a door's controller when that controller's row version is newer.
 */
using DevExpress.Data.Extensions;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.MemberModels;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects.Interfaces;
using Support;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace TorreNo
{
    public partial class DormakabaEntityManager : CustomFieldManager
    {
        /// <summary>
        /// Returns null when the change is not a UserChange, or when the user has neither a card
        /// nor a ThirdPartyId. Otherwise it returns either a delete record or a record carrying the
        /// card entry and a map of permitted doors.
        /// </summary>
        private DormakabaEntityToSync BuildEntityToSync(EntityChange eChange, User linkedUser)
        {
            var newMedia = new DormakabaUserToSync { EntityID = eChange.EntityId, Type = EntityType.User};

            // Any delete reason short-circuits before the cast, so even a non-user change yields a
            // delete record for its EntityId.
            if (eChange.DeleteReason != EntityChangeDeleteType.None)
            {
                newMedia.Delete = true;
                newMedia.DeleteReason = eChange.DeleteReason;
                RemoveEntityAccess(eChange.EntityId);
                return newMedia;
            }

            var badgeChange = eChange as UserChange;
            
            if (badgeChange == null)
            {
                return null;
            }

            // Only the first credential is examined. If it is missing or is not a Card, the user
            // is treated as having no card.
            var card = badgeChange.Credentials.FirstOrDefault() as Card;
            if (card == null)
            {
                // With no card, a non-empty ThirdPartyId gives a delete record with reason
                // NoCredential and removes access. An empty one gives null.
                if (string.IsNullOrWhiteSpace(badgeChange.ThirdPartyId))
                {
                    return null;
                }
                else
                {
                    newMedia.Delete = true;
                    newMedia.DeleteReason = EntityChangeDeleteType.NoCredential;
                    RemoveEntityAccess(eChange.EntityId);
                    return newMedia;
                }
            }

            var cardIdString = GetUserCSN(card);
            // An empty encoded ID aborts this change with an exception instead of sending a card
            // with no ID.
            if (string.IsNullOrWhiteSpace(cardIdString))
            {
                throw new Exception("This card format(" + card + ") cannot communicate to Dormakaba! " +
                    "(CARD FACILITY Option(" + systemData.UseCardfacility + ") with " + card + " cardType) ");
            }

            bool? blacklist = (linkedUser.Disabled) as bool?;
            var newMediaEntry = new DormakabaUserMediaEntry();
            newMediaEntry.Description = card.ID.ToString();
            newMediaEntry.CardId = cardIdString;
            // A disabled user is blacklisted on the locks.
            newMediaEntry.Blacklisted = blacklist != null ? (bool)blacklist : false;
            newMediaEntry.Position = "std";
            newMediaEntry.Remove = false;

            newMedia.DTO = newMediaEntry;

            // Maps controller ID to the schedule IDs of the doors added for it. One ID is appended
            // per door, so doors sharing a schedule repeat it.
            var relevantDoors = new IXLAVO.Integration.Util.XmlDictionary<int, List<long>>();
            using (var session = m_api.CreateSession())
            {
                // Permissions are grouped by location (WhatID), so each group decides whether one
                // door is included.
                foreach (var permission in badgeChange.RelevantPermissions.GroupBy(x => x.WhatID))
                {
                    if (permission.Any())
                    {
                        var thirdPartyId = permission.FirstOrDefault()?.WhatThirdPartyID;
                        var whatId = permission.FirstOrDefault()?.WhatID;
                        // The controller is derived from the location's natural key, not looked
                        // up.
                        ushort relevantController = NaturalKey.GetPartitionOrControllerID((long)whatId);
                        bool doorAdd = true;
                        long schedule = 0;
                        var zone = session.GetObject<Entity>((long)whatId);
                        // A Never allow condition, an Always deny condition, or a second differing
                        // schedule excludes the door. For example, schedules 5 then 5 keep 5, but
                        // 5 then 7 drop the door. Entries with WhenAllowID 0 leave the schedule
                        // unchanged.
                        foreach (var p in permission)
                        {
                            if (p.WhenAllowCondition == ConditionType.Never)
                            {
                                logger.WriteToLog(LogLevel.WARNING, MethodBase.GetCurrentMethod().Name +
                                 " (" + linkedUser.ID + ") Location (" + (zone != null ? zone.ToString() : whatId.ToString()) +
                                 ") has the condition property (Allow) set to (Deny) by (" + p.Action + ")");
                                doorAdd = false;
                                break;
                            }
                            else if (p.WhenDenyCondition == ConditionType.Always)
                            {
                                logger.WriteToLog(LogLevel.WARNING, MethodBase.GetCurrentMethod().Name +
                                 " (" + linkedUser.ID + ") Location (" + (zone != null ? zone.ToString() : whatId.ToString()) +
                                 ") has the condition property (Deny) set to (Allow) by (" + p.Action + ")");
                                doorAdd = false;
                                break;
                            }
                            else if (p.WhenAllowID != 0)
                            {
                                if (schedule != 0)
                                {
                                    if (schedule != p.WhenAllowID)
                                    {
                                        logger.WriteToLog(LogLevel.WARNING, MethodBase.GetCurrentMethod().Name +
                                     " (" + linkedUser.ID + ") Location (" + (zone != null ? zone.ToString() : whatId.ToString()) +
                                     ") has multiple time schedules assigned, removing for all!");
                                        doorAdd = false;
                                        break;
                                    }
                                }
                                schedule = p.WhenAllowID;
                            }
                        }
                        // The third-party ID of the group's first entry becomes the map key below,
                        // so a location without one cannot be sent.
                        if (thirdPartyId == null)
                        {
                            logger.WriteToLog(LogLevel.WARNING, MethodBase.GetCurrentMethod().Name +
                                     " (" + linkedUser.ID + ") Location (" + (zone != null ? zone.ToString() : whatId.ToString()) +
                                     ") does not have a third party Id set in the Dormakaba Module!");
                            doorAdd = false;
                        }

                        if (doorAdd)
                        {
                            var controller = session.GetObject<DormakabaController>(relevantController);
                            PermittedDoorInfo doorClass = new PermittedDoorInfo
                            {
                                ControllerID = relevantController,
                                ControllerName = controller != null ? controller.Name : null,
                                TimePeriodID = schedule
                            };
                            // Schedule 0 means no time period, so the door is mapped but adds
                            // nothing to relevantDoors.
                            if (schedule != 0)
                            {
                                var timePeriod = session.GetObject<TimePeriod>(schedule);
                                List<long> timeScheduleExist;
                                if (relevantDoors.TryGetValue(relevantController, out timeScheduleExist) == false)
                                {
                                    timeScheduleExist = new List<long>();
                                    relevantDoors.Add(relevantController, timeScheduleExist);
                                }
                                timeScheduleExist.Add(schedule);
                                doorClass.TimePeriodName = timePeriod != null ? timePeriod.Name : null;
                            }
                            // Guid.Parse throws FormatException if the stored third-party ID is
                            // not a GUID string.
                            newMedia.PermittedDoorToControllerIDMap.Add(Guid.Parse(thirdPartyId), doorClass);
                        }
                        else
                        {
                            // Any excluded door flags the whole record. The door itself is simply
                            // absent from the map.
                            if (!newMedia.MissingPermissions)
                            {
                                newMedia.MissingPermissions = true;
                            }
                        }
                    }
                }

                // Runs inside the using block because it receives the open session.
                SyncUserTimeProfiles(newMedia, badgeChange, relevantDoors, session);

                return newMedia;
            }
        }

        //Required for older versions of the module who may have stored the card as the raw format, we need to determine 
        //whether to translate the card from raw, or output the raw credentialHex as the card id.
        public string GetUserCSN(Card cred)
        {
            // For the mifare 4-byte long and 7-byte default formats, a stored serial number is
            // parsed as Int64, turned into bytes and hex-encoded. Every other card uses its stored
            // CardDataHex as is.
            var csn = cred.CardSerialNumber;

            string rawCardId;
            if (csn != null && (cred.CardType?.Format?.CardType == CardTypes.mifare4bLong || cred.CardType?.Format?.CardType == CardTypes.mifare7bDefault))
            {
                rawCardId = IXLAVO.Util.HexConverter.ToHex(IRUtil.Util.LongToByteArray(Convert.ToInt64(csn)));
            }
            else
            {
                rawCardId = cred.CardDataHex;
            }

            // An empty result is reported as "", which BuildEntityToSync turns into an exception.
            if (string.IsNullOrWhiteSpace(rawCardId))
            {
                return "";
            }

            // With the card facility option, the hex is decoded to bytes and rendered as an
            // unsigned 64-bit decimal string. Otherwise the hex string is returned.
            if (systemData.UseCardfacility)
            {
                return IRUtil.Util.convertByteArrayToDecUint64(IXLAVO.Util.HexConverter.FromHex(rawCardId));
            }
            return rawCardId;
        }

        private void UpdateDoorKeyPlan(DormakabaEntityToSync deToSync, EntityChange eChange)
        {
            // Deleted doors leave the cached key plans untouched.
            if (eChange.DeleteReason != EntityChangeDeleteType.None)
            {
                return;
            }

            // The change is assumed to carry a Door; its ControllerID keys the cache.
            var door = eChange.DBObject as Door;

            DormakabaKeyPlan plan;
            // Rebuilds when no plan is cached or the controller's RowVersion is newer. For
            // example, cached 4 and controller 5 rebuilds, while equal versions keep the cached
            // plan.
            if (keyPlans.TryGetValue(door.ControllerID, out plan) == false || door.Controller.RowVersion > plan.RowVersion)
            {
                var dormakabaKeyPlan =
                    new DormakabaKeyPlan((door.Controller as DormakabaController));

                // Storing the controller's row version is what stops the next change for the same
                // controller from rebuilding again.
                dormakabaKeyPlan.RowVersion = door.Controller.RowVersion;

                var timeZone = FindTimeZoneConversion(door.Controller.TimeZone);

                string timeZoneID;
                // Both a conversion entry for the controller's time zone and a matching Dormakaba
                // zone are needed. The dictionary value is parsed as the numeric time zone, and
                // int.Parse throws if it is not numeric.
                if (timeZone != null && DormakabaTimeZoneConversion.DormakabaTimeZones.TryGetValue(timeZone.DormakabaTimeZone, out timeZoneID))
                {
                    dormakabaKeyPlan.TimeZoneId = timeZone.DormakabaTimeZone;
                    dormakabaKeyPlan.TimeZone = int.Parse(timeZoneID);
                }
                else
                {
                    logger.WriteToLog(LogLevel.ERROR, "[ERROR] Equivelant dormakaba timezone for primary timezone: " + door.Controller +
                                " not found using window of the swipes to the door from service: " + m_deviceInfo +
                                ", Please Check the Timezone names between the dormakaba lock and Primary Timezones to match");
                    dormakabaKeyPlan.TimeZone = 363; // for undefined time zones use 24/7 
                    dormakabaKeyPlan.TimeZoneId = "000";
                }
                // The indexer replaces any older plan for the controller rather than throwing on
                // an existing key.
                keyPlans[door.ControllerID] = dormakabaKeyPlan;
            }
        }
    }
}
