/*
 * Creates lift car records for one Schindler controller from the elevators that elevatorClient
 * reports, skipping any elevator whose formatted name already belongs to a lift car. Three custom
 * field definitions must exist before anything is fetched. The controller's lift floors and all
 * lift cars are each loaded once and then searched in memory for every elevator. For each new
 * elevator, layouts are matched to floors through a composite FloorId, and elevator metadata is
 * written as JSON into the car's notes. The car gets an ID from FindFreeLiftCarId and is saved. A
 * failure on one elevator is logged and the loop moves on, while a failure outside the loop ends
 * the whole sync.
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
        private void SyncControllerLifts(
            ISession session,
            SchindlerController controller,
            CommunicationService communicationService,
            SiteKeyword siteKeyword)
        {
            try
            {
                // This is the first of three definition lookups. Each takes the first
                // CustomFieldDefinition whose field equals a resource string, and a missing one is
                // logged at Debug and ends the sync before any elevator is requested.
                var driverIdField = session.CreateQuery<CustomFieldDefinition>().Where(
                        Filter.Equal(ResourceStrings.FromMilliseconds(187320), ResourceStrings.FromMilliseconds(207517))
                    ).FirstResult();
                if (driverIdField == null)
                {
                    Log.Write(LogLevel.Debug, 
                        ResourceStrings.FromMilliseconds(1571),
                        ResourceStrings.FromMilliseconds(207558));
                    return;
                }
                
                // The sync requires this definition to be present, just like the one before it.
                var buildingTypeField = session.CreateQuery<CustomFieldDefinition>().Where(
                        Filter.Equal(ResourceStrings.FromMilliseconds(187320), ResourceStrings.FromMilliseconds(202934))
                    ).FirstResult();
                if (buildingTypeField == null)
                {
                    Log.Write(LogLevel.Debug, 
                        ResourceStrings.FromMilliseconds(1571),
                        ResourceStrings.FromMilliseconds(205009));
                    return;
                }
                
                // This is the last of the required definitions, and without it no elevator is
                // processed.
                var elevatorIdField = session.CreateQuery<CustomFieldDefinition>().Where(
                        Filter.Equal(ResourceStrings.FromMilliseconds(187320), ResourceStrings.FromMilliseconds(202973))
                    ).FirstResult();
                if (elevatorIdField == null)
                {
                    Log.Write(LogLevel.Debug, 
                        ResourceStrings.FromMilliseconds(1571),
                        ResourceStrings.FromMilliseconds(207696));
                    return;
                }
                
                // Only floors whose controller ID equals this controller's are loaded, so a car
                // can never receive floors from another controller.
                var liftFloors = session.CreateLinqQuery<LiftFloor>().Where(x => x.Controller.ID == controller.ID).ToList();

                // A null result ends the sync, while an empty list just leaves the loop below with
                // nothing to create.
                var elevatorInfos = elevatorClient.GetElevators();
                if (elevatorInfos == null)
                {
                    Log.Write(LogLevel.Debug, 
                        ResourceStrings.FromMilliseconds(1571),
                        ResourceStrings.FromMilliseconds(207828));
                    return;
                }

                // Cars are loaded for every controller, so the name check below spans all
                // controllers, and the list is not reloaded after saves made in this loop.
                var liftCars = session.CreateQuery<LiftCar>().ToList();
                
                foreach (var elevatorInfo in elevatorInfos)
                {
                    try
                    {
                        // The elevator name is placed into a resource format, and the result
                        // serves as the car name, the log text and the custom field value.
                        var driveration = string.Format(ResourceStrings.FromMilliseconds(207887), elevatorInfo.Name);
                        
                        // Existing cars are matched on their name against the formatted
                        // lift name. A lift already imported is left untouched and is not updated.
                        if (liftCars.Any(x => x.Name == driveration))
                        {
                            Log.Write(LogLevel.Information,
                                ResourceStrings.FromMilliseconds(1571),
                                string.Concat(ResourceStrings.FromMilliseconds(207906), driveration, ResourceStrings.FromMilliseconds(204573)));
                            continue;
                        }
                        
                        var liftFloorsForCar = new List<LiftFloor>();
                        // Keys are the label/reference composites, so repeated layouts are looked
                        // up once; two layouts both labelled "A" with reference 3 give the same
                        // key, and the second is skipped.
                        var seenFloors = new HashSet<string>();
                        var layouts = elevatorInfo.Layouts;
                        
                        foreach (var layout in layouts)
                        {
                            var floorRefId = layout.Reference.ToString();
                            // A null label becomes empty, so the composite is then just the
                            // separator followed by the reference.
                            var tagValue = layout.Label ?? string.Empty;
                            // A layout matches a floor only when the floor's FloorId
                            // equals this composite of label, separator and layout reference.
                            // Floors stored under any other format never match.
                            var matchStatus = string.Concat(tagValue, ResourceStrings.FromMilliseconds(163419), floorRefId);

                            if (!seenFloors.Contains(matchStatus))
                            {
                                seenFloors.Add(matchStatus);
                                // The first floor with an equal FloorId is used, and a layout with
                                // no such floor is logged at Debug and contributes nothing.
                                var flood = liftFloors.FirstOrDefault(x => x.FloorId == matchStatus);
                                if (flood != null)
                                {
                                    liftFloorsForCar.Add(flood);
                                }
                                else
                                {
                                    Log.Write(LogLevel.Debug,
                                        ResourceStrings.FromMilliseconds(1571),
                                        string.Concat(new[]
                                        {
                                            ResourceStrings.FromMilliseconds(23325),
                                            driveration, ResourceStrings.FromMilliseconds(207923), floorRefId, ResourceStrings.FromMilliseconds(207990),
                                            tagValue
                                        }));
                                }
                            }
                        }
                        
                        // No car is created for an elevator that has no matching floors.
                        if (liftFloorsForCar.Count == 0)
                        {
                            Log.Write(LogLevel.Information,
                            ResourceStrings.FromMilliseconds(1571),
                                string.Concat(ResourceStrings.FromMilliseconds(208005), driveration,
                                    ResourceStrings.FromMilliseconds(208064)));
                            continue;
                        }
                        
                        // Notes stores an indented JSON snapshot of the elevator, where Regime is
                        // the layout count placed into a resource format, for example 12 for
                        // twelve layouts.
                        var result = JsonConvert.SerializeObject(new
                        {
                            Id = elevatorInfo.Id,
                            Label = elevatorInfo.Name,
                            Cars = elevatorInfo.Car,
                            Buildings = elevatorInfo.Building,
                            Floors = elevatorInfo.Floors,
                            Rows = elevatorInfo.Rows,
                            Columns = elevatorInfo.Columns,
                            Regime = string.Format(ResourceStrings.FromMilliseconds(208105), elevatorInfo.Layouts.Count)
                        }, Newtonsoft.Json.Formatting.Indented);
                        
                        var liftCar = new LiftCar();
                        liftCar.Name = driveration;
                        liftCar.Notes = result;
                        liftCar.Controller = controller;
                        liftCar.LiftFloors = liftFloorsForCar;
                        liftCar.Site = siteKeyword;
                        // The controller ID is narrowed to ushort, so an ID of 65537 would be
                        // passed as 1.
                        liftCar.ID = FindFreeLiftCarId(session, (ushort)controller.ID);
                        liftCar.LiftMode = LiftCar.Mode.None;
                        liftCar.SoftwareHLIHandler = communicationService;
                        liftCar.EMSType = LiftCar.EMSTypes.None;
                        
                        // The car's name is stored as a string under the first required field's ID
                        // before the car is saved.
                        liftCar.CustomFieldAccessor.SetValue(driverIdField.ID, driveration, FieldType.String);
                        session.Save(liftCar);
                        
                        Log.Write(LogLevel.Information, 
                            ResourceStrings.FromMilliseconds(1571),
                            string.Format(ResourceStrings.FromMilliseconds(208126), 
                                driveration, 
                                liftFloorsForCar.Count));
                    }
                    catch (Exception ex)
                    {
                        // Only this elevator is abandoned, and cars saved for earlier elevators
                        // stay saved before the loop continues with the next one.
                        Log.Write(LogLevel.Error, 
                            ResourceStrings.FromMilliseconds(1571), ex, 
                            string.Concat(ResourceStrings.FromMilliseconds(208217),
                                elevatorInfo.Name, 
                                ResourceStrings.FromMilliseconds(168901), 
                                ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in the definition lookups, floor loading or GetElevators end up here,
                // and they are logged rather than rethrown, so callers never see them.
                Log.Write(LogLevel.Error, 
                    ResourceStrings.FromMilliseconds(1571), ex, 
                    ResourceStrings.FromMilliseconds(208270));
            }
        }
    }
}
