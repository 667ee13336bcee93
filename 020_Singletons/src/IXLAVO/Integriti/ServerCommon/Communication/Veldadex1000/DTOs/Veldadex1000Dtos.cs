using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    // The VELDADEX 1000 system's records that the request and response DTOs of this folder carry,
    // with the members their callers (AccessProfileSync, AccessProfileSync.Persons, LiftConfigurationSync,
    // Veldadex1KClient) read and set; JSON names follow the folder's snake_case.

    /// <summary>A group of floors that an access right grants.</summary>
    public class AccessZone
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "floor_ids")]
        public List<int> FloorIds { get; set; } = new List<int>();
    }

    /// <summary>What a profile allows: zones at validity times, with group and door-lock options.</summary>
    public partial class AccessRight
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "access_zone_ids")]
        public List<int> AccessZoneIds { get; set; } = new List<int>();

        [JsonProperty(PropertyName = "validity_time_ids")]
        public List<int> ValidityTimeIds { get; set; } = new List<int>();

        [JsonProperty(PropertyName = "group_ids")]
        public List<int> GroupIds { get; set; } = new List<int>();

        [JsonProperty(PropertyName = "allow_group_ids")]
        public List<int> AllowGroupIds { get; set; } = new List<int>();

        [JsonProperty(PropertyName = "usage_group_ids")]
        public List<int> UsageGroupIds { get; set; } = new List<int>();

        [JsonProperty(PropertyName = "allow_all")]
        public bool AllowAll { get; set; }

        [JsonProperty(PropertyName = "door_lock_restrictions")]
        public bool DoorLockRestrictions { get; set; }

        [JsonProperty(PropertyName = "override_restrictions")]
        public bool OverrideRestrictions { get; set; }
    }

    /// <summary>A person's profile: the access rights it bundles.</summary>
    public class Profile
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "access_right_ids")]
        public List<int> AccessRightIds { get; set; } = new List<int>();
    }

    /// <summary>A device locked by the profiles (no member is read or set by the callers).</summary>
    public class LockedDevice
    {
    }

    /// <summary>Validity times and special days, sent beside the profiles.</summary>
    public class TimeProfiles
    {
        [JsonProperty(PropertyName = "validity_times")]
        public List<ValidityTime> ValidityTimes { get; set; }

        [JsonProperty(PropertyName = "special_days")]
        public List<SpecialDay> SpecialDays { get; set; }

        [JsonProperty(PropertyName = "del_validity_times")]
        public List<ValidityTime> DelValidityTimes { get; set; }

        [JsonProperty(PropertyName = "del_special_days")]
        public List<SpecialDay> DelSpecialDays { get; set; }
    }

    /// <summary>A named weekly schedule made of time spans.</summary>
    public class ValidityTime
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "time_spans")]
        public List<Timespan> TimeSpans { get; set; } = new List<Timespan>();
    }

    /// <summary>From/to times ("hh:mm") on week days (1 = Monday) and special days.</summary>
    public class Timespan
    {
        [JsonProperty(PropertyName = "start_time")]
        public string StartTime { get; set; }

        [JsonProperty(PropertyName = "end_time")]
        public string EndTime { get; set; }

        [JsonProperty(PropertyName = "week_days")]
        public List<int> WeekDays { get; set; } = new List<int>();

        [JsonProperty(PropertyName = "special_day_ids")]
        public List<int> SpecialDayIds { get; set; }
    }

    /// <summary>A holiday as a numbered special day with its dates.</summary>
    public class SpecialDay
    {
        [JsonProperty(PropertyName = "day_no")]
        public long DayNo { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "dates")]
        public List<string> Dates { get; set; } = new List<string>();
    }

    /// <summary>A person with the floors, profiles and media (cards, mobile credential) they may use.</summary>
    public class Person
    {
        [JsonProperty(PropertyName = "external_person_tag")]
        public string ExternalPersonTag { get; set; }

        [JsonProperty(PropertyName = "external_ref_id")]
        public int ExternalRefId { get; set; }

        [JsonProperty(PropertyName = "display_name")]
        public string DisplayName { get; set; }

        [JsonProperty(PropertyName = "first_name")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "last_name")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "permission_ids")]
        public List<int> PermissionIds { get; set; }

        [JsonProperty(PropertyName = "media")]
        public List<Media> Media { get; set; }

        [JsonProperty(PropertyName = "mobiex")]
        public Mobiex Mobiex { get; set; }

        [JsonProperty(PropertyName = "lift_floors")]
        public List<int> LiftFloors { get; set; } = new List<int>();

        [JsonProperty(PropertyName = "override_floors")]
        public string OverrideFloorsString { get; set; }
    }

    /// <summary>One credential of a person, with optional activation and expiry times.</summary>
    public class Media
    {
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "expiration")]
        public DateTimeOffset? ExpirationIntegrityToken { get; set; }

        [JsonProperty(PropertyName = "auto_activate")]
        public DateTimeOffset? AutoActivateIntegrityToken { get; set; }
    }

    /// <summary>Whether the person may use the mobile app.</summary>
    public class Mobiex
    {
        [JsonProperty(PropertyName = "enabled")]
        public bool Enabled { get; set; }
    }

    /// <summary>A lift deck of the building configuration.</summary>
    public class LiftDeck
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "group_id")]
        public int GroupId { get; set; }

        [JsonProperty(PropertyName = "deck_type")]
        public string DeckType { get; set; }

        [JsonProperty(PropertyName = "accessible_area_ids")]
        public List<int> AccessibleAreaIds { get; set; } = new List<int>();

        [JsonProperty(PropertyName = "terminal_ids")]
        public List<int> TerminalIds { get; set; } = new List<int>();
    }

    /// <summary>A terminal (card reader or keypad) of the building configuration.</summary>
    public class Terminal
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
    }

    /// <summary>An area (floor) of the building configuration and the terminals serving it.</summary>
    public class Area
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "access_block_id")]
        public int AccessBlockId { get; set; }

        [JsonProperty(PropertyName = "terminal_ids")]
        public List<int> TerminalIds { get; set; } = new List<int>();
    }

    /// <summary>A door of the building configuration (no member is read by the callers).</summary>
    public class Door
    {
    }

    /// <summary>An action of the building configuration.</summary>
    public partial class Action
    {
        [JsonProperty(PropertyName = "id")]
        public int ID { get; set; }
    }

    /// <summary>A feature of the building configuration (no member is read by the callers).</summary>
    public class Feature
    {
    }

    /// <summary>A language the system offers (no member is read by the callers).</summary>
    public partial class Language
    {
    }

    /// <summary>An access log entry; each kind names the area and lift it happened at.</summary>
    public abstract partial class AccessLogEntryBase
    {
        public abstract string GetArea();

        public abstract string GetLift();
    }
}
