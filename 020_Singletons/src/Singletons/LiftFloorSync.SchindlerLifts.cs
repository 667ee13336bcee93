/*
 * Creates missing Schindler lift car records on a controller from terminal data returned by
 * elevatorClient. It first resolves three custom field definitions, the controller's floors and
 * its existing cars, and stops early if any definition or all floors are absent. Each terminal
 * gets a label built from its IP and normalised serial number. That label is compared with the
 * value stored in each car's terminal custom field, so a terminal that already has a car is
 * skipped. New cars are saved through the session with one resolved accessible floor, a JSON dump
 * of the terminal in Notes, and the label and IP written to custom fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs;
using IXLAVO.Logging;
using Newtonsoft.Json;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;

namespace Singletons
{
    partial class LiftFloorSync
    {
        /// <summary>
        /// Reads the latest terminal data and creates a LiftCar on the parent controller for every
        /// terminal that has no matching LiftCar yet, with its accessible floor and terminal details.
        /// </summary>
        private void SyncSchindlerLifts(ISession session, SchindlerController parentController, CommunicationService commService, SiteKeyword testInstall)
        {
            // The outer try logs any failure in the setup queries or the terminal fetch, so
            // nothing propagates to the caller.
            try
            {
                // Get the Terminal custom field definition
                CustomFieldDefinition terminalField = session.CreateLinqQuery<CustomFieldDefinition>().FirstOrDefault(x => x.Name.Equals(TERMINAL_FIELD_NAME, System.StringComparison.CurrentCultureIgnoreCase));
                if (terminalField == null)
                {
                    Log.Write(LogLevel.Information, "Terminal custom field definition not found - cannot run data migration");
                    return;
                }

                // Also need the other custom fields
                CustomFieldDefinition levelField = session.CreateLinqQuery<CustomFieldDefinition>().FirstOrDefault(x => x.Name.Equals(TERMINALLEVEL_FIELD_NAME, System.StringComparison.CurrentCultureIgnoreCase));
                if (levelField == null)
                {
                    Log.Write(LogLevel.Information, "TerminalLevel custom field definition not found - cannot run data migration");
                    return;
                }

                CustomFieldDefinition descField = session.CreateLinqQuery<CustomFieldDefinition>().FirstOrDefault(x => x.Name.Equals(TERMINALLEVELDESCRIPTION_FIELD_NAME, System.StringComparison.CurrentCultureIgnoreCase));
                if (descField == null)
                {
                    Log.Write(LogLevel.Information, "TerminalLevelDescription custom field definition not found - cannot run data migration");
                    return;
                }

                // Get all floors in the parent controller
                List<LiftFloor> allFloors = session.CreateLinqQuery<LiftFloor>().Where(x => x.Controller.ID == parentController.ID).ToList();
                // Without floors no accessible floor could resolve, so the method stops before
                // fetching any terminals.
                if (allFloors == null || allFloors.Count == 0)
                {
                    Log.Write(LogLevel.Information, "No floors found on parent controller - data migration will have nothing to do");
                    return;
                }

                // Get all cars in the parent controller
                List<LiftCar> allCars = session.CreateLinqQuery<LiftCar>().Where(x => x.Controller.ID == parentController.ID).ToList();
                List<SchindlerTerminal> terminalsDataRaw = elevatorClient.GetTerminals();
                if (terminalsDataRaw == null || terminalsDataRaw.Count == 0)
                {
                    Log.Write(LogLevel.Information, "No terminal data found in History - data migration will have nothing to do");
                    return;
                }

                // Process each terminal
                Log.Write(LogLevel.Debug, $"Processing {terminalsDataRaw.Count} terminal(s)");
                foreach (SchindlerTerminal terminal in terminalsDataRaw)
                {
                    // A failure on one terminal is caught below, and the loop moves on to the next
                    // terminal.
                    try
                    {
                        string cleanIP = terminal.ip ?? string.Empty;
                        // Because a null serial is replaced here, rfid can only be empty, never
                        // null, when it reaches the check below. An empty serial also becomes
                        // "Unknown".
                        string rfid = terminal.serialNumber ?? "Unknown";

                        // Capitalise the first letter and lower-case the rest
                        string capitalizedRfid;
                        if (!string.IsNullOrEmpty(rfid))
                        {
                            char firstLetter = char.ToUpper(rfid[0]);
                            string firstLetterText = firstLetter.ToString();
                            string rfidText = rfid;
                            // The first character is upper-cased and the rest lower-cased. For
                            // example, "aBC12d" becomes "Abc12d".
                            capitalizedRfid = (firstLetterText + rfidText.Substring(1, rfidText.Length - 1).ToLower());
                        }
                        else
                        {
                            capitalizedRfid = "Unknown";
                        }
                        string terminalRfid = capitalizedRfid;

                        // For example, IP "X" and serial "aBC" give the label "X [Abc]". This
                        // label is both the car's name and its lookup key.
                        string modelLabel = $"{cleanIP} [{terminalRfid}]";

                        // Find the matching LiftCar device
                        LiftCar carDevice = allCars.FirstOrDefault((LiftCar x) => modelLabel == x.CustomFieldAccessor?.GetValue(terminalField.Name)?.ToString());
                        if (carDevice != null)
                        {
                            Log.Write(LogLevel.Debug, $"LiftCar '{modelLabel}' already exists - skipping");
                            continue;
                        }

                        string floorNames = terminal.acessibleFloors ?? string.Empty;
                        // The floor number is used only in log messages.
                        string floorAddress = terminal.car_area_floor_number.ToString();

                        // Parse and store accessible floors
                        List<string> floorTokens = (floorNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(x => x.Trim())
                            .Where(x => !string.IsNullOrEmpty(x))).ToList();

                        LiftFloor accessibleFloor = null;
                        foreach (string token in floorTokens)
                        {
                            // The first token that names a floor case-insensitively is chosen, and
                            // later tokens are ignored, so a car gets at most one floor.
                            accessibleFloor = allFloors.FirstOrDefault((LiftFloor x) => token.Equals(x.Name, StringComparison.CurrentCultureIgnoreCase));
                            if (accessibleFloor != null)
                            {
                                Log.Write(LogLevel.Debug, $"Resolved accessible floor '{accessibleFloor.Name}' for terminal '{cleanIP}' (token '{token}', floor {floorAddress})");
                                break;
                            }
                        }
                        if (accessibleFloor == null)
                        {
                            if (!string.IsNullOrEmpty(floorNames))
                            {
                                // If no single token matched, the whole trimmed string is tried as
                                // one floor name.
                                accessibleFloor = allFloors.FirstOrDefault((LiftFloor x) => floorNames.Trim().Equals(x.Name, StringComparison.CurrentCultureIgnoreCase));
                            }
                        }
                        List<LiftFloor> validatedFloors = new List<LiftFloor>();
                        // When nothing resolves, the car is still created with an empty floor
                        // list, and only an information message is logged.
                        if (accessibleFloor != null)
                        {
                            validatedFloors.Add(accessibleFloor);
                        }
                        else
                        {
                            Log.Write(LogLevel.Information, $"No floor found for accessible floors '{floorNames}' (floor {floorAddress}) on terminal '{cleanIP}'");
                        }

                        // Build terminal cars JSON
                        string terminalCarsJson = JsonConvert.SerializeObject(new
                        {
                            ip = terminal.ip,
                            serialNumber = terminal.serialNumber,
                            acessibleFloors = terminal.acessibleFloors,
                            floor_count = terminal.floor_count,
                            car_area_floor_number = terminal.car_area_floor_number,
                            door_count = terminal.door_count,
                            passenger_count = terminal.passenger_count,
                            car_count = terminal.LiftCars == null ? 0 : terminal.LiftCars.Count,
                            LiftCars = terminal.LiftCars
                        }, Newtonsoft.Json.Formatting.Indented);

                        // Get a free LiftCar ID on the controller
                        int liftCarId = FindFreeLiftCarId(session, (ushort)parentController.ID);

                        // Create the LiftCar record
                        LiftCar liftCar = new LiftCar();
                        liftCar.Name = modelLabel;
                        liftCar.Notes = terminalCarsJson;
                        liftCar.Site = testInstall;
                        liftCar.Controller = parentController;
                        liftCar.Number = liftCarId;
                        liftCar.LiftMode = LiftCar.Mode.HighLevel;
                        liftCar.SoftwareHLIHandler = commService;
                        liftCar.EMSType = LiftCar.EMSTypes.Schindler;
                        liftCar.LiftFloors = validatedFloors;

                        // This lookup runs once per new car. If the definition is missing, the
                        // return leaves the whole method, skipping the remaining terminals and the
                        // completion log.
                        CustomFieldDefinition terminalIPField = session.CreateLinqQuery<CustomFieldDefinition>().FirstOrDefault(x => x.Name.Equals(LIFTCARTERMINALIP_FIELD_NAME, System.StringComparison.CurrentCultureIgnoreCase));
                        if (terminalIPField == null)
                        {
                            Log.Write(LogLevel.Information, "LiftCarTerminalIP custom field definition not found - cannot run data migration");
                            return;
                        }

                        CustomValueAccessor customValues = liftCar.CustomFieldAccessor;
                        // The IP field receives the raw terminal IP, which may be null, rather
                        // than the empty-string fallback used in the label.
                        customValues.SetValue(terminalIPField.Name, terminal?.ip, CustomFieldDescriptors.FieldType.String);
                        // Writing the label into the terminal field is what lets the existence
                        // check above recognise this car on later runs.
                        customValues.SetValue(terminalField.Name, modelLabel, CustomFieldDescriptors.FieldType.String);
                        // The description field is given the same label as the terminal field.
                        customValues.SetValue(descField.Name, modelLabel, CustomFieldDescriptors.FieldType.String);
                        session.Save(liftCar);
                        // Adding the saved car to the in-memory list makes later terminals with
                        // the same label skip it without another query.
                        allCars.Add(liftCar);

                        Log.Write(LogLevel.Debug, $"Created LiftCar '{modelLabel}' with terminal data ({validatedFloors.Count} validated floors)");
                    }
                    catch (Exception ex)
                    {
                        // The null-conditional on terminal keeps the log call from throwing when
                        // the list contains a null entry.
                        Log.WriteException(LogLevel.Error, ex, $"Error processing terminal data for '{terminal?.ip ?? "null"}': {ex.Message}");
                    }
                }

                // This message is reached only when all terminals were iterated without an early
                // return.
                Log.Write(LogLevel.Information, "SyncSchindlerLifts() completed");
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, $"Exception in SyncSchindlerLifts(): {ex.Message}");
            }
        }
    }
}
