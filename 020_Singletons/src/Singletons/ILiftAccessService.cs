/*
 * Declares the contract for a lift access service: checks on whether names are valid or already
 * used, builders that turn time periods, holidays, permission groups and users into strings, a
 * flag map and a floor-state map, and list lookups for time patterns, zones, templates, elevators
 * and terminals.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs;

namespace Singletons;

public interface ILiftAccessService
{
    bool HasAccessRules();

    bool IsValidTemplateName(string name);

    string FormatTimePeriod(TimePeriod timePeriod);

    string UpdateTimePattern(
        string patternId,
        TimePatternPatch patch);

    string BuildHolidayRecord(Holiday holiday);

    string BuildHolidayKey(Holiday holiday);

    bool IsGroupNameUsed(string name);

    string BuildGroupAccess(
        PermissionGroup permissionGroup,
        string controllerName,
        SchindlerController controller);

    string BuildGroupSummary(
        PermissionGroup permissionGroup,
        SchindlerController controller);

    bool IsControllerNameUsed(string controllerName);

    /// <summary>
    /// Each credential is a tuple naming its internal id, internal reference and external id, and
    /// the enabled flag is passed separately from the user.
    /// </summary>
    string BuildUserRecord(
        User user,
        string primaryId,
        string secondaryId,
        List<string> zoneIds,
        List<string> terminalIds,
        List<PermissionGroup> permissionGroups,
        string templateName,
        List<(string InternalId, string InternalReference, string ExternalId)> credentials,
        bool isEnabled);

    bool IsUserNameUsed(string userName);

    bool IsVariableSet(GeneralVariable variable);

    Dictionary<string, bool> GetFlagMap();

    /// <summary>
    /// Returns statuses keyed by floor, using the TimedForceStatus type nested in
    /// SchindlerLiftService.
    /// </summary>
    Dictionary<LiftFloor, SchindlerLiftService.TimedForceStatus> MapFloorStates(
        List<LiftFloor> floors);

    List<SchindlerTimePatternResponseDto> GetTimePatterns();

    List<ZoneResponse> GetZones();

    List<AccessTemplate> GetAccessTemplates();

    List<ElevatorInfo> GetElevators();

    List<SchindlerTerminal> GetTerminals();

    /// <summary>
    /// Checks one user against an area id and a device id together.
    /// </summary>
    bool CanUserAccess(User user, string areaId, string deviceId);
}
