/*
 * Creates one lift floor list for each elevator the elevator client reports, unless a list with
 * that elevator's derived name already exists. SyncLiftFloorLists first requires four custom field
 * definitions, found by well-known id. It then loads the controller's lift floors and all lift
 * floor lists, and matches each elevator layout to a lift floor by layout type and degree. Each
 * new list holds the matched floors, a JSON summary in Notes, a site-allocated ID and two custom
 * field values. A failure for one elevator is logged and skipped; any other failure ends the run
 * with a log entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs;
using IXLAVO.Logging;
using IXLAVO.ORM;
using Newtonsoft.Json;

namespace Singletons
{
    public partial class LiftFloorSync
    {
        private void SyncLiftFloorLists(ISession session, SchindlerController controller, SiteKeyword floorSiteKeyword)
        {
            try
            {
                // Each of the four definition lookups must succeed; a missing one logs a warning
                // and returns before any list is built or saved.
                var getSchindlerLift = session.CreateQuery<CustomFieldDefinition>().Where(Wkcd.ByWellKnownId(Wkcd.Schindler, Wkcd.SchindlerLift)).FirstResult();
                if (getSchindlerLift == null)
                {
                    Log.Write(LogLevel.WARNING, "SchindlerLiftService", "WKCD for Schindler lift types not found.");
                    return;
                }

                var getLocalCarriage = session.CreateQuery<CustomFieldDefinition>().Where(Wkcd.ByWellKnownId(Wkcd.Schindler, Wkcd.LocalCarriage)).FirstResult();
                if (getLocalCarriage == null)
                {
                    Log.Write(LogLevel.WARNING, "SchindlerLiftService", "WKCD for Local Carriage not found");
                    return;
                }

                var getDigiCodeReader = session.CreateQuery<CustomFieldDefinition>().Where(Wkcd.ByWellKnownId(Wkcd.Schindler, Wkcd.DigiCodeReader)).FirstResult();
                if (getDigiCodeReader == null)
                {
                    Log.Write(LogLevel.WARNING, "SchindlerLiftService", "WKCD for Digi Code Reader not found");
                    return;
                }

                var getDigiCarriage = session.CreateQuery<CustomFieldDefinition>().Where(Wkcd.ByWellKnownId(Wkcd.Schindler, Wkcd.DigiCarriage)).FirstResult();
                if (getDigiCarriage == null)
                {
                    Log.Write(LogLevel.WARNING, "SchindlerLiftService", "WKCD for Digi Carriage not found");
                    return;
                }

                // Gets the lift floors of this controller for later use.
                var floorAccesses = session.CreateLinqQuery<LiftFloor>()
                    .Where(lf => lf.Controller.ID == controller.ID)
                    .ToList();

                // A null result ends the run, while an empty collection simply creates no lists.
                var existingElevators = elevatorClient.GetElevators();
                if (existingElevators == null)
                {
                    Log.Write(LogLevel.WARNING, "SchindlerLiftService", "Failed to get existing elevators from the BMS.");
                    return;
                }

                // Loaded once for the whole run; new lists are appended later so a repeated
                // elevator name in the same run is also caught.
                var floorList = session.CreateQuery<LiftFloorList>().ToList();
                // Throws if the definition has no presets, which the outer catch turns into the
                // end of the whole run.
                var digiCodeReaderValue = getDigiCodeReader.Presets.ElementAt(0).Value;

                foreach (var elevator in existingElevators)
                {
                    try
                    {
                        var displayName = elevator.DisplayName;
                        // For a display name "A1" this gives "Schindler_A1"; the lookup below uses
                        // exact string equality, so "schindler_a1" would not match.
                        var existingElevatorName = "Schindler_" + displayName;
                        var existingLiftFloorList = floorList.FirstOrDefault(fl => fl.Name == existingElevatorName);

                        // An existing list is left as it is, not updated with new floors.
                        if (existingLiftFloorList != null)
                        {
                            Log.Write(LogLevel.INFORMATION, "SchindlerLiftService", $"Found existing elevator in ORM cache database in Lift Floor List named {existingLiftFloorList.Name} for {displayName}, updating cancelled.");
                            continue;
                        }

                        var existingFloors = new List<LiftFloor>();
                        var existingFloorNames = new HashSet<string>();

                        foreach (var layout in elevator.Layouts)
                        {
                            int degree = layout.Degree;
                            var degreeString = degree.ToString();
                            var layoutType = layout.LayoutType ?? string.Empty;
                            // For layout type "Front" and degree 3 the key is "Front_3"; a null
                            // layout type gives "_3".
                            var floorName = layoutType + "_" + degreeString;

                            // Only the first layout with a given type and degree is looked up, so
                            // one lift floor is added at most once per key.
                            if (!existingFloorNames.Contains(floorName)) // Skip duplicate floor names
                            {
                                existingFloorNames.Add(floorName);

                                // The degree is compared as text, so a lift floor matches only if
                                // its stored degree reads exactly as int.ToString gives it, such
                                // as "3" and not "03"; with several matches the first in query
                                // order wins.
                                var existingFloor = floorAccesses.FirstOrDefault(flr => flr.WKCDLayoutType == layoutType && flr.WKCDLayoutDegree == degreeString);

                                if (existingFloor != null)
                                {
                                    existingFloors.Add(existingFloor);
                                }
                                else
                                {
                                    Log.Write(LogLevel.WARNING, "SchindlerLiftService", $"Warning, {existingElevatorName} floor {degreeString} ({layoutType}) does not exist in cache building floors.");
                                }
                            }
                        }

                        // An elevator whose layouts match no lift floor gets no list.
                        if (existingFloors.Count == 0)
                        {
                            Log.Write(LogLevel.INFORMATION, "SchindlerLiftService", $"No relevant floors found on {existingElevatorName} cancelling creation of list.");
                            continue;
                        }

                        // Layouts is the raw count as a string, for example "4", counting
                        // duplicate and unmatched layouts too.
                        var elevatorInfo = JsonConvert.SerializeObject(new
                        {
                            AccessLevelID = elevator.accessLevelID,
                            DisplayName = elevator.DisplayName,
                            Location = elevator.Car,
                            Building = elevator.Building,
                            FloorTable = elevator.FloorTable,
                            DoorTable = elevator.DoorTable,
                            DispatchTable = elevator.DispatchTable,
                            Layouts = string.Format("{0}", elevator.Layouts.Count),
                        }, Formatting.Indented);

                        // The ID is allocated through ControllerIdAllocator for the floor site
                        // keyword's ID.
                        var newLiftFloorList = new LiftFloorList
                        {
                            Name = existingElevatorName,
                            Notes = elevatorInfo,
                            LiftFloors = existingFloors,
                            Site = floorSiteKeyword,
                            ID = (int)ControllerIdAllocator.FindAllocatedId(session, (ushort)floorSiteKeyword.ID, typeof(LiftFloorList)),
                        };
                        var customValues = newLiftFloorList.CustomFieldAccessor;
                        // Both values are stored as entity links under the definitions' names; the
                        // carriage value is the new list's own name.
                        customValues.SetValue(getDigiCodeReader.Name, digiCodeReaderValue, FieldType.EntityLink);
                        customValues.SetValue(getDigiCarriage.Name, existingElevatorName, FieldType.EntityLink);
                        session.Save(newLiftFloorList);
                        // Keeps the in-memory list in step with what was saved, for the name check
                        // at the top of the loop.
                        floorList.Add(newLiftFloorList);
                        Log.Write(LogLevel.INFORMATION, "SchindlerLiftService", $@"Resulting Lift Floor List {existingElevatorName} has completed creation with {existingFloors.Count} floors found of/on its layout.");
                    }
                    catch (Exception ex)
                    {
                        // The loop goes on with the next elevator after logging.
                        Log.Write(LogLevel.ERROR, "SchindlerLiftService", ex, $@"Unable to create Lift Floor List from {elevator.DisplayName} which processes {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by failures outside the per-elevator block, such as the queries or the
                // elevator fetch.
                Log.Write(LogLevel.ERROR, "SchindlerLiftService", ex, "Failed to process Floors from system.");
            }
        }
    }
}
