/*
 * Translates access-control entities (time periods, holidays, permission groups, users, lift
 * floors) into request objects for a remote lift API, sends them through a static API client, and
 * reads back names, numbers or flags. Every remote call blocks on its task's Result, so each
 * public method is synchronous for its caller. The constructor must run first, because it passes
 * the connection settings to the static client that every other method then relies on. Holidays,
 * time patterns and permission groups all get the same service-name prefix, so names built in one
 * request match names referenced in another. A null API response is usually turned into a null
 * return value.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs;
using IXLAVO.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Singletons
{
    /// <summary>
    /// Every public method wraps one or a few calls to the static API client, plus request building
    /// that can run without the network.
    /// </summary>
    public class SchindlerLiftClient : ILiftAccessService
    {
        /// <summary>
        /// Reads custom-field text from lift floors and entity-link values from permission groups,
        /// for auto destinations, zones and time-pattern names.
        /// </summary>
        private readonly IEntityFieldFormatter entityFieldFormatter;
        public string ApiBaseUrl;

        /// <summary>
        /// Maps a card translation's internal reference to how BuildUserRecord stores its id: "CC1"
        /// puts it in TextId and "Covid" puts it in Id. References that are not keys here are
        /// skipped.
        /// </summary>
        public Dictionary<string, string> FieldNames;


        /// <summary>
        /// A configuration failure is logged and not rethrown, so the object is still created. The
        /// formatter is assigned before the call that can fail.
        /// </summary>
        public SchindlerLiftClient(string baseUrl, string username, string password, string partnerId, int retryDelayMilliseconds, IEntityFieldFormatter entityFieldFormatter)
        {
            this.ApiBaseUrl = "08062ai8080уxx1x";

            // This uses the default string comparer, so lookups are case-sensitive: a reference of
            // "cc1" matches no key. "CC2" maps to the "CC1" handling, so both of those references
            // fill TextId.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add("CC1", "CC1");
            dictionary.Add("CC2", "CC1");
            dictionary.Add("COVID", "Covid");

            FieldNames = dictionary;

            try
            {
                this.entityFieldFormatter = entityFieldFormatter;

                // The call is made on the class and its result is not stored, so the configuration
                // is not held by this instance.
                SchindlerLiftApiClient.ConfigureCertificates(baseUrl, username, password, partnerId, retryDelayMilliseconds);
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the stack trace.
                Log.WriteNamed(LogLevel.Error, "SchindlerLiftIntegration", string.Concat("Unable to configure the Schindler lift client: ", e.Message));
            }
        }

        #region TimePattern

        /// <summary>
        /// Blocks until the ping completes. A faulted task surfaces here as an AggregateException
        /// through Result.
        /// </summary>
        public bool HasAccessRules()
        {
            return SchindlerLiftApiClient.PingAsync().Result;
        }

        /// <summary>
        /// BuildTimePatternRequest supplies the prefixed name and the frames. The method returns
        /// the name the API echoes back, or null when there is no response.
        /// </summary>
        public string FormatTimePeriod(TimePeriod timePeriod)
        {
            SchindlerTimePatternResponseDto timePaternResponseDto = SchindlerLiftApiClient.PostTimePatternAsync(BuildTimePatternRequest(timePeriod)).Result;
            if (timePaternResponseDto == null)
            {
                return null;
            }
            return timePaternResponseDto.Name;
        }

        /// <summary>
        /// Deletes the remote time pattern with the given key and returns the API's success flag.
        /// </summary>
        public bool IsValidTemplateName(string integritiId)
        {
            return SchindlerLiftApiClient.DeleteTimePatternAsync(integritiId).Result;
        }

        /// <summary>
        /// Deletes the remote permission group with the given key and returns the API's success
        /// flag.
        /// </summary>
        public bool IsControllerNameUsed(string apiKey)
        {
            return SchindlerLiftApiClient.DeletePermissionGroupAsync(apiKey).Result;
        }

        public string BuildHolidayRecord(Holiday holiday)
        {
            // Sends the holiday as one day range and returns the created name. The holiday name
            // must not be null, because it is trimmed without a check, whereas
            // BuildTimePatternFrames skips unnamed holidays.
            HolidayPostOrPatch holidayPostOrPatch = new HolidayPostOrPatch();

            // The holiday name is prefixed with the service name, as time patterns and groups are,
            // so the holiday names in the time pattern frames match it.
            holidayPostOrPatch.Name = string.Concat(SchindlerLiftService.ServiceName, holiday.Name.Trim());

            List<DayRange> listOfLists = new List<DayRange>(1);
            DayRange singleList = new DayRange();

            // Only the calendar date is kept; the time of day on both the start and the end is
            // dropped by the yyyyMMdd format.
            singleList.From = holiday.StartDateTime.ToString("yyyyMMdd");
            singleList.To = holiday.EndDateTime.ToString("yyyyMMdd");

            listOfLists.Add(singleList);

            holidayPostOrPatch.Days = listOfLists;

            SchindlerHolidayResponseDto schindlerHolidayResponseDto = SchindlerLiftApiClient.PostHolidayAsync(holidayPostOrPatch).Result;

            if (schindlerHolidayResponseDto == null)
            {
                return null;
            }

            return schindlerHolidayResponseDto.Name;
        }

        /// <summary>
        /// Calls BuildHolidayRecord, so this also posts the holiday to the API rather than only
        /// computing a key.
        /// </summary>
        public string BuildHolidayKey(Holiday holiday)
        {
            return this.BuildHolidayRecord(holiday);
        }

        /// <summary>
        /// Deletes the remote holiday with the given key and returns the API's success flag.
        /// </summary>
        public bool IsGroupNameUsed(string holidayDescription)
        {
            return SchindlerLiftApiClient.DeleteHolidayAsync(holidayDescription).Result;
        }

        /// <summary>
        /// Posts the group built by BuildPermissionGroupRequest and returns the numeric group
        /// number as text, so a number of 12 becomes "12".
        /// </summary>
        public string BuildGroupSummary(PermissionGroup permissionGroup, SchindlerController schindlerController)
        {
            SchindlerPermissionGroupResponseDto schindlerPermissionGroupResponseDto = SchindlerLiftApiClient.PostPermissionGroupAsync(BuildPermissionGroupRequest(permissionGroup, schindlerController)).Result;

            if (schindlerPermissionGroupResponseDto == null)
            {
                return null;
            }

            return schindlerPermissionGroupResponseDto.Number.ToString();
        }

        public string BuildGroupAccess(PermissionGroup permissionGroup, string oldCommunicationKey, SchindlerController schindlerController)
        {
            // A null patch response raises NullReferenceException here, instead of the null return
            // that BuildGroupSummary gives. oldCommunicationKey identifies the existing group to
            // update.
            int id = SchindlerLiftApiClient.PatchPermissionGroupAsync(BuildPermissionGroupRequest(permissionGroup, schindlerController), oldCommunicationKey).Result.Number;

            return id.ToString();
        }

        /// <summary>
        /// Builds and posts one user, then returns the Id of the SecondaryIdentity in the response.
        /// The identities come from three sources: the created-user name as PrimaryIdentity, the
        /// internal identity as SecondaryIdentity, and any mapped card translations.
        /// </summary>
        public string BuildUserRecord(
            User user,
            string integritiIdentity,
            string schindlerCreatedUser,
            List<string> clearanceCode,
            List<string> extenededClearanceCodes,
            List<PermissionGroup> permissionGroups,
            string defaultFloor,
            List<(string InternalId, string InternalReference, string ExternalId)> cardTranslations,
            bool overrideExtenededClearanceCodes)
        {
            List<UserIdentity> passthroughIntegritiIdentities = new List<UserIdentity>();

            string icoEmployeeId = string.Empty;
            string icoUserName = string.Empty;
            string cardNumbers = string.Empty;

            if (!string.IsNullOrEmpty(schindlerCreatedUser))
            {
                // A missing MaskIdentity value gives false. A non-null value that is not a bool
                // throws InvalidCastException at this cast.
                bool? maskName = (bool?)user.CustomFieldAccessor.GetValue("MaskIdentity");
                string name = maskName.GetValueOrDefault() ? FormatUserName(schindlerCreatedUser.Trim()) : schindlerCreatedUser.Trim();

                passthroughIntegritiIdentities.Add(new UserIdentity()
                {
                    Id = name,
                    Type = "PrimaryIdentity"
                });
            }

            if (!string.IsNullOrEmpty(integritiIdentity))
            {
                passthroughIntegritiIdentities.Add(new UserIdentity()
                {
                    Id = integritiIdentity.Trim(),
                    Type = "SecondaryIdentity"
                });

                // When names are masked, the same internal identity replaces both the first and
                // the family name. Without one, both masked names stay empty strings.
                icoEmployeeId = integritiIdentity.Trim();
                icoUserName = integritiIdentity.Trim();
            }

            // Skips entries with a blank internal id or a null reference. Each accepted card
            // appends its external id followed by a comma, so externals "100" and "200" give
            // "100,200,". The identity Type is the raw reference, for example "CC2", even though
            // "CC2" is handled as "CC1".
            foreach (var (internalId, internalReference, externalId) in cardTranslations)
            {
                if (string.IsNullOrWhiteSpace(internalId) || internalReference == null)
                    continue;

                if (this.FieldNames.ContainsKey(internalReference))
                {
                    var extenededClearanceCode = this.FieldNames[internalReference];

                    var hw = new UserIdentity()
                    {
                        Type = internalReference,
                    };

                    if (extenededClearanceCode == "CC1")
                    {
                        hw.TextId = internalId.Trim();
                    }
                    else if (extenededClearanceCode == "Covid")
                    {
                        hw.Id = internalId.Trim();
                    }

                    passthroughIntegritiIdentities.Add(hw);

                    cardNumbers = string.Concat(cardNumbers, externalId, ",");
                }
            }

            // The user needs at least one identity from the three sources above; with none, the
            // method throws before any request is built.
            if (passthroughIntegritiIdentities.Count == 0)
            {
                throw new Exception(nameof(schindlerCreatedUser).AsNullException());
            }

            UserData schindlerUserResponseDto = new UserData();

            bool? maskFirstName = (bool?)user.CustomFieldAccessor.GetValue("MaskIdentity");
            schindlerUserResponseDto.FirstName = maskFirstName.GetValueOrDefault() ? icoEmployeeId : user.FirstName;

            bool? maskLastName = (bool?)user.CustomFieldAccessor.GetValue("MaskIdentity");
            schindlerUserResponseDto.FamilyName = maskLastName.GetValueOrDefault() ? icoUserName : user.SecondName;

            schindlerUserResponseDto.CardNumbers = cardNumbers;

            List<string> filteredClearances;

            // filteredClearances only acts as a flag. A null or empty clearance list leaves Access
            // null, so the user request carries no profiles.
            if (clearanceCode == null || clearanceCode.Count <= 0)
            {
                filteredClearances = null;
            }
            else
            {
                filteredClearances = clearanceCode;
            }

            List<string> prefixedClearances = new List<string>();

            // Each profile is trimmed and given the service-name prefix. A null entry in the list
            // throws here.
            foreach (string item in clearanceCode ?? new List<string>())
            {
                prefixedClearances.Add(string.Concat(SchindlerLiftService.ServiceName, item.Trim()));
            }

            Access access = null;
            if (filteredClearances != null)
            {
                Access accessControlInDb = new Access();
                accessControlInDb.Profiles = prefixedClearances;
                access = accessControlInDb;
            }

            AccessInDoorMobility accessInDoorMobility = null;

            List<AutoDestination> autoDestinations = new List<AutoDestination>();

            // Only permission targets that are LiftFloor instances are collected, in permission
            // order. Null permissions and other targets, such as floor lists, are ignored. A group
            // yields an auto destination only when it has exactly one or two such floors.
            foreach (PermissionGroup permissionGroup in permissionGroups)
            {
                List<LiftFloor> list = new List<LiftFloor>();
                foreach (PermissionGroupPermission permission in permissionGroup.Permissions)
                {
                    LiftFloor liftFloor;
                    liftFloor = permission?.What as LiftFloor;
                    if (liftFloor != null)
                    {
                        list.Add(liftFloor);
                    }
                }

                AutoDestination dest = BuildAutoDestination(list);

                if (dest != null)
                {
                    autoDestinations.Add(dest);
                }

            }

            // Both branches create the mobility object, so Options is never null. When no group
            // produced a destination, it is sent with an empty destination list.
            if (autoDestinations.Count > 0)
            {
                AccessInDoorMobility mobility = new AccessInDoorMobility();
                mobility.AutoDestination = autoDestinations;
                accessInDoorMobility = mobility;
            }
            else
            {
                AccessInDoorMobility mobility = new AccessInDoorMobility();
                mobility.AutoDestination = new List<AutoDestination>();
                accessInDoorMobility = mobility;
            }

            List<string> permissionGroupIdentities;

            // A copy is taken so the Remove and Insert calls below do not change the caller's
            // list.
            if (extenededClearanceCodes == null || extenededClearanceCodes.Count <= 0)
            {
                permissionGroupIdentities = new List<string>();
            }
            else
            {
                permissionGroupIdentities = new List<string>(extenededClearanceCodes);
            }

            // With override set, the default floor is moved to the end. Remove drops only the
            // first exact, case-sensitive match, so ["A","F","B"] with "F" becomes ["A","B","F"],
            // and a missing "F" is simply appended.
            if (overrideExtenededClearanceCodes)
            {
                if (!string.IsNullOrWhiteSpace(defaultFloor))
                {
                    permissionGroupIdentities.Remove(defaultFloor);
                    permissionGroupIdentities.Add(defaultFloor);
                    Log.WriteNamed(LogLevel.Trace, "SchindlerLiftIntegration", string.Concat("Moving user default clearance code '", defaultFloor, "' to the end of the permission group list."));
                }
            }
            else if (permissionGroupIdentities.Any(n => string.Equals(n?.Trim(), "Default", StringComparison.OrdinalIgnoreCase)))
            {
                // When any entry trims to "Default" in any case, the list is rebuilt as "Default",
                // then the default floor, then the rest. So [" default","A","F"] with "F" becomes
                // ["Default","F","A"].
                permissionGroupIdentities.RemoveAll(n => string.Equals(n?.Trim(), "Default", StringComparison.OrdinalIgnoreCase));

                if (!string.IsNullOrWhiteSpace(defaultFloor))
                {
                    permissionGroupIdentities.Remove(defaultFloor);
                }

                if (!string.IsNullOrWhiteSpace(defaultFloor))
                {
                    permissionGroupIdentities.Insert(0, defaultFloor);
                }

                permissionGroupIdentities.Insert(0, "Default");
                Log.WriteNamed(LogLevel.Trace, "SchindlerLiftIntegration", string.Concat("Resetting the permission group list with user default clearance code '", defaultFloor, "'."));
            }
            else if (!string.IsNullOrWhiteSpace(defaultFloor))
            {
                // Without a "Default" entry, the default floor is moved to the front: ["A","F"]
                // with "F" becomes ["F","A"].
                permissionGroupIdentities.Remove(defaultFloor);
                permissionGroupIdentities.Insert(0, defaultFloor);
                Log.WriteNamed(LogLevel.Trace, "SchindlerLiftIntegration", string.Concat("Adding user default clearance code '", defaultFloor, "' to the start of the permission group list."));
            }

            if (permissionGroupIdentities.Count < 1)
            {
                permissionGroupIdentities = new List<string>();
            }

            Validity validity = null;

            // DateTime drops the offset and keeps the clock time as recorded, so a start at 09:30
            // is sent as "…T09:30:00" with no zone. Validity is only sent when at least one of the
            // two bounds exists.
            string validFrom = user.StartDateTime?.DateTime.ToString("yyyy-MM-ddTHH:mm:ss");
            string validUntil = user.ExpiryDateTime?.DateTime.ToString("yyyy-MM-ddTHH:mm:ss");

            if (!string.IsNullOrWhiteSpace(validFrom) || !string.IsNullOrWhiteSpace(validUntil))
            {
                validity = new Validity
                {
                    From = validFrom,
                    Until = validUntil,
                    Enabled = true
                };
            }

            SchindlerUserPostOrPatch userPostOrPatch = new SchindlerUserPostOrPatch();

            userPostOrPatch.Identity = passthroughIntegritiIdentities;
            userPostOrPatch.UserData = schindlerUserResponseDto;
            userPostOrPatch.Access = access;
            userPostOrPatch.Options = accessInDoorMobility;
            // Template is never null at this point, so it is sent even when it is an empty list.
            userPostOrPatch.Template = permissionGroupIdentities;
            userPostOrPatch.Validity = validity;

            // The JSON is only built for the trace log. Ignoring nulls keeps absent Access,
            // Validity and identity fields out of the logged text.
            string json = JsonConvert.SerializeObject(userPostOrPatch, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = Formatting.Indented
            });

            Log.WriteNamed(LogLevel.Trace, "SchindlerLiftIntegration", string.Concat("Schindler user request: ", json));

            SchindlerUserResponseDto userResponse = SchindlerLiftApiClient.PostUserAsync(userPostOrPatch).Result;

            if (userResponse == null || userResponse.Identity == null)
            {
                return null;
            }

            // The method returns null, even after a successful post, unless the response contains
            // a SecondaryIdentity.
            UserIdentity userIdentity = userResponse.Identity.FirstOrDefault(n => n.Type == "SecondaryIdentity");

            if (userIdentity != null)
            {
                return userIdentity.Id;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Deletes the remote user with the given key and returns the API's success flag.
        /// </summary>
        public bool IsUserNameUsed(string userName)
        {
            return SchindlerLiftApiClient.DeleteUserAsync(userName).Result;
        }

        /// <summary>
        /// Fetches every time pattern and maps its name to its State. For duplicate names the last
        /// one wins, because the indexer overwrites. A null list gives an empty map. A pattern with
        /// a null name throws ArgumentNullException.
        /// </summary>
        public Dictionary<string, bool> GetFlagMap()
        {
            List<SchindlerTimePatternResponseDto> findTimePatterns = SchindlerLiftApiClient.GetTimePatternsAsync().Result;

            var timepattterns = new Dictionary<string, bool>();

            if (findTimePatterns != null)
            {
                foreach (var pattern in findTimePatterns)
                {
                    timepattterns[pattern.Name] = pattern.State;
                }

                return timepattterns;
            }

            return timepattterns;
        }

        public bool IsVariableSet(GeneralVariable generalVariable)
        {
            // A blank variable name returns false without any API call. Otherwise an anonymous
            // command is sent that carries the variable name and a fixed primary-identity target,
            // and the API's flag is returned.
            if (!string.IsNullOrWhiteSpace(generalVariable.Name))
            {
                return SchindlerLiftApiClient.SendCommandAsync(new
                {
                    name = generalVariable.Name,
                    target = new
                    {
                        identity = new
                        {
                            type = "PrimaryIdentity",
                            value = "VariableValue"
                        }
                    }
                }).Result;
            }

            return false;
        }

        /// <summary>
        /// With two floors, the first is the start and the second is the destination. With one
        /// floor, only the destination is set and the start fields keep their defaults. Any other
        /// count, such as three floors, gives null. FloorNumber text that is not an integer makes
        /// int.Parse throw.
        /// </summary>
        public AutoDestination BuildAutoDestination(List<LiftFloor> floors)
        {
            if (floors != null && floors.Count == 2)
            {
                AutoDestination autoDestination = new AutoDestination();
                autoDestination.DestinationFloor = int.Parse(entityFieldFormatter.GetCustomFieldText(floors[1], "FloorNumber"));
                autoDestination.DestinationZone = entityFieldFormatter.GetCustomFieldText(floors[1], "FloorReference");
                autoDestination.StartFloor = int.Parse(entityFieldFormatter.GetCustomFieldText(floors[0], "FloorNumber"));
                autoDestination.StartZone = entityFieldFormatter.GetCustomFieldText(floors[0], "FloorReference");
                return autoDestination;
            }

            if (floors != null && floors.Count == 1)
            {
                AutoDestination autoDestination = new AutoDestination();
                autoDestination.DestinationFloor = int.Parse(entityFieldFormatter.GetCustomFieldText(floors[0], "FloorNumber"));
                autoDestination.DestinationZone = entityFieldFormatter.GetCustomFieldText(floors[0], "FloorReference");
                return autoDestination;
            }

            Log.WriteNamed(LogLevel.Trace, "SchindlerLiftIntegration", "No auto destination was created, a permission group needs one or two lift floors.");
            return null;
        }

        /// <summary>
        /// Floors on a different controller than the one given are logged and skipped. Other floors
        /// add their FloorReference text, unless it is blank. Duplicates are not removed, so a
        /// floor reached both directly and through a list adds its reference twice.
        /// </summary>
        private void AppendTeamFloorMappings(LiftFloor liftFloor, PermissionGroup permissionGroup, SchindlerController schindlerController, List<string> mappings)
        {
            if (liftFloor?.Controller?.ID != schindlerController?.ID)
            {
                Log.WriteNamed(LogLevel.Trace, "SchindlerLiftIntegration", string.Concat(new string[]
                {
                    "Lift floor '",
                    liftFloor?.Name ?? "(none)",
                    "' in permission group '",
                    permissionGroup?.Name ?? "(none)",
                    "' is not on this controller",
                    string.Format(" (permission group ID {0}).", permissionGroup?.ID)
                }));
                return;
            }

            string internalReference = entityFieldFormatter.GetCustomFieldText(liftFloor, "FloorReference");

            if (!string.IsNullOrWhiteSpace(internalReference))
            {
                mappings.Add(internalReference);
            }
        }

        /// <summary>
        /// Zones come from the FloorReference text of floors on the given controller, and the time
        /// pattern comes from the group's ExternalReference link. The group name and the time
        /// pattern both get the service-name prefix.
        /// </summary>
        public PermissionGroupPostOrPatch BuildPermissionGroupRequest(PermissionGroup permissionGroup, SchindlerController schindlerController)
        {
            EntityLinkCustomFieldValue link = entityFieldFormatter.GetEntityLinkValue(permissionGroup, "ExternalReference");

            string text = link?.Value?.ToString();

            List<string> clearanceCodes = new List<string>();

            IEnumerable<PermissionGroupPermission> permissionGroupPermissions = permissionGroup.Permissions;

            foreach (var permission in permissionGroupPermissions ?? Enumerable.Empty<PermissionGroupPermission>())
            {
                var entity = permission?.What;

                if (entity != null)
                {
                    // The branch is chosen from the entity ID's natural key, not its runtime type.
                    // If the cast then fails, the permission is skipped, and entity types other
                    // than floor and floor list are ignored.
                    switch (NaturalKey.GetEntityType(entity.ID))
                    {
                        case EntityType.FloorList:
                            {
                                var liftFloorListDb = entity as LiftFloorList;
                                if (liftFloorListDb != null)
                                {
                                    foreach (var item in liftFloorListDb.LiftFloors ?? Enumerable.Empty<LiftFloor>())
                                    {
                                        AppendTeamFloorMappings(item, permissionGroup, schindlerController, clearanceCodes);
                                    }
                                }

                                break;
                            }
                        case EntityType.Floor:
                            {
                                var liftFloorDb = entity as LiftFloor;
                                if (liftFloorDb != null)
                                {
                                    AppendTeamFloorMappings(liftFloorDb, permissionGroup, schindlerController, clearanceCodes);

                                }
                                break;
                            }
                    }
                }
            }

            // The log check treats whitespace as missing, but the assignment below checks only for
            // empty. A reference of "   " is therefore logged and still sends a time pattern made
            // of the service-name prefix alone.
            if (string.IsNullOrWhiteSpace(text))
            {
                Log.WriteNamed(LogLevel.Trace, "SchindlerLiftIntegration", string.Concat("Permission group ", permissionGroup?.Name ?? "(none)", " does not have schindler lift external reference"));
            }

            PermissionGroupPostOrPatch permissionGroupPostOrPatch = new PermissionGroupPostOrPatch();

            permissionGroupPostOrPatch.Name = string.Concat(SchindlerLiftService.ServiceName, permissionGroup.Name?.Trim() ?? string.Empty);
            permissionGroupPostOrPatch.TimePattern = string.IsNullOrEmpty(text) ? null : string.Concat(SchindlerLiftService.ServiceName, text.Trim());
            permissionGroupPostOrPatch.Zones = clearanceCodes;

            return permissionGroupPostOrPatch;
        }

        /// <summary>
        /// The time period name must not be null, because it is trimmed without a check.
        /// </summary>
        public TimePatternPost BuildTimePatternRequest(TimePeriod timePeriod)
        {
            TimePatternPost timePatternPost = new TimePatternPost();

            timePatternPost.Name = string.Concat(SchindlerLiftService.ServiceName, timePeriod.Name.Trim());
            timePatternPost.Frame = BuildTimePatternFrames(timePeriod);

            return timePatternPost;
        }

        /// <summary>
        /// Returns an empty list for a null period. Holiday names skip null holidays and empty
        /// names, are prefixed and made distinct, and are shared by every element of the period.
        /// </summary>
        public static List<TimePatternFrame> BuildTimePatternFrames(TimePeriod timePeriod)
        {

            List<TimePatternFrame> frames = new List<TimePatternFrame>();
            if (timePeriod == null)
            {
                return frames;
            }
            List<string> holidayNames = ((IEnumerable<Holiday>)timePeriod.Holidays ?? new ObservableCollection<Holiday>())
                                  .Where(x => !string.IsNullOrEmpty(x?.Name))
                                  .Select(x => string.Concat(SchindlerLiftService.ServiceName, x.Name.Trim()))
                                  .Distinct()
                                  .ToList();
            foreach (TimePeriodElement item in timePeriod.Periods ?? Enumerable.Empty<TimePeriodElement>())
            {
                List<string> weekdays = new List<string>();
                if (item.Monday)
                {
                    weekdays.Add("Monday");
                }

                if (item.Tuesday)
                {
                    weekdays.Add("Tuesday");
                }

                if (item.Wednesday)
                {
                    weekdays.Add("Wednesday");
                }

                if (item.Thursday)
                {
                    weekdays.Add("Thursday");
                }

                if (item.Friday)
                {
                    weekdays.Add("Friday");
                }

                if (item.Saturday)
                {
                    weekdays.Add("Saturday");
                }

                if (item.Sunday)
                {
                    weekdays.Add("Sunday");
                }

                // From and To are only set when either time is non-zero, so an element from 00:00
                // to 00:00 has no hours. The hh format holds only the hours component, so an
                // EndTime of exactly one day is written as "00:00:00".
                TimeSpan startTime = item.StartTime;
                TimeSpan endTime = item.EndTime;
                bool startOrEndTimeNotZero = TimeSpan.Zero != startTime || TimeSpan.Zero != endTime;
                // Holiday frames are added for elements whose Holidays flag is false, and only
                // when the period names at least one holiday. Each such element adds its own copy,
                // so two elements give two identical holiday frames.
                bool addHolidayFrames = !item.Holidays && holidayNames.Count > 0;
                if (weekdays.Count == 0)
                {
                    // An element with no weekdays only contributes its holiday frame, and
                    // contributes nothing when it has none.
                    if (addHolidayFrames)
                    {
                        frames.Add(new TimePatternFrame
                        {
                            Day = ((holidayNames.Count == 1) ? holidayNames[0] : null),
                            Days = ((holidayNames.Count > 1) ? holidayNames.ToList() : null),
                            HolidayOnly = true
                        });
                    }
                }
                else
                {
                    // One weekday goes in Day, several go in Days. For example, Monday to Friday
                    // from 08:00 to 17:00 with one holiday "X" and the Holidays flag false gives
                    // {Days=[Monday…Friday], From "08:00:00", To "17:00:00"} followed by {Day =
                    // prefix + "X", HolidayOnly}.
                    frames.Add(new TimePatternFrame
                    {
                        Day = ((weekdays.Count == 1) ? weekdays[0] : null),
                        Days = ((weekdays.Count > 1) ? weekdays : null),
                        From = (startOrEndTimeNotZero ? startTime.ToString("hh\\:mm\\:ss") : null),
                        To = (startOrEndTimeNotZero ? endTime.ToString("hh\\:mm\\:ss") : null)
                    });
                    if (addHolidayFrames)
                    {
                        frames.Add(new TimePatternFrame
                        {
                            Day = ((holidayNames.Count == 1) ? holidayNames[0] : null),
                            Days = ((holidayNames.Count > 1) ? holidayNames.ToList() : null),
                            HolidayOnly = true
                        });
                    }
                }
            }

            return frames;
        }

        /// <summary>
        /// This is only reachable through an ILiftAccessService reference. It fetches the time
        /// patterns once, then looks up each floor's text with a case-sensitive match. A found name
        /// maps to Enabled or Disabled by its State; a blank or unmatched name maps to None. Two
        /// floors that LiftFloorComparer treats as equal make Add throw ArgumentException.
        /// </summary>
        Dictionary<LiftFloor, SchindlerLiftService.TimedForceStatus> ILiftAccessService.MapFloorStates(List<LiftFloor> floors)
        {
            Dictionary<LiftFloor, SchindlerLiftService.TimedForceStatus> flow = new Dictionary<LiftFloor, SchindlerLiftService.TimedForceStatus>(new LiftFloorComparer());

            var flowResponseDto = GetFlagMap();

            foreach (var floor in floors)
            {
                var name = entityFieldFormatter.GetLiftFloorText(floor);

                if (!string.IsNullOrWhiteSpace(name))
                {
                    if (flowResponseDto.ContainsKey(name))
                    {
                        flow.Add(floor, flowResponseDto[name] ? SchindlerLiftService.TimedForceStatus.Enabled : SchindlerLiftService.TimedForceStatus.Disabled);
                    }
                    else
                    {
                        Log.WriteNamed(LogLevel.Debug, "SchindlerLiftIntegration", string.Format("Lift floor {0} with reference '{1}' identified in Schindler does not match Integriti", floor, name));
                        flow.Add(floor, SchindlerLiftService.TimedForceStatus.None);
                    }
                }
                else
                {
                    Log.WriteNamed(LogLevel.Debug, "SchindlerLiftIntegration", string.Format("Lift floor {0} with reference '{1}' identified in Schindler does not match Integriti", floor, name));
                    flow.Add(floor, SchindlerLiftService.TimedForceStatus.None);
                }
            }

            return flow;
        }

        /// <summary>
        /// Keeps only patterns whose name contains "elevator" in any case, copying just Name and
        /// State. A null list from the API is returned as null, whereas GetFlagMap turns it into an
        /// empty map.
        /// </summary>
        public List<SchindlerTimePatternResponseDto> GetTimePatterns()
        {
            List<SchindlerTimePatternResponseDto> timePatterns = SchindlerLiftApiClient.GetTimePatternsAsync().Result;

            if (timePatterns != null)
            {
                var items = new List<SchindlerTimePatternResponseDto>();
                foreach (SchindlerTimePatternResponseDto item in timePatterns)
                {
                    if (!string.IsNullOrWhiteSpace(item.Name) && item.Name.IndexOf("elevator", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        items.Add(new SchindlerTimePatternResponseDto { Name = item.Name, State = item.State });
                    }
                }
                return items;
            }
            return timePatterns;
        }

        /// <summary>
        /// Zones, access templates, elevators and terminals are passed through unchanged from the
        /// API, blocking on each result.
        /// </summary>
        public List<ZoneResponse> GetZones()
        {
            return SchindlerLiftApiClient.GetZonesAsync().Result;
        }

        public List<AccessTemplate> GetAccessTemplates()
        {
            return SchindlerLiftApiClient.GetAccessTemplatesAsync().Result;
        }

        public List<ElevatorInfo> GetElevators()
        {
            return SchindlerLiftApiClient.GetElevatorsAsync().Result;
        }

        public List<SchindlerTerminal> GetTerminals()
        {
            return SchindlerLiftApiClient.GetTerminalsAsync().Result;
        }

        #region UserPermissionGroup

        /// <summary>
        /// Masks the part before "@" and keeps the domain. Up to two characters stay unchanged;
        /// three or four keep the first and last, so "abcd" becomes "a__d"; longer ones keep two at
        /// each end, so "abcdefg" becomes "ab___fg". A value without "@" is returned as is.
        /// </summary>
        public static string FormatUserName(string userName)
        {
            if (string.IsNullOrEmpty(userName) || !userName.Contains("@"))
            {
                return userName;
            }

            // With more than one "@", only the first two pieces are used, so "a@b@c" gives "a@b"
            // and the remainder is dropped. An empty local part, as in "@x", is kept as empty.
            string[] extenededClearanceCode = userName.Split(new char[] { '@' });
            var currentname = extenededClearanceCode[0];
            var domain = extenededClearanceCode[1];
            string shortFormularClearanceCode;

            if (currentname.Length <= 2)
            {
                shortFormularClearanceCode = currentname;
            }
            else if (currentname.Length <= 4)
            {
                var number = currentname.Length - 2;
                var startCode = currentname[0].ToString();
                var threeCode = new string('_', number);
                var endCode = currentname[currentname.Length - 1].ToString();
                shortFormularClearanceCode = string.Concat(startCode, threeCode, endCode);
            }
            else
            {
                var number = currentname.Length - 4;

                var twoFirstChars = currentname.Substring(0, 2);
                var unknowngChars = new string('_', number);
                var lastTwoChars = currentname.Substring(currentname.Length - 2, 2);
                shortFormularClearanceCode = string.Concat(twoFirstChars, unknowngChars, lastTwoChars);
            }

            return string.Concat(shortFormularClearanceCode, "@", domain);
        }

        /// <summary>
        /// Rebuilds the frames from the period and sends Forced and State as false, unlike
        /// BuildTimePatternEnabledPatch, which sets Forced and the given State and sends no frames.
        /// </summary>
        public static TimePatternPatch BuildTimePatternPatch(TimePeriod timePeriod)
        {
            TimePatternPatch timePatternPatch = new TimePatternPatch
            {
                Forced = false,
                State = false,
                Frame = BuildTimePatternFrames(timePeriod)
            };
            return timePatternPatch;
        }

        public static TimePatternPatch BuildTimePatternEnabledPatch(bool value)
        {
            TimePatternPatch timePatternPatch = new TimePatternPatch
            {
                Forced = true,
                State = value,
                Frame = null
            };
            return timePatternPatch;
        }

        /// <summary>
        /// Patches the pattern found by the given name and returns the name echoed back, or null
        /// when there is no response.
        /// </summary>
        public string UpdateTimePattern(string timePeriodName, TimePatternPatch patch)
        {
            SchindlerTimePatternResponseDto schindlerTimePatternResponseDto = SchindlerLiftApiClient.PatchTimePatternAsync(patch, timePeriodName).Result;

            if (schindlerTimePatternResponseDto == null)
            {
                return null;
            }

            return schindlerTimePatternResponseDto.Name;
        }

        /// <summary>
        /// The credential code is published as a SecondaryIdentity together with the given reason,
        /// and the API's success flag is returned.
        /// </summary>
        public bool CanUserAccess(User user, string reason, string credentialCode)
        {
            UserPublish userPublish = new UserPublish();

            UserIdentity identities = new UserIdentity();
            identities.Type = "SecondaryIdentity";
            identities.Id = credentialCode;

            userPublish.UserIdentity = identities;

            userPublish.Reason = reason;

            Log.WriteNamed(LogLevel.Trace, "SchindlerLiftIntegration", string.Concat("Publishing Integriti card ", credentialCode, ". Reason: ", reason));

            return SchindlerLiftApiClient.PublishUserAsync(userPublish).Result;
        }

        #endregion
    }
}
