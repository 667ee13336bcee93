/*
 * Builds the XML child elements that describe users, door lists, doors and permission groups,
 * appending them to an XElement the caller supplies. Each entity is keyed by its entity type name
 * joined to its ID. User and permission-group entries are turned into nested door-timezone and
 * access-point lists, and FindEntityKey / FindEntityKeyOfType map each linked object to its key.
 * The user PIN is taken from the first active card with a template, shaped by card format and,
 * when the device asks for it, reversed pair by pair through HexStringReader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using App.Instances;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        /// <summary>
        /// The key element is named after myCredType.EntityType and holds "User" plus the ID, so
        /// user 42 gives "User42". The order of the Add calls sets the order of elements in the
        /// output, and the permission lists always come last.
        /// </summary>
        private void WriteUserElement(User myUser, XElement myUserData, CustomFieldDescriptor myCredType)
        {
            string idKey = SaltoEntityType.User.ToString() + myUser.ID.ToString();
            myUserData.Add(
                    new XElement(string.Format("{0}", myCredType.EntityType.ToString()), idKey),
                    new XElement("ext_employee_number", myUser.Ulid),
                    new XElement("ext_last_name", myUser.Surname),
                    new XElement("start_date_time_last_name", 1)
                );

            string pin = GetActiveCardCode(myUser.Cards);
            // A blank PIN still emits an empty ext_pin_code element, so the field is present for
            // users with no usable card.
            if (String.IsNullOrWhiteSpace(pin))
            {
                myUserData.Add(new XElement("ext_pin_code"));
            }
            else
            {
                myUserData.Add(new XElement("ext_pin_code", pin));
            }

            // ref_ext repeats the employee number and is written only when the device settings set
            // fetch_reference.
            if (deviceData.fetch_reference)
            {
                myUserData.Add(new XElement("ref_ext", myUser.Ulid));
            }
            AddUserPermissions(myUser, myUserData, myCredType);
        }

        /// <summary>
        /// Sorts each permission by the kind of object it points at into three container lists,
        /// each holding children of the same name as itself. The containers are added even when
        /// empty.
        /// </summary>
        private void AddUserPermissions(User myUser, XElement myUserData, CustomFieldDescriptor myCardType)
        {
            // Timezones
            var timezones = new XElement("ext_user_group_timezone");

            // Access Levels
            var accessPoints = new XElement("ext_user_group_accesspoint");

            // DoorTimezones
            var doorTimezones = new XElement("ext_user_group_timezone_doorid");

            // Entries with no Object are skipped, because they have nothing to resolve to a key.
            foreach (var myAccessLevel in myUser.Permissions.Where(IsPermissionPair))
            {
                if (myAccessLevel.Object != null)
                {
                    // Reset timezone for current loop iteration
                    string timezone = null;

                    // Find timezone for group
                    if (myAccessLevel.QObject != null)
                    {
                        timezone = FindEntityKeyOfType(myAccessLevel.QObject, SaltoEntityType.TimezoneTable);
                    }

                    // An entry is written if it has no qualifier, if it is specific to this user,
                    // or if it is a positive, non-Always TimePeriod whose timezone key was found.
                    // Any other qualified entry, such as a TimePeriod with no key, is dropped.
                    if (myAccessLevel.QObject == null ||
                        IsUserSpecificPermission(myAccessLevel, myUser) ||
                        (!myAccessLevel.Negative && !myAccessLevel.Always && myAccessLevel.QObject is TimePeriod && !string.IsNullOrWhiteSpace(timezone)))
                    {
                        // A TimePeriod keeps its looked-up key. Any other qualifier, or none,
                        // becomes "1" for a negative entry and "0" otherwise, so an unqualified
                        // negative door entry gets timezone "1".
                        timezone = myAccessLevel.QObject is TimePeriod ? timezone : myAccessLevel.Negative ? "1" : "0";

                        // Get SaltoId for doorgroup
                        string doorgroupId = FindEntityKey(myAccessLevel.Object);
                        // If the linked object has no key, the entry is silently left out.
                        if (doorgroupId != null)
                        {
                            // Depending on type of object in permission group, we do something different
                            switch (myAccessLevel.Object.EntityType)
                            {
                                case EntityType.Door:
                                    // Door and DoorGroup entries are written only when both
                                    // Enabled and Allowed are set.
                                    if (myAccessLevel.Enabled && myAccessLevel.Allowed)
                                    {
                                        timezones.Add(new XElement("ext_user_group_timezone", new XElement[]
                                        {
                                            new XElement("ext_user_group_doorid", doorgroupId),
                                            new XElement("ext_user_group_timezone_id", timezone)
                                        }));
                                    }
                                    break;
                                case EntityType.DoorGroup:
                                    if (myAccessLevel.Enabled && myAccessLevel.Allowed)
                                    {
                                        accessPoints.Add(new XElement("ext_user_group_accesspoint", new XElement[]
                                        {
                                            new XElement("ext_user_group_accesspoint_groupid", doorgroupId),
                                            new XElement("ext_user_group_timezone_id", timezone)
                                        }));
                                    }
                                    break;
                                // Area entries skip the Enabled/Allowed check and carry only the
                                // key, with no timezone.
                                case EntityType.Area:
                                    doorTimezones.Add(new XElement("ext_user_group_timezone_doorid",
                                        new XElement("ext_user_group_id", doorgroupId)));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            myUserData.Add(new object[]
            {
                    timezones,
                    accessPoints,
                    doorTimezones,
            });
        }

        /// <summary>
        /// Walks the cards in list order and returns the first non-blank code from an active card
        /// that has a template. Active cards without a template, or with a blank code, fall through
        /// to the next card.
        /// </summary>
        private string GetActiveCardCode(List<Card> myCards)
        {
            foreach (var myCard in myCards)
            {
                if (myCard.State == CredentialState.Active)
                {
                    if (myCard.CardTemplate != null)
                    {
                        string uid;
                        // The full template is fetched by ID for each candidate card, because only
                        // its CardFormat decides how the code is read.
                        var cardTemplate = api.GetObject<CardTemplate>(myCard.CardTemplate.ID);

                        if (cardTemplate.CardFormat != null &&
                            (cardTemplate.CardFormat.CardType == CardTypes.Standard || cardTemplate.CardFormat.CardType == CardTypes.AsureID))
                        {
                            // For Standard and AsureID formats, CardData1 is turned into a UID
                            // string and trimmed to its trailing part. Every other format uses
                            // CardholderName as the code.
                            uid = ExtractTrailingDigits(CardDataConverter.ToUid(myCard.CardData1));
                        }
                        else
                        {
                            uid = myCard.CardholderName;
                        }

                        if (!String.IsNullOrWhiteSpace(uid))
                        {
                            if (!deviceData.uid_mapping)
                            {
                                return uid;
                            }
                            // With uid_mapping set, the code's pair order is reversed before it is
                            // returned.
                            return SwapHexPairOrder(uid);
                        }
                    }
                }
            }
            // An empty string means no card qualified, which WriteUserElement turns into an empty
            // PIN element.
            return "";
        }

        /// <summary>
        /// Strings of two characters or fewer come back unchanged, since there is nothing to
        /// reorder.
        /// </summary>
        private string SwapHexPairOrder(string hex)
        {
            var reader = new HexStringReader();
            reader.HexData = hex;
            if (reader.HexData.Length <= 2)
            {
                return reader.HexData;
            }
            // Reads HexData.Length / 2 values with ReadHexByte, one per index, then reverses and
            // concatenates them. If pairs are read in order, "A1B2C3" becomes "C3B2A1". Integer
            // division means a trailing odd character adds no extra read.
            IEnumerable<string> pairs = Enumerable.Range(0, reader.HexData.Length / 2).Select(reader.ReadHexByte).ToArray().Reverse();
            return string.Join("", pairs);
        }

        /// <summary>
        /// The first two characters are read as a hex number, and a quarter of it gives how many
        /// characters to keep from the end.
        /// </summary>
        private string ExtractTrailingDigits(string uid)
        {
            if (String.IsNullOrWhiteSpace(uid))
            {
                return "";
            }
            // For "10AABBCCDD", 0x10 is 16, and 16 / 4 is 4, so the result is "CCDD". A non-hex
            // prefix throws FormatException, and a UID shorter than two characters throws from
            // Substring.
            int desBytes = (Convert.ToInt32(uid.Substring(0, 2), 16) / 4);
            // The guard stops the count from going past the string length. When the count equals
            // the length, the whole string, prefix included, is returned.
            if (desBytes > uid.Count())
            {
                throw new Exception(string.Format("Can not calculate dess for [size: {1}] [uid: {0}]", uid, desBytes, uid.Count()));
            }
            return uid.Substring(uid.Count() - desBytes);
        }

        /// <summary>
        /// The key is "DoorGroup" plus the list ID. The subgroup holds one ext_user_group_door per
        /// member door.
        /// </summary>
        private void AddDoorListDetails(DoorList doorGroupMap, XElement doorGroupData, CustomFieldDescriptor myCardType)
        {
            string idKey = SaltoEntityType.DoorGroup + doorGroupMap.ID.ToString();

            doorGroupData.Add(
                new XElement(string.Format("{0}", myCardType.EntityType.ToString()), idKey),
                new XElement("ext_user_group_name", doorGroupMap.Name)
            );

            var subGroup = new XElement("ext_user_group_subgroup");
            foreach (var myDoor in doorGroupMap.Doors)
            {
                string doorId = FindEntityKey(myDoor);
                // Doors with no key are left out of the subgroup, and an empty subgroup element is
                // still added.
                if (!string.IsNullOrWhiteSpace(doorId))
                {
                    subGroup.Add(
                        new XElement("ext_user_group_door", new XElement("ext_user_group_doorid", doorId))
                    );
                }
            }
            doorGroupData.Add(subGroup);
        }

        /// <summary>
        /// The key is "Zone" plus the door ID. Durations are written as TotalSeconds doubles, so 5
        /// s gives "5" and 2.5 s gives "2.5".
        /// </summary>
        private void AddDoorTimings(Door myDoor, XElement myDoorData, CustomFieldDescriptor myCardType)
        {
            string idKey = SaltoEntityType.Zone + myDoor.ID.ToString();
            myDoorData.Add(
                new XElement(string.Format("{0}", myCardType.EntityType.ToString()), idKey),
                new XElement("ext_user_group_name", myDoor.Name),
                new XElement("door_timezone_open_time_sec", myDoor.OpenDuration.TotalSeconds),
                new XElement("door_timezone_extended_open_time_sec", myDoor.OpenExtendedDuration.TotalSeconds),
                new XElement("timezone_status", 1)
           );
        }

        /// <summary>
        /// Unlike the other writers, the key "AccessGroup" plus ID goes into ext_user_group_id
        /// rather than an element named after myCardType.EntityType.
        /// </summary>
        private void AddPermissionGroup(PermissionGroup myAccessGroup, XElement myAccessGroupData, CustomFieldDescriptor myCardType)
        {
            string idKey = SaltoEntityType.AccessGroup + myAccessGroup.ID.ToString();
            myAccessGroupData.Add(
                new XElement("ext_user_group_name", myAccessGroup.Name),
                new XElement("ext_user_group_id", idKey)
            );

            AddPermissionGroupDetails(myAccessGroup, myAccessGroupData, myCardType);
        }

        /// <summary>
        /// Works like AddUserPermissions, but filters with IsQualifiedPermission, has no
        /// user-specific clause and no Area case, and emits only two containers.
        /// </summary>
        private void AddPermissionGroupDetails(PermissionGroup myAccessGroup, XElement myAccessGroupData, CustomFieldDescriptor myCardType)
        {
            // Timezones
            var timezones = new XElement("ext_user_group_timezone");

            // Access Levels
            var accessPoints = new XElement("ext_user_group_accesspoint");

            foreach (var myAccessLevel in myAccessGroup.Items.Where(IsQualifiedPermission))
            {
                if (myAccessLevel.Object != null)
                {
                    // Reset timezone for current loop iteration
                    string timezone = null;

                    // Find timezone for group
                    if (myAccessLevel.QObject != null)
                    {
                        timezone = FindEntityKeyOfType(myAccessLevel.QObject, SaltoEntityType.TimezoneTable);
                    }

                    // Only unqualified entries, or positive, non-Always TimePeriods with a found
                    // timezone key, are written.
                    if (myAccessLevel.QObject == null ||
                        (!myAccessLevel.Negative && !myAccessLevel.Always && myAccessLevel.QObject is TimePeriod && !string.IsNullOrWhiteSpace(timezone)))
                    {
                        // A blank timezone can only come from an unqualified entry here. It
                        // becomes "1" when Always is set and "0" otherwise, while a found key is
                        // kept as is.
                        timezone = string.IsNullOrWhiteSpace(timezone) ? myAccessLevel.Always ? "1" : "0" : timezone;

                        // Get SaltoId for doorgroup
                        string doorgroupId = FindEntityKey(myAccessLevel.Object);
                        if (doorgroupId != null)
                        {
                            // Depending on type of object in permission group, we do something different
                            switch (myAccessLevel.Object.EntityType)
                            {
                                case EntityType.Door:
                                    if (myAccessLevel.Enabled && myAccessLevel.Allowed)
                                    {
                                        timezones.Add(new XElement("ext_user_group_timezone", new XElement[]
                                        {
                                            new XElement("ext_user_group_doorid", doorgroupId),
                                            new XElement("ext_user_group_timezone_id", timezone)
                                        }));
                                    }
                                    break;
                                case EntityType.DoorGroup:
                                    if (myAccessLevel.Enabled && myAccessLevel.Allowed)
                                    {
                                        accessPoints.Add(new XElement("ext_user_group_accesspoint", new XElement[]
                                        {
                                            new XElement("ext_user_group_accesspoint_groupid", doorgroupId),
                                            new XElement("ext_user_group_timezone_id", timezone)
                                        }));
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            myAccessGroupData.Add(new object[]
            {
                    timezones,
                    accessPoints,
            });
        }

        private sealed partial class HexStringReader
        {
            /// <summary>
            /// Holds the hex text that SwapHexPairOrder sets before calling ReadHexByte.
            /// </summary>
            public string HexData;
        }
    }
}
