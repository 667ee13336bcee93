/*
 * Reads elevator-integration values out of user and card-format custom fields named by the
 * settings object and turns them into numbers, GUID lists and event-key lists. Each user or
 * card-format method fetches a raw value with CustomFieldAccessor.GetValue, casts it with "as
 * string" so that a non-string value becomes null, and hands it to the nested ValueParser. The
 * parsers differ mainly in how they treat blank or malformed input: some return null or an empty
 * list, others throw FormatException. The floor lookup also consults the service's LiftFloorMap,
 * and the event-key getters choose between configured and default CSV text using one shared
 * override flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public static class VeldadexElevatorSettingsExtensions
    {
        /// <summary>
        /// Holds the text parsing. Regex patterns, group names and error text all come from
        /// ResourceStrings, so a change to those resources changes what each method accepts.
        /// </summary>
        private static class ValueParser
        {
            /// <summary>
            /// Returns an empty list for null or blank input. Otherwise it tries a first pattern
            /// and then a fallback pattern, and either one counts only if its named group captured.
            /// If neither does, it throws FormatException with the whole value.
            /// </summary>
            public static List<int> ParseIntList(string value)
            {
                List<int> result = new List<int>();
                if (string.IsNullOrWhiteSpace(value))
                {
                    return result;
                }
                Match match = Regex.Match(value, ResourceStrings.FromMilliseconds(285398));
                if (!match.Success || !match.Groups[ResourceStrings.FromMilliseconds(285465)].Success)
                {
                    match = Regex.Match(value, ResourceStrings.FromMilliseconds(285476));
                    if (!match.Success || !match.Groups[ResourceStrings.FromMilliseconds(285465)].Success)
                    {
                        throw new FormatException(string.Concat(ResourceStrings.FromMilliseconds(285543), value, ResourceStrings.FromMilliseconds(285622)));
                    }
                }
                // Blank items are dropped before parsing, so a captured group of " 1, 2,,3" yields
                // [1, 2, 3]. Any other item that isn't an integer throws, and the message includes
                // both the full value and the offending item.
                IEnumerable<string> items = match.Groups[ResourceStrings.FromMilliseconds(285465)].Value.Split(new char[] { ',' }).Where(item => !string.IsNullOrWhiteSpace(item));
                foreach (string item in items)
                {
                    int number;
                    if (int.TryParse(item.Trim(), out number))
                    {
                        result.Add(number);
                    }
                    else
                    {
                        throw new FormatException(string.Concat(new string[] { ResourceStrings.FromMilliseconds(285882), value, ResourceStrings.FromMilliseconds(285961), item, ResourceStrings.FromMilliseconds(286022) }));
                    }
                }
                return result;
            }

            /// <summary>
            /// Returns an empty list for blank input. A value that is a single bare GUID is
            /// returned directly without any regex. Otherwise one of two patterns must match or
            /// FormatException is thrown.
            /// </summary>
            public static List<Guid> ParseGuidList(string value)
            {
                List<Guid> result = new List<Guid>();
                if (string.IsNullOrWhiteSpace(value))
                {
                    return result;
                }
                Guid guid;
                if (Guid.TryParse(value, out guid))
                {
                    result.Add(guid);
                    return result;
                }
                Match match = Regex.Match(value, ResourceStrings.FromMilliseconds(286039));
                if (!match.Success)
                {
                    match = Regex.Match(value, ResourceStrings.FromMilliseconds(286209));
                    if (!match.Success)
                    {
                        throw new FormatException(string.Concat(ResourceStrings.FromMilliseconds(285543), value, ResourceStrings.FromMilliseconds(286379)));
                    }
                }
                // A pattern can match while its named group is absent, and that case means "no
                // GUIDs" rather than an error.
                if (!match.Groups[ResourceStrings.FromMilliseconds(285465)].Success)
                {
                    return result;
                }
                value = match.Groups[ResourceStrings.FromMilliseconds(285465)].Value;
                // Walks every match of the item pattern inside the captured group, in order.
                // Guid.Parse throws FormatException if a captured item is not a valid GUID.
                Match itemMatch = Regex.Match(value, ResourceStrings.FromMilliseconds(286779));
                for (; itemMatch.Success; itemMatch = itemMatch.NextMatch())
                {
                    result.Add(Guid.Parse(itemMatch.Groups[ResourceStrings.FromMilliseconds(286838)].Value));
                }
                return result;
            }

            /// <summary>
            /// Lenient parser that never throws on bad text: it returns null for blank input or
            /// when neither end of the value parses.
            /// </summary>
            public static int? TryParseFirstOrLastInt(string value)
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    return null;
                }
                // The value is split on each character of a resource string, and the first part is
                // tried before the last. For parts "Floor" and "7" the first fails and 7 is
                // returned. With no separator present, first and last are the same part, so "12"
                // gives 12.
                string[] parts = value.Split(ResourceStrings.FromMilliseconds(158974).ToArray());
                value = parts.First().Trim();
                int number;
                if (int.TryParse(value, out number))
                {
                    return number;
                }
                value = parts.Last().Trim();
                if (int.TryParse(value, out number))
                {
                    return number;
                }
                return null;
            }

            /// <summary>
            /// Uses the same first-then-last split as TryParseFirstOrLastInt, but blank input or
            /// two failed parses throw FormatException. Callers therefore always get a number or an
            /// exception.
            /// </summary>
            public static int ParseFirstOrLastIntStrict(string value)
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new FormatException(ResourceStrings.FromMilliseconds(286845));
                }
                string[] parts = value.Split(ResourceStrings.FromMilliseconds(158974).ToArray());
                string part = parts.First().Trim();
                int number;
                if (!int.TryParse(part, out number))
                {
                    part = parts.Last().Trim();
                    if (!int.TryParse(part, out number))
                    {
                        throw new FormatException(string.Concat(new string[] { ResourceStrings.FromMilliseconds(285882), value, ResourceStrings.FromMilliseconds(287029), part, ResourceStrings.FromMilliseconds(286022) }));
                    }
                }
                return number;
            }

            /// <summary>
            /// Returns the named group from the first of two patterns that matches with that group
            /// captured, and null for blank or unmatched input instead of throwing.
            /// </summary>
            public static string ExtractMatchedValue(string value)
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    return null;
                }
                Match match = Regex.Match(value, ResourceStrings.FromMilliseconds(287084));
                if (!match.Success || !match.Groups[ResourceStrings.FromMilliseconds(154774)].Success)
                {
                    match = Regex.Match(value, ResourceStrings.FromMilliseconds(287133));
                    if (!match.Success || !match.Groups[ResourceStrings.FromMilliseconds(154774)].Success)
                    {
                        return null;
                    }
                }
                return match.Groups[ResourceStrings.FromMilliseconds(154774)].Value;
            }
        }

        /// <summary>
        /// A missing or non-string custom-field value reaches the parser as null, so the result is
        /// null rather than an exception.
        /// </summary>
        public static int? GetUserCardNumber(this VeldadexElevatorIntegrationServiceSettings settings, User user)
        {
            return ValueParser.TryParseFirstOrLastInt(user.CustomFieldAccessor.GetValue(settings.VeldadexCF_VeldadexUserCategoryId) as string);
        }

        public static int? GetUserSecondaryNumber(this VeldadexElevatorIntegrationServiceSettings settings, User user)
        {
            return ValueParser.TryParseFirstOrLastInt(user.CustomFieldAccessor.GetValue(settings.VeldadexCF_VeldadexUserCallTypeId) as string);
        }

        /// <summary>
        /// Floor resolution has a fixed precedence. When the floor-ID field name is configured,
        /// only that field is read and its parse result is returned, even when it is null.
        /// </summary>
        public static int? ResolveLiftFloorNumber(this VeldadexElevatorIntegrationServiceSettings settings, User user, VeldadexElevatorService service)
        {
            if (!string.IsNullOrWhiteSpace(settings.VeldadexCF_VeldadexUserHomeFloorId))
            {
                return ValueParser.TryParseFirstOrLastInt(user.CustomFieldAccessor.GetValue(settings.VeldadexCF_VeldadexUserHomeFloorId) as string);
            }
            // Without either field name configured there is no way to find a floor, so this is
            // treated as a configuration error naming the settings and the user.
            if (string.IsNullOrWhiteSpace(settings.VeldadexCF_VeldadexUserHomeFloor))
            {
                throw new InvalidOperationException(string.Format(ResourceStrings.FromMilliseconds(172733), settings.Name, user));
            }
            // The stored value must be a LiftFloor object; anything else, including an empty
            // field, throws.
            LiftFloor liftFloor = user.CustomFieldAccessor.GetValue(settings.VeldadexCF_VeldadexUserHomeFloor) as LiftFloor;
            if (liftFloor == null)
            {
                throw new InvalidOperationException(string.Format(ResourceStrings.FromMilliseconds(173005), settings.Name, user));
            }
            // The floor is matched by ID against the service's current map rather than used as
            // stored, so a floor missing from the map, or a null map, gives null.
            ICollection<LiftFloor> liftFloors = service.LiftFloorMap?.Values;
            liftFloor = liftFloors?.FirstOrDefault(floor => floor.ID == liftFloor.ID);
            if (liftFloor == null)
            {
                return null;
            }
            int number;
            // The floor's Name must itself be an integer, such as "12"; a non-numeric name gives
            // null instead of throwing.
            var ok = int.TryParse(liftFloor.Name, out number);
            return ok ? number : null;
        }

        /// <summary>
        /// Reads five profile fields in a fixed order and parses each independently, so a malformed
        /// value in any of them throws FormatException from ParseGuidList.
        /// </summary>
        public static List<Guid> GetEventTypeGuids(this VeldadexElevatorIntegrationServiceSettings settings, User user)
        {
            string firstValue = user.CustomFieldAccessor.GetValue(settings.VeldadexCF_VeldadexUserProfile) as string;
            string secondValue = user.CustomFieldAccessor.GetValue(settings.VeldadexCF_VeldadexUserProfile2) as string;
            string thirdValue = user.CustomFieldAccessor.GetValue(settings.VeldadexCF_VeldadexUserProfile3) as string;
            string fourthValue = user.CustomFieldAccessor.GetValue(settings.VeldadexCF_VeldadexUserProfile4) as string;
            string fifthValue = user.CustomFieldAccessor.GetValue(settings.VeldadexCF_VeldadexUserProfile5) as string;
            List<Guid> firstGuids = ValueParser.ParseGuidList(firstValue);
            List<Guid> secondGuids = ValueParser.ParseGuidList(secondValue);
            List<Guid> thirdGuids = ValueParser.ParseGuidList(thirdValue);
            List<Guid> fourthGuids = ValueParser.ParseGuidList(fourthValue);
            List<Guid> fifthGuids = ValueParser.ParseGuidList(fifthValue);
            // The result keeps field order and does not remove duplicates: a GUID present in two
            // fields appears twice.
            return firstGuids.Concat(secondGuids).Concat(thirdGuids).Concat(fourthGuids).Concat(fifthGuids).ToList();
        }

        /// <summary>
        /// Strict: a null card format, a null accessor or an empty field all produce a null string,
        /// which ParseFirstOrLastIntStrict rejects with FormatException.
        /// </summary>
        public static int GetCardFormatNumber(this VeldadexElevatorIntegrationServiceSettings settings, CardFormat cardFormat)
        {
            return ValueParser.ParseFirstOrLastIntStrict(cardFormat?.CustomFieldAccessor?.GetValue(settings.VeldadexCF_VeldadexMediaDefinitionId) as string);
        }

        /// <summary>
        /// Lenient counterpart: a null card format or an empty field gives an empty list, and only
        /// malformed text throws.
        /// </summary>
        public static List<int> GetCardFormatNumbers(this VeldadexElevatorIntegrationServiceSettings settings, CardFormat cardFormat)
        {
            return ValueParser.ParseIntList(cardFormat?.CustomFieldAccessor?.GetValue(settings.VeldadexCF_VeldadexMediaApplicationIds) as string);
        }

        /// <summary>
        /// All four event-key getters share one override flag. When it is set, the configured CSV
        /// is used even if it is empty, and the default constant is not consulted.
        /// </summary>
        public static IEnumerable<string> GetGrantedAccessEventTypeKeys(this VeldadexElevatorIntegrationServiceSettings settings)
        {
            if (settings.ReviewLogger_Pulling_OverrideDefaultEventMapping)
            {
                return IXLAVO.Util.CSVEncoding.ParseCSV(settings.ReviewLogger_Pulling_Override_GrantedAccessEventTypeKeys);
            }
            return IXLAVO.Util.CSVEncoding.ParseCSV(VeldadexElevatorIntegrationServiceSettings.Default_ReviewLogger_Pulling_Override_GrantedAccessEventTypeKeys);
        }

        public static IEnumerable<string> GetDeniedAccessEventTypeKeys(this VeldadexElevatorIntegrationServiceSettings settings)
        {
            if (settings.ReviewLogger_Pulling_OverrideDefaultEventMapping)
            {
                return IXLAVO.Util.CSVEncoding.ParseCSV(settings.ReviewLogger_Pulling_Override_DeniedAccessEventTypeKeys);
            }
            return IXLAVO.Util.CSVEncoding.ParseCSV(VeldadexElevatorIntegrationServiceSettings.Default_ReviewLogger_Pulling_Override_DeniedAccessEventTypeKeys);
        }

        public static IEnumerable<string> GetSuccessAllocationEventTypeKeys(this VeldadexElevatorIntegrationServiceSettings settings)
        {
            if (settings.ReviewLogger_Pulling_OverrideDefaultEventMapping)
            {
                return IXLAVO.Util.CSVEncoding.ParseCSV(settings.ReviewLogger_Pulling_Override_SuccessAllocationEventTypeKeys);
            }
            return IXLAVO.Util.CSVEncoding.ParseCSV(VeldadexElevatorIntegrationServiceSettings.Default_ReviewLogger_Pulling_Override_SuccessAllocationEventTypeKeys);
        }

        public static IEnumerable<string> GetFailedAllocationEventTypeKeys(this VeldadexElevatorIntegrationServiceSettings settings)
        {
            if (settings.ReviewLogger_Pulling_OverrideDefaultEventMapping)
            {
                return IXLAVO.Util.CSVEncoding.ParseCSV(settings.ReviewLogger_Pulling_Override_FailedAllocationEventTypeKeys);
            }
            return IXLAVO.Util.CSVEncoding.ParseCSV(VeldadexElevatorIntegrationServiceSettings.Default_ReviewLogger_Pulling_Override_FailedAllocationEventTypeKeys);
        }
    }
}
