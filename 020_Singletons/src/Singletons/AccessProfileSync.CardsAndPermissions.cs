/*
 * Turns a card into the value string sent for a person, blocks on the Veldadex 1000 client to
 * create, update or delete that person, and converts permission groups into profile or
 * access-right entries. GetCardValue falls back through several card fields, may decode long
 * values with ExtractCardValue, and always finishes through AppendPin. BuildPermissionEntry reads
 * the group's permission type and sends it to BuildProfile or BuildAccessRight. BuildAccessRight
 * also rewrites the elevator service's site cache, which links each permission group to the owner
 * of the schedule it was last built for. Each person call queues a transition once the client call
 * has returned.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Logging;

using Person = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Person;
using Profile = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Profile;
using AccessRight = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.AccessRight;

#endregion

namespace Singletons
{
    public partial class AccessProfileSync : ISyncState, IDisposable
    {
        /// <summary>
        /// Returns the card's value joined with the pin. Card number, facility code and formatted
        /// number are tried in that order until one is not empty. When a codec is given, the card's
        /// format is set, and the card is neither Staff nor Visitor, a decodable card returns
        /// early. Other cards continue, and a value over 20 characters is cut down by
        /// ExtractCardValue.
        /// </summary>
        public static string GetCardValue(Card card, string pin, CodeSnippetCardCodec cardCodec)
        {
            string cardValue = ValueHolder63.GetCardNumber(card);
            // If the card number has fallen back to empty then resort to the facility code.
            //
            if (InstanceHolder0484.IsNullOrEmpty(cardValue))
            {
                cardValue = BoundingBox.GetFacilityCode(card);
            }
            // If the facility code has fallen back to empty then resort to the formated card number.
            //
            if (InstanceHolder0484.IsNullOrEmpty(cardValue))
            {
                cardValue = ValueHolder09.GetFormattedNumber(card);
            }
            // Check to see if this card contains a card code value as the card value
            //
            if (cardCodec != null)
            {
                // The template and its format can be null. A card without a format skips the codec
                // branch entirely and keeps the fallback value.
                CardTemplate serkCardTemplate = SingletonHolder1198.GetCardTemplate(card);
                CardFormat serkCardFormat = serkCardTemplate == null ? null : CardCredentialAccessor.GetCardFormat(serkCardTemplate);
                if (
                    serkCardFormat != null
                    && 
                    Holder1024.GetCardType(CardCredentialAccessor.GetFormat(SingletonHolder1198.GetCardTemplate(card))) != CardTypes.Staff
                    && 
                    Holder1024.GetCardType(CardCredentialAccessor.GetFormat(SingletonHolder1198.GetCardTemplate(card))) != CardTypes.Visitor
                )
                {
                    // On this early return the raw card number is used, not the fallback chain,
                    // and its leading '0' characters are trimmed first. The length check and
                    // ExtractCardValue are skipped.
                    if (CardDataDecoder.CanDecode(cardCodec, CardCredentialAccessor.GetFormat(SingletonHolder1198.GetCardTemplate(card)), SingletonHolder1198.GetCardTemplate(card), card))
                    {
                        return Holder07.Normalize(AppendPin(SingletonHolder1422.TrimStart(ValueHolder63.GetCardNumber(card), new[] { '0' }), pin));
                    }
                    // This name is only used for the debug log entry below. When the card has no
                    // name, its formatted number is logged instead.
                    string cardName = card != null ? InstanceHolder097.GetName(card) : null;
                    if (cardName == null)
                    {
                        cardName = ValueHolder09.GetFormattedNumber(card);
                    }
                    Log.Write(LogLevel.Debug, TokenHolder084.Concat(ResourceStrings.FromMilliseconds(260780), cardName, ResourceStrings.FromMilliseconds(260815)), Array.Empty<object>());
                }
            }
            // A value of 21 or more characters is read as length-prefixed data. A shorter value is
            // used as it stands.
            if (StringLength.GetLength(cardValue) > 20)
            {
                cardValue = ExtractCardValue(cardValue);
            }
            return Holder07.Normalize(AppendPin(cardValue, pin));
        }

        /// <summary>
        /// Joins pin and card value. When their combined length is even, the plain concatenation is
        /// returned.
        /// </summary>
        private static string AppendPin(string cardValue, string pin)
        {
            string combined = SingletonHolder24.Concat(pin, cardValue);
            if (StringLength.GetLength(combined)%2 == 0)
            {
                return combined;
            }
            // On an odd combined length, a resource string is placed between pin and card value
            // instead. Example: pin "12" with value "345" gives length 5, so this branch is taken.
            return TokenHolder084.Concat(pin, ResourceStrings.FromMilliseconds(9954), cardValue);
        }

        /// <summary>
        /// Reads a length header from the start of the value and keeps only its trailing
        /// characters. Empty or null input gives "".
        /// </summary>
        public static string ExtractCardValue(string value)
        {
            if (InstanceHolder0484.IsNullOrEmpty(value))
            {
                return "";
            }
            // The first two characters are parsed as hexadecimal. Example: "1A" gives 26.
            int chunkSize = SingletonHolder11312.ToInt32(SingletonHolder05510.Substring(value, 0, 2), 16); // First two bytes are how long the sliced string is.
            return TakeTrailingChars(value, chunkSize);
        }

        private static string TakeTrailingChars(string value, int noOfchars)
        {
            if (InstanceHolder0484.IsNullOrEmpty(value))
            {
                return "";
            }
            // Divides the count by four and rounds up. Example: 26 gives 6 with remainder 2, so 7
            // trailing characters are taken, while 24 gives exactly 6.
            int nodNoofChars = noOfchars/4;
            if (noOfchars%4 != 0)
            {
                nodNoofChars++;
            }
            // Throws when the header asks for more characters than the value holds. The header
            // characters count toward the length, so a short value can return part of its own
            // header.
            if (nodNoofChars > value.Count())
            {
                throw InstanceHolder1339.CreateException(SingletonHolder04011.Format(ResourceStrings.FromMilliseconds(261225), value, noOfchars, value.Count()));
            }
            return SingletonHolder01.Substring(value, value.Count() - nodNoofChars);
        }

        /// <summary>
        /// The transition is queued only after the client call returns. If GetResult throws,
        /// nothing is recorded.
        /// </summary>
        private void CreateOrUpdatePerson(Person veldadex1000User, long permissionId)
        {
            TaskExtensions2.GetResult(veldadexClient.CreateOrUpdatePersonAsync(veldadex1000User));
            // The permission id is converted to int for the transition data, under the same
            // resource key used by DeletePerson.
            transitionRecorder.QueueTransition(Transitions.UpdateVeldadex1KUser, SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(171485), InstanceHolder1337.ToInt32(permissionId)));
        }

        /// <summary>
        ///     Called to delete a user from the Veldadex 1000 system.
        /// </summary>
        /// <param name="permissionId">The permission ID associated with the Veldadex 1000</param>
        private void DeletePerson(long permissionId)
        {
            // Blocks until the client finishes the delete. The delete transition is queued only
            // after that call returns.
            TaskExtensions2.GetResult(veldadexClient.DeletePersonAsync(permissionId));
            transitionRecorder.QueueTransition(Transitions.DeleteVeldadex1KUserProfile, SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(171485), InstanceHolder1337.ToInt32(permissionId)));
        }

        /// <summary>
        ///     Build a profile definition for the specified permission.
        /// </summary>
        private object BuildPermissionEntry(EntityRecord record, AccessSchedule schedule)
        {
            // The `as` cast gives null when the record's entity is not a PermissionGroup.
            PermissionGroup pg = SingletonHolder322.GetEntity(record) as PermissionGroup;
            // The custom property key comes from the elevator service settings, and the stored
            // value is cast to string.
            string permType = (string)InstanceHolder10713.GetValue(InstanceHolder75.GetCustomProperties(pg), TokenHolder026.GetPermissionTypeKey(elevatorService.ServiceSettings));
            Veldadex1KPermissionType kpt;
            // A permission type that is missing or not a Veldadex1KPermissionType name throws, so a
            // group without a valid custom property stops the whole entry.
            if (!System.Enum.TryParse<Veldadex1KPermissionType>(permType, out kpt))
            {
                throw InstanceHolder1339.CreateException(InstanceHolder13010.Concat(ResourceStrings.FromMilliseconds(261489), InstanceHolder097.GetName(pg), ResourceStrings.FromMilliseconds(261606), permType));
            }
            // The permission type is stored on the entry before the matching payload is attached.
            PermissionEntry entry = new PermissionEntry();
            SingletonHolder04711.SetPermissionType(entry, kpt);
            switch (kpt)
            {
                case Veldadex1KPermissionType.AccessLevel:
                    {
                        SelfInstanceHolder105.SetProfile(entry, BuildProfile(pg));
                        break;
                    }
                // Both rule types build an access right with a fresh visited set. Only DenyRule
                // sets the deny flag.
                case Veldadex1KPermissionType.Rule:
                case Veldadex1KPermissionType.DenyRule:
                    {
                        ServiceHolder136.SetAccessRight(entry, BuildAccessRight(pg, SliderControl.CreateVisitedSet(this), schedule, kpt == Veldadex1KPermissionType.DenyRule));
                        break;
                    }
                // Enum.TryParse also accepts numeric strings, including numbers that match no
                // named member. Such a value passes the check above and lands here.
                default:
                    {
                        throw InstanceHolder1339.CreateException(InstanceHolder13010.Concat(ResourceStrings.FromMilliseconds(261647), InstanceHolder097.GetName(pg), ResourceStrings.FromMilliseconds(261724), permType));
                    }
            }
            return entry;
        }

        /// <summary>
        /// Collects the ids of permission groups nested directly inside this group as the profile's
        /// access levels. The HashSet drops duplicate ids. Entries that are not permission groups
        /// are ignored, and deeper nesting is not followed.
        /// </summary>
        private Profile BuildProfile(PermissionGroup permission)
        {
            HashSet<int> ruleList = SingletonHolder0917.CreateIntSet();
            foreach (PermissionGroupPermission groupPermission in SingletonHolder1164.GetPermissions(permission))
            {
                if (InstanceHolder0246.GetEntity(groupPermission) != null)
                {
                    switch (InstanceHolder0246.GetEntity(groupPermission))
                    {
                        case PermissionGroup nestedGroup:
                            ServiceHolder005.Add(ruleList, ComponentSlot048.GetId(nestedGroup));
                            break;
                    }
                }
            }
            Profile ret = SentinelHolder052.CreateProfile();
            InstanceHolder95.SetId(ret, ComponentSlot048.GetId(permission));
            Holder0163.SetName(ret, InstanceHolder097.GetName(permission));
            // The list is copied from the HashSet, so its order follows set enumeration, not the
            // order of the group's permissions.
            ProfileAccessSetter.SetAccessLevels(ret, ruleList.ToList());
            return ret;
        }

        /// <summary>
        ///     Turn the permission group into an access right.
        /// </summary>
        /// <param name="permission">The permission group to convert</param>
        /// <param name="visited">The set of permissions groups visited so far in this tree</param>
        /// <param name="schedule">The schedule the permission group is being applied for</param>
        /// <param name="deny">Whether the access right denies access</param>
        /// <returns>An access right containing information on the permission group.</returns>
        private AccessRight BuildAccessRight(PermissionGroup permission, HashSet<int> visited, AccessSchedule schedule, bool deny)
        {
            AccessRight accessRight = Sentinel089.CreateAccessRight();
            // The name of the access right is the id of its permission group base object 
            //
            InstanceHolder0344.SetId(accessRight, ComponentSlot048.GetId(permission));

            // The description of the access right is the name of its permission group
            //
            SelfInstanceHolder052.SetDescription(accessRight, InstanceHolder097.GetName(permission) ?? "");
            //
            // This sets the allow/deny mode of the access rule.
            //  True = Deny
            //  False = Allow
            //
            ServiceHolder009.SetDeny(accessRight, deny);

            // The parent lookup maps a permission group to the owner it was last registered under.
            // When that owner differs from the schedule's owner, or the schedule has none, the
            // group is removed from the old owner's child set.
            long lockId = 0;
            HashSet<long> lockIds = null;
            if (SingletonHolder0416.TryGetParentId(StaticHolder084.GetParentLookup(SingletonHolder69.GetSiteCache(elevatorService)), EntityIdProvider.GetId(permission), ref lockId))
            {
                if (SelfInstanceHolder050.GetOwner(schedule) == null || EntityIdProvider.GetId(SelfInstanceHolder050.GetOwner(schedule)) != lockId)
                {
                    if (SingletonHolder873.TryGetValue(SharedInstanceHolderAG.GetChildLookup(SingletonHolder69.GetSiteCache(elevatorService)), lockId, ref lockIds))
                    {
                        SharedHolder037.Remove(lockIds, EntityIdProvider.GetId(permission));
                    }
                }
            }

            // With a schedule owner, the group's parent is set to that owner, and the group is
            // added to the owner's child set. A new set is created and stored when the owner has
            // none yet.
            HashSet<long> cacheLocks = null;
            if (SelfInstanceHolder050.GetOwner(schedule) != null)
            {
                SingletonHolder03612.SetParent(StaticHolder084.GetParentLookup(SingletonHolder69.GetSiteCache(elevatorService)), EntityIdProvider.GetId(permission), EntityIdProvider.GetId(SelfInstanceHolder050.GetOwner(schedule)));
                if (!SingletonHolder873.TryGetValue(SharedInstanceHolderAG.GetChildLookup(SingletonHolder69.GetSiteCache(elevatorService)), EntityIdProvider.GetId(SelfInstanceHolder050.GetOwner(schedule)), ref cacheLocks))
                {
                    cacheLocks = SingletonHolder812.CreateLongSet();
                    Sentinel1322.Add(SharedInstanceHolderAG.GetChildLookup(SingletonHolder69.GetSiteCache(elevatorService)), EntityIdProvider.GetId(SelfInstanceHolder050.GetOwner(schedule)), cacheLocks);
                }
                SingletonHolder0442.Add(cacheLocks, EntityIdProvider.GetId(permission));
            }
            // The owner id is recorded on the access right only when the schedule has an owner.
            if (SelfInstanceHolder050.GetOwner(schedule) != null)
            {
                SingletonHolder1052.Add(InstanceHolder12114.GetOwnerIds(accessRight), ComponentSlot048.GetId(SelfInstanceHolder050.GetOwner(schedule)));
            }
            //
            // Attach this permission to all relevant lift floors, floor lists, cars and car lists in the accepted permission
            //
            ApplyPermissionGroup(permission, accessRight);
            // Each permission pair with a non-null entity is attached by type. Entities of any
            // other type are skipped.
            foreach (PermissionQPair e in LiftHolder52.GetPermissionPairs(permission))
            {
                if (InstanceHolder0246.GetEntity(e) != null)
                {
                    EntityType entityType = InstanceHolder0256.GetEntityType(EntityIdProvider.GetId(InstanceHolder0246.GetEntity(e)));
                    int entityId = InstanceHolder1337.ToInt32(EntityIdProvider.GetId(InstanceHolder0246.GetEntity(e)));

                    if (InstanceHolder0246.GetEntity(e) is LiftFloor)
                    {
                        int liftFloorId = 0;
                        // A lift floor is added only when the elevator service's lift floor map
                        // holds an id for it. Unmapped floors are left out silently.
                        if (InstanceHolder0873.TryGetValue(Holder1282.GetLiftFloorMap(elevatorService), EntityIdProvider.GetId(InstanceHolder0246.GetEntity(e)), ref liftFloorId))
                        {
                            SingletonHolder1052.Add(Singleton132.GetLiftFloors(accessRight), liftFloorId);
                        }
                    }
                    else if (InstanceHolder0246.GetEntity(e) is LiftFloorList)
                    {
                        // A floor list is added by its entity id, converted to int, with no
                        // lookup.
                        SingletonHolder1052.Add(Holder1093.GetLiftFloorLists(accessRight), entityId);
                    }
                    else if (InstanceHolder0246.GetEntity(e) is LiftCar)
                    {
                        ApplyAccessRight(accessRight, EntityIdProvider.GetId(InstanceHolder0246.GetEntity(e)));
                    }
                    else if (InstanceHolder0246.GetEntity(e) is LiftCarList cl)
                    {
                        // A car list gets the access right applied once per car it holds. A null
                        // or empty list adds nothing.
                        if (SingletonHolder12916.GetLiftCars(cl) != null &&
                            SingletonHolder12916.GetLiftCars(cl).Any())
                        {
                            foreach (LiftCar liftCar in SingletonHolder12916.GetLiftCars(cl))
                            {
                                ApplyAccessRight(accessRight, EntityIdProvider.GetId(liftCar));
                            }
                        }
                    }
                }
            }
            // The returned right has its id, description and deny flag set, plus owner ids and any
            // lift floors, floor lists and cars attached above.
            return accessRight;
        }
    }
}
