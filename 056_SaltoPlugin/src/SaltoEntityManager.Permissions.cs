/*
 * Builds SALTO-side XML fragments from Integriti users, cards and door lists for the partial
 * SaltoEntityManager class. A user's permissions are grouped per item and limited to item types
 * with a SALTO mapping. Each group becomes an access group, time schedule or output logic block
 * element. A rejected permission is logged through LogAndRecordError and left out, and the rest of
 * the rebuild continues. Door, zone and time zone names come from GetEntityValue. Card serial
 * numbers are turned into the hex sent to SALTO. Door lists become a zone name plus parent zone
 * entries for their mapped doors.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common.Permissions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;
using Sentinels;
using System;
using System.Linq;
using System.Xml.Linq;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager : CustomFieldManager
    {
        #region User Permissions

        /// <summary>
        /// Called to rebuild user permissions
        /// </summary>
        private void AddUserPermissionElements(User user, XElement rebuildUsers)
        {
            // The three containers are filled first and appended to rebuildUsers together at the
            // end, so all three are present even when empty.
            var accessGroups = new XElement("AccessGroups");
            var timeSchedules = new XElement("TimeSchedules");
            var outputLogicBlocks = new XElement("OutputLogicBlocks");

            var permissions = user.GetPermissions();
            // Only permissions with ExistsInLogicit are used; grouping by ItemId collects every
            // permission row for the same door, door list or output so its controls and qualifiers
            // are judged together.
            foreach (var pg in permissions.Where(u => u.ExistsInLogicit).GroupBy(p => p.ItemId))
            {
                if (pg.Key != null)
                {
                    if (pg.Any())
                    {
                        var permissionsItem = pg.First().PermissionItem;
                        // The first permission's item stands for the whole group; its exact
                        // runtime type must be a key of EntityMap, so item types with no SALTO
                        // mapping are skipped.
                        if (entityStateManager.EntityMap.Keys.Where(t => t == permissionsItem.GetType()).Any())
                        {
                            var entityType = GetEntityType(permissionsItem);
                            // An item with no mapped SALTO name is skipped silently, without a
                            // recorded error.
                            var name = GetEntityValue(permissionsItem, entityType);
                            if (name != null)
                            {
                                var qualEntities = pg.Select(
                                    p => p.QualEntity)
                                    .ToList();
                                // Only qualifiers joined by Or are accepted; a group where any
                                // qualifier uses another operator is treated as part of a logic
                                // block and dropped.
                                if (qualEntities.Any(e => e.Op != QualEntity.ENUM_ATTEND_LOGIC_OP.Or))
                                {
                                    LogAndRecordError("Found " + permissionsItem.Name + " in a logic block. This is not supported, rebuilding user without this.",
                                        user.Partition, user.ID);
                                }
                                else if (qualEntities.Select(q => q.Entity).Where(e => e != null).Count() > 1)
                                {
                                    // More than one non-null qualifying entity on the same item,
                                    // for example two time periods on one door, is rejected, since
                                    // each written entry carries a single Permission value.
                                    LogAndRecordError("Found " + permissionsItem.Name + " more than once. This is not supported, rebuilding user without this.",
                                        user.Partition, user.ID);
                                }
                                else
                                {
                                    var userPermission = new UserPermission();
                                    userPermission.PermissionItem = permissionsItem;

                                    // IgnoreDeadbolt is set from the absence of its control, so a
                                    // permission with no LockRequired control gets IgnoreDeadbolt
                                    // true; ExtraLongDoorOpenTime and LockdownOverride follow
                                    // their controls directly.
                                    userPermission.ExtraLongDoorOpenTime = pg.Any(p => p.Control.Is(ControlType.Door.Enums.ExtendDoorTime));
                                    userPermission.IgnoreDeadbolt = !pg.Any(p => p.Control.Is(ControlType.Door.Enums.LockRequired));
                                    userPermission.LockdownOverride = pg.Any(p => p.Control.Is(ControlType.Door.Enums.ByPassLockdown));

                                    // The Qualifier, AlwaysAllowDoors and Inverted values tested
                                    // below are read only after AssignQualifiedEntity has run on
                                    // the collected qualifiers.
                                    AssignQualifiedEntity(userPermission, qualEntities);
                                    string timezoneName = null;
                                    if (userPermission.Qualifier != null)
                                    {
                                        // Any qualifier, including a user qualification, must map
                                        // to a SALTO time zone name here; when none is found the
                                        // item is skipped with a warning only.
                                        timezoneName = GetEntityValue(userPermission.Qualifier, SaltoEntityType.TimezoneTable);
                                        if (timezoneName == null)
                                        {
                                            logger.WriteToLog(LogLevel.Warning, "Failed to find time period " + userPermission.Qualifier.Name + " for " + user.Name + " on " + userPermission.PermissionItem.Name + ", not adding entry.");
                                            continue;
                                        }
                                        // A qualified permission that also allows access always is
                                        // rejected and recorded as an error.
                                        if (userPermission.AlwaysAllowDoors)
                                        {
                                            LogAndRecordError("Found " + userPermission.PermissionItem.Name + " with a time period and always access. Rebuilding user without this.",
                                                user.Partition, user.ID);
                                            continue;
                                        }
                                    }
                                    // The item is written when it has no qualifier, when its user
                                    // qualification has expired for this user, or when it is a
                                    // plain, non-inverted time period with a time zone name; other
                                    // qualified cases add nothing.
                                    if (userPermission.Qualifier == null || IsUserQualificationPermission(userPermission, user) ||
                                        (!userPermission.AlwaysAllowDoors && !userPermission.Inverted && userPermission.Qualifier is TimePeriod && !string.IsNullOrWhiteSpace(timezoneName)))
                                    {
                                        // A TimePeriod keeps its mapped time zone name; otherwise
                                        // AlwaysAllowDoors true gives "Always" and false gives
                                        // "Never". An expired user qualification always ends as
                                        // "Never", because a qualified always-allow permission was
                                        // already rejected above.
                                        timezoneName = userPermission.Qualifier is TimePeriod ? timezoneName :
                                           userPermission.AlwaysAllowDoors ? "Always" : "Never";

                                        switch (userPermission.PermissionItem.Type)
                                        {
                                            case EntityType.Door:
                                                // Check and CheckSchedule must both pass; failing
                                                // either drops this door and the loop moves on to
                                                // the next group.
                                                if (!userPermission.Check() || !userPermission.CheckSchedule())
                                                {
                                                    LogAndRecordError("Door " + userPermission.PermissionItem.Name + " had invalid permission. Rebuilding user without this.",
                                                        user.Partition, user.ID);
                                                    continue;
                                                }
                                                // Doors become AccessGroup entries pairing the SALTO
                                                // door name with the time zone name, "Always" or
                                                // "Never".
                                                accessGroups.Add(new XElement("AccessGroup",
                                                    new XElement("Item", name),
                                                    new XElement("Permission", timezoneName)
                                                    ));
                                                break;
                                            case EntityType.DoorList:
                                                if (!userPermission.Check() || !userPermission.CheckSchedule())
                                                {
                                                    LogAndRecordError("Zone " + userPermission.PermissionItem.Name + " had invalid permission. Rebuilding user without this.",
                                                        user.Partition, user.ID);
                                                    continue;
                                                }
                                                // Door lists become TimeSchedule entries whose
                                                // Create element carries the zone name.
                                                timeSchedules.Add(new XElement("TimeSchedule",
                                                    new XElement("Create", name),
                                                    new XElement("Permission", timezoneName)));
                                                break;
                                            case EntityType.Aux:
                                                // Outputs take no schedule: only "Always" or "Never"
                                                // is accepted. The LogicBlocks entry carries just
                                                // the item name, so which of the two was chosen is
                                                // not written.
                                                if (timezoneName.Equals("Never") || timezoneName.Equals("Always"))
                                                {
                                                    outputLogicBlocks.Add(new XElement("LogicBlocks",
                                                       new XElement("Item", name)));

                                                }
                                                else
                                                {
                                                    LogAndRecordError("Output " + userPermission.PermissionItem.Name + " had invalid time schedule. Rebuilding user without this.",
                                                        user.Partition, user.ID);
                                                    continue;

                                                }
                                                break;
                                            // Other item types reaching here produce no element.
                                            default:
                                                break;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // Passing the array adds the three elements as children of rebuildUsers, in this
            // order.
            rebuildUsers.Add(new object[] { accessGroups, timeSchedules, outputLogicBlocks });
        }

        /// <summary>
        /// Converts the entity's runtime type to an Integriti EntityType, then maps that to a SALTO
        /// type; unsupported types throw.
        /// </summary>
        private SaltoEntityType GetEntityType(Entity entity)
        {
            return GetEntityType(EntityManager.GetEntityType(entity.GetType()));
        }

        /// <summary>
        /// Door maps to Door, Aux to Group and DoorList to Zone; every other type throws.
        /// </summary>
        private SaltoEntityType GetEntityType(EntityType entityType)
        {
            switch (entityType)
            {
                case EntityType.Door:
                    return SaltoEntityType.Door;
                case EntityType.Aux:
                    return SaltoEntityType.Group;
                case EntityType.DoorList:
                    return SaltoEntityType.Zone;
            }
            throw new Exception("Not a support Integriti Entity for SALTO");
        }

        /// <summary>
        /// Return true if the permission's user qualification has expired for the user
        /// </summary>
        private bool IsUserQualificationPermission(PermissionQPair permission, User user)
        {
            // Any qualifier that is not a UserQualification gives false.
            var userQual = permission.Qualifier as UserQualification;

            if (userQual == null)
            {
                return false;
            }
            // With the user qualifications feature disabled on the host, the qualification never
            // counts as expired.
            if (!hostInterface.IsFeatureEnabled(USER_QUALIFICATIONS_FEATURE_NUMBER))
            {
                return false;
            }

            // True means access is not permitted for this user, which lets the caller write the
            // permission with its fallback value.
            return !userQual.IsAccessPermitted(user);
        }
        #endregion

        #region Cards

        /// <summary>
        /// Return the Salto serial number of the Card 
        /// </summary>
        public string GetUserCardSerialNumber(Card card)
        {
            try
            {
                // A null card gives an empty string rather than an error.
                if (card == null)
                {
                    return "";
                }

                string cardHex;
                // Wiegand 26 and 37 cards are built from the numeric card number and padded as hex;
                // all other card types send their card data (hex) unchanged.
                if (card.CardType != null && (card.CardType.Format?.CardType == CardTypes.Card26Wiegand ||
                                              card.CardType.Format?.CardType == CardTypes.Card37CorpWiegand))
                {
                    // For these formats the hex is built from the numeric card number, formatted
                    // by CardNumberReader and padded by SaltoDevice, not taken from the raw card
                    // data.
                    cardHex = SaltoDevice.PadCardHex(CardNumberReader.FormatUserCard(card.CardNumberNumeric));
                }
                else
                {
                    cardHex = card.CardDataHex;
                }
                // Blank hex from either path also yields an empty string, so callers see one value
                // for "no card".
                if (string.IsNullOrWhiteSpace(cardHex))
                {
                    return "";
                }

                // This per-device option decides whether the hex passes through RemoveHeading0s
                // before it is returned.
                if (deviceData.RemoveLeadingZeroFromHexCard)
                {
                    return SaltoDevice.RemoveHeading0s(cardHex);
                }

                return cardHex;
            }
            catch (Exception e)
            {
                // Any failure marks user synchronisation as failed through EnqueueSyncStatus
                // before the exception is rethrown to the caller.
                EnqueueSyncStatus(typeof(User), false, false);
                throw e;
            }
        }

        #endregion

        #region Doors

        /// <summary>
        /// Add the zone of the door list and the parent zone entries of its doors
        /// </summary>
        private void AddZoneDoorElements(DoorList doorList, XElement rebuildAccessPoints, FieldEntryInfo feInfo, EntityChange entityAndChangeType)
        {
            var doorNameSalto = GetEntityValue(doorList, SaltoEntityType.Zone);
            if (string.IsNullOrWhiteSpace(doorNameSalto))
            {
                // A door list with no mapped zone name gets a generated name from its ID, for
                // example ID 42 gives "Integriti_42".
                doorNameSalto = "Integriti_" + doorList.ID.ToString();
            }

            // The element name is the field's SALTO entity type label plus "Name".
            // CoherencyAccessPoints takes the Integriti name passed through TrimNameString with a
            // limit of 32.
            rebuildAccessPoints.Add(new object[]
           {

                new XElement(string.Format("{0}Name", GetEntityTypeLabel((feInfo.SDKIdentifier as SaltoFieldInfo).EntityType)), doorNameSalto),
                new XElement("CoherencyAccessPoints",
                    TrimNameString(doorList.Name, 32))
            });

            var parentZones = new XElement("ParentZones");
            // Each door with a mapped SALTO name adds one ParentZone entry; unmapped doors are
            // left out without an error.
            foreach (Door door in doorList.Doors)
            {
                var name = GetEntityValue(door, SaltoEntityType.Door);
                if (!string.IsNullOrWhiteSpace(name))
                {
                    parentZones.Add(new XElement("ParentZone",
                        new XElement("Item", name)));
                }
            }
            // ParentZones is added even when no door had a mapped name.
            rebuildAccessPoints.Add(parentZones);
        }

        #endregion
    }
}
