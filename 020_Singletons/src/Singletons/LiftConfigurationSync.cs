/*
 * Copies the building configuration read from the remote elevator API into local ORM objects:
 * custom-field preset lists, one lift floor per area, and lift cars for decks and terminals.
 * SyncBuildingConfiguration fetches one response and passes it through the steps in a fixed order.
 * Floors are saved before lift cars because the cars find their floors by FloorId among the saved
 * LiftFloor rows. Lookup maps held on the shared service are cleared and refilled here, so they
 * reflect only the latest sync. Each step writes review entries and log messages, and most steps
 * catch their own failures so that one bad section or item does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using Action = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Action;
using Area = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Area;
using GetBuildingConfigurationResponse = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.GetBuildingConfigurationResponse;
using Language = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Language;
using LiftDeck = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.LiftDeck;
using Terminal = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Terminal;

namespace Singletons
{
    /// <summary>
    /// Works as a one-shot synchroniser over the service passed in. It keeps no state of its own
    /// beyond that reference, so repeated syncs rebuild everything from the newest response.
    /// </summary>
    public class LiftConfigurationSync
    {
        public const string UseSiteCodeInCardTemplate = "UseSiteCodeInCardTemplate";
        /// <summary>
        /// Supplies the settings, the ORM session factory, the API client, the review builder and
        /// the shared lookup maps that this class clears and refills.
        /// </summary>
        private VeldadexElevatorService2 _service;

        public LiftConfigurationSync(VeldadexElevatorService2 service)
        {
            _service = service;
        }

        /// <summary>
        /// includeActions only controls whether the action presets are rewritten; ActionsMap is
        /// refilled either way. An exception from the API call or from UpdateLiftCars propagates
        /// out of this method, and then the closing review is never tracked.
        /// </summary>
        public void SyncBuildingConfiguration(bool includeActions)
        {
            var startReview = _service.CreateReview().ThenApply(review =>
            {
                review.Level = ReviewBase.Levels.Info;
                review.AppendDescription(ResourceStrings.FromMilliseconds(283037));
                review.Transition = ReviewBase.Transitions.ModifiedObject;
            });
            // The start review is tracked before the remote call, so a failed fetch still leaves
            // an opening record with no matching end record.
            _service.OrmSession.CurrentProvider.TrackReview(startReview.WithTimeGenerated().Build());

            // Blocks the calling thread until the async request completes, so the whole sync runs
            // synchronously.
            var response = TaskExtensions2.GetResult<GetBuildingConfigurationResponse>(_service.VeldadexApi.GetBuildingConfigurationAsync());
            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(250203));

            FetchPossiblePermissionTypes();
            UpdateCardTemplatePreferences(response);
            FetchSiteCodes(response);
            FetchLanguages();
            // Must run before UpdateLiftCars: deck cars pick their LiftFloors by matching FloorId
            // to the string form of area Ids, and that FloorId is written by UpdateAreaFloors.
            FetchAreas(response);
            UpdateActions(response, includeActions);
            UpdateLiftCars(response);

            var endReview = _service.CreateReview().ThenApply(review =>
            {
                review.Level = ReviewBase.Levels.Info;
                review.AppendDescription(ResourceStrings.FromMilliseconds(283114));
                review.Transition = ReviewBase.Transitions.ModifiedObject;
            });
            _service.OrmSession.CurrentProvider.TrackReview(endReview.WithTimeGenerated().Build());
        }

        /// <summary>
        /// Fills the permission-type custom field with a blank preset, then one preset for every
        /// value of the permission-type enum. Each preset's value is the member name and its
        /// display text is the enum description. A missing setting records an error and returns; it
        /// does not throw.
        /// </summary>
        private void FetchPossiblePermissionTypes()
        {
            try
            {
                if (string.IsNullOrEmpty(_service.ServiceSettings.VeldadexCF_PermissionGroup_PermissionType))
                {
                    // The resource string is used as a settings property name, so
                    // GetSettingDisplayName can turn it into a friendly label for the message.
                    OnError(ResourceStrings.FromMilliseconds(250371));
                    return;
                }

                var permissionTypes = Enum.GetValues(typeof(Veldadex1KPermissionType)).Cast<Veldadex1KPermissionType>().ToList();

                UpdateCustomFieldDefinition(_service.ServiceSettings.VeldadexCF_PermissionGroup_PermissionType, permissionTypes.Select(t => (t.ToString(), IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(t))), true);
            }
            catch (Exception ex)
            {
                OnError(ResourceStrings.FromMilliseconds(250371), ex);
            }
        }

        /// <summary>
        /// Rebuilds the lift cars for decks that have no terminals, deletes outdated ones, and then
        /// hands the remaining cars to UpdateTerminalLiftCars in the same session.
        /// </summary>
        private void UpdateLiftCars(GetBuildingConfigurationResponse response)
        {
            // The map is cleared first so that a deck which is skipped or fails this time does not
            // keep an entry from an earlier sync.
            _service.LiftCarToDeckMap.Clear();
            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(250446));
            // Unlike the other steps, a missing terminal-id or group-id setting throws here. This
            // aborts SyncBuildingConfiguration, because both fields are needed to tell terminal
            // cars apart and to tag each car's group.
            if (string.IsNullOrEmpty(_service.ServiceSettings.VeldadexCF_TerminalId))
            {
                OnError(ResourceStrings.FromMilliseconds(250533));
                throw new Exception(ResourceStrings.FromMilliseconds(250568));
            }

            if (string.IsNullOrEmpty(_service.ServiceSettings.VeldadexCF_GroupId))
            {
                OnError(ResourceStrings.FromMilliseconds(250770));
                throw new Exception(ResourceStrings.FromMilliseconds(250799));
            }

            using (var session = _service.OrmSession.GetSession())
            {
                var communicationService = session.GetObject<CommunicationService>(_service.ServiceSettings.ID);
                var updatedLiftCarIds = new List<long>();
                // Only cars on controllers linked to a group are loaded. Only those are considered
                // for reuse or for deletion as stale.
                var groupControllerIds = _service.ServiceSettings.ControllerVELDADEXGroupRelationships.Select(t => (object)t.Controller.ID).ToList();

                var liftCars = session.CreateLinqQuery<LiftCar>()
                    .Where(liftCar => groupControllerIds.Contains(liftCar.Controller.ID))
                    .ToList();

                // Decks are processed in ascending Id order, so newly created cars are allocated
                // controller IDs in a repeatable order.
                foreach (var deck in response.LiftDecks.OrderBy(t => t.Id).ToList())
                {
                    try
                    {
                        // A deck that lists terminals gets one car per terminal in
                        // UpdateTerminalLiftCars, so here only decks without terminals get a car.
                        if (deck.TerminalIds.Any())
                        {
                            continue;
                        }

                        // This throw is caught per deck below, so each deck without a terminal
                        // logs an error and no car is saved for it.
                        if (string.IsNullOrEmpty(_service.ServiceSettings.VeldadexCF_LiftDeckLevel))
                        {
                            throw new Exception(ResourceStrings.FromMilliseconds(250995));
                        }

                        var liftCar = FindOrCreateLiftCar(session, liftCars, deck, null, null);
                        // A DeckType equal to its default value picks the first label and any
                        // other value picks the second. The label is stored in the deck-level
                        // field and appended to the name.
                        var mode = deck.DeckType == default
                            ? ResourceStrings.FromMilliseconds(184707)
                            : ResourceStrings.FromMilliseconds(251207);
                        liftCar.CustomFieldAccessor.SetValue(_service.ServiceSettings.VeldadexCF_LiftDeckLevel, mode, CustomFieldDescriptors.FieldType.String);
                        // The name is the prefix, then the deck name (or its Id when the name is
                        // null), then the separator and the mode. For example, an unnamed deck 12
                        // gets the prefix, "12", the separator and the mode label.
                        liftCar.Name = string.Concat(ResourceStrings.FromMilliseconds(251218), deck.Name ?? deck.Id.ToString(), ResourceStrings.FromMilliseconds(162190), mode);
                        liftCar.SoftwareHLIHandler = communicationService;
                        // Selects the floors whose FloorId equals the string form of an accessible
                        // area Id. A floor that was not created for an area is simply absent from
                        // the list.
                        liftCar.LiftFloors = session.CreateLinqQuery<LiftFloor>()
                            .Where(floor => deck.AccessibleAreaIds.Select(id => id.ToString()).ToList().Contains(floor.FloorId))
                            .ToList();
                        liftCar.LiftMode = LiftCar.Mode.HighLevel;
                        liftCar.EMSType = LiftCar.EMSTypes.EmsCarPanel;
                        liftCar.EMSLiftNumber = _service.ComputeCheckDigit(deck.Id);
                        liftCar.CustomFieldAccessor.SetValue(_service.ServiceSettings.VeldadexCF_GroupId, deck.GroupId.ToString(), CustomFieldDescriptors.FieldType.String);
                        session.Save(liftCar);

                        // Only saved cars are recorded. A deck that throws leaves its existing car
                        // unrecorded, and that car then counts as stale below.
                        updatedLiftCarIds.Add(liftCar.ID);
                        _service.LiftCarToDeckMap.TryAdd(liftCar.ID, deck.Id);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Error, ex, string.Format(ResourceStrings.FromMilliseconds(251239), deck.Name, deck.Id));
                    }
                }

                // Stale here means a car-panel car that was not updated and has an empty
                // terminal-id field. Cars with a terminal id, and destination-panel cars, are left
                // for UpdateTerminalLiftCars to judge.
                var staleLiftCars = liftCars.Where(t => !updatedLiftCarIds.Contains(t.ID)
                                                        && t.EMSType == LiftCar.EMSTypes.EmsCarPanel
                                                        && string.IsNullOrEmpty(t.CustomFieldAccessor.GetValue(_service.ServiceSettings.VeldadexCF_TerminalId) as string))
                    .ToList();
                foreach (var liftCar in staleLiftCars)
                {
                    session.Delete(liftCar);
                    // The car is also removed from the in-memory list, so the terminal pass can
                    // neither reuse nor delete it again.
                    liftCars.Remove(liftCar);
                    Log.Write(LogLevel.Debug, string.Format(ResourceStrings.FromMilliseconds(251344), liftCar, liftCar.ID));
                }

                UpdateTerminalLiftCars(response, communicationService, liftCars);

                var message = ResourceStrings.FromMilliseconds(251407);
                var review = _service.CreateReview().ThenApply(r =>
                {
                    r.Level = ReviewBase.Levels.Info;
                    r.AppendDescription(message);
                    r.Transition = ReviewBase.Transitions.ModifiedObject;
                });
                _service.OrmSession.CurrentProvider.TrackReview(review.WithTimeGenerated().Build());
                Log.Write(LogLevel.Warning, message);
            }
        }

        /// <summary>
        /// Builds cars for terminals. For a terminal of the first type, one destination-panel car
        /// is made per area that lists it. For a terminal of the second type, one car-panel car is
        /// made for the first deck that lists it. Terminals of any other type are skipped without a
        /// log entry.
        /// </summary>
        private void UpdateTerminalLiftCars(GetBuildingConfigurationResponse response, CommunicationService communicationService, List<LiftCar> liftCars)
        {
            // Both maps are cleared so that they hold only the terminals handled in this pass.
            _service.LiftCarToCOPMap.Clear();
            _service.LiftCarToDOPMap.Clear();
            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(251486));
            var session = _service.OrmSession.GetSession();
            var areaLiftCarIds = new List<long>();
            var deckLiftCarIds = new List<long>();

            foreach (var terminal in response.Terminals)
            {
                try
                {
                    if (terminal.Type == ResourceStrings.FromMilliseconds(251620))
                    {
                        // A terminal shared by several areas yields several cars. Each car's ID
                        // maps back to the same terminal Id in LiftCarToDOPMap.
                        foreach (var area in response.Areas.Where(t => t.TerminalIds.Contains(terminal.Id)).ToList())
                        {
                            var liftCar = CreateAreaLiftCar(session, communicationService, liftCars, terminal, area);
                            areaLiftCarIds.Add(liftCar.ID);
                            _service.LiftCarToDOPMap.TryAdd(liftCar.ID, terminal.Id);
                        }
                    }
                    else if (terminal.Type == ResourceStrings.FromMilliseconds(251627))
                    {
                        // Without the deck-level setting, the throw is caught below and logged for
                        // this terminal; the other terminals are still processed.
                        if (string.IsNullOrEmpty(_service.ServiceSettings.VeldadexCF_LiftDeckLevel))
                        {
                            throw new Exception(ResourceStrings.FromMilliseconds(251634));
                        }

                        // Only the first deck listing the terminal is used. When no deck lists it,
                        // an error is logged and the terminal gets no car, so its old car is
                        // deleted as stale below.
                        var deck = response.LiftDecks.Where(t => t.TerminalIds.Contains(terminal.Id)).FirstOrDefault();
                        if (deck == null)
                        {
                            Log.Write(LogLevel.Error, string.Concat(ResourceStrings.FromMilliseconds(251866), terminal.Name ?? terminal.Id.ToString(), ResourceStrings.FromMilliseconds(251969)));
                            continue;
                        }

                        var liftCar = CreateDeckLiftCar(session, communicationService, liftCars, terminal, deck);
                        deckLiftCarIds.Add(liftCar.ID);
                        _service.LiftCarToCOPMap.TryAdd(liftCar.ID, terminal.Id);
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, string.Format(ResourceStrings.FromMilliseconds(252028), terminal.Name, terminal.Id));
                }
            }

            // Deletes destination-panel cars not produced in this pass, and car-panel cars with a
            // non-empty terminal-id field not produced in this pass. With the empty-field rule in
            // UpdateLiftCars, this covers every car-panel car exactly once.
            var staleLiftCars = liftCars.Where(t => (t.EMSType == LiftCar.EMSTypes.EmsDestinationPanel && !areaLiftCarIds.Contains(t.ID))
                                                    || (t.EMSType == LiftCar.EMSTypes.EmsCarPanel
                                                        && !deckLiftCarIds.Contains(t.ID)
                                                        && !string.IsNullOrEmpty(t.CustomFieldAccessor.GetValue(_service.ServiceSettings.VeldadexCF_TerminalId) as string)))
                .ToList();
            foreach (var liftCar in staleLiftCars)
            {
                session.Delete(liftCar);
                Log.Write(LogLevel.Debug, string.Format(ResourceStrings.FromMilliseconds(252123), liftCar, liftCar.ID));
            }
        }

        /// <summary>
        /// Reuses or creates the car for one area and terminal pair, and marks it as a destination
        /// panel.
        /// </summary>
        private LiftCar CreateAreaLiftCar(ISession session, CommunicationService communicationService, List<LiftCar> liftCars, Terminal terminal, Area area)
        {
            var liftCar = FindOrCreateLiftCar(session, liftCars, null, area, terminal);
            // The name is the prefix, the area name, a separator, then the terminal name (or a
            // label plus the terminal Id when the name is null), then a suffix.
            liftCar.Name = string.Concat(
                ResourceStrings.FromMilliseconds(251218),
                area.Name,
                ResourceStrings.FromMilliseconds(205791),
                terminal.Name ?? string.Concat(ResourceStrings.FromMilliseconds(252186), terminal.Id.ToString()),
                ResourceStrings.FromMilliseconds(11049));
            liftCar.SoftwareHLIHandler = communicationService;
            liftCar.LiftMode = LiftCar.Mode.HighLevel;
            liftCar.EMSType = LiftCar.EMSTypes.EmsDestinationPanel;
            // The terminal id written here is one of the keys FindOrCreateLiftCar matches on
            // during the next sync. The other key is EMSFloor.FloorId.
            liftCar.CustomFieldAccessor.SetValue(_service.ServiceSettings.VeldadexCF_TerminalId, terminal.Id.ToString(), CustomFieldDescriptors.FieldType.String);
            // EMSFloor is the first floor whose FloorId equals the area Id string. It is null if
            // UpdateAreaFloors could not create that floor, and such a car is then not found for
            // reuse next time.
            liftCar.EMSFloor = session.CreateLinqQuery<LiftFloor>()
                .FirstOrDefault(floor => floor.FloorId == area.Id.ToString());
            // For area cars, the group-id field holds the area's AccessBlockId rather than a deck
            // group.
            liftCar.CustomFieldAccessor.SetValue(_service.ServiceSettings.VeldadexCF_GroupId, area?.AccessBlockId.ToString(), CustomFieldDescriptors.FieldType.String);
            session.Save(liftCar);
            return liftCar;
        }

        /// <summary>
        /// Sets up the car in the same way as a deck without terminals, and adds the terminal to
        /// the name and to the terminal-id field. The non-empty field keeps this car out of
        /// UpdateLiftCars' stale set.
        /// </summary>
        private LiftCar CreateDeckLiftCar(ISession session, CommunicationService communicationService, List<LiftCar> liftCars, Terminal terminal, LiftDeck deck)
        {
            var liftCar = FindOrCreateLiftCar(session, liftCars, deck, null, null);
            var mode = deck.DeckType == default
                ? ResourceStrings.FromMilliseconds(184707)
                : ResourceStrings.FromMilliseconds(251207);
            liftCar.CustomFieldAccessor.SetValue(_service.ServiceSettings.VeldadexCF_LiftDeckLevel, mode, CustomFieldDescriptors.FieldType.String);
            liftCar.Name = string.Concat(
                ResourceStrings.FromMilliseconds(251218),
                deck.Name ?? deck.Id.ToString(),
                ResourceStrings.FromMilliseconds(162190),
                mode,
                ResourceStrings.FromMilliseconds(118213),
                terminal.Name ?? string.Concat(ResourceStrings.FromMilliseconds(252195), terminal.Id.ToString()),
                ResourceStrings.FromMilliseconds(11049));
            liftCar.SoftwareHLIHandler = communicationService;
            liftCar.LiftFloors = session.CreateLinqQuery<LiftFloor>()
                .Where(floor => deck.AccessibleAreaIds.Select(id => id.ToString()).ToList().Contains(floor.FloorId))
                .ToList();
            liftCar.LiftMode = LiftCar.Mode.HighLevel;
            liftCar.EMSType = LiftCar.EMSTypes.EmsCarPanel;
            liftCar.CustomFieldAccessor.SetValue(_service.ServiceSettings.VeldadexCF_TerminalId, terminal.Id.ToString(), CustomFieldDescriptors.FieldType.String);
            liftCar.CustomFieldAccessor.SetValue(_service.ServiceSettings.VeldadexCF_GroupId, deck?.GroupId.ToString(), CustomFieldDescriptors.FieldType.String);
            // EMSLiftNumber is derived from the deck Id, so every car of the same deck gets the
            // same number.
            liftCar.EMSLiftNumber = _service.ComputeCheckDigit(deck.Id);
            session.Save(liftCar);
            return liftCar;
        }

        /// <summary>
        /// Resolves the controller, finds an existing car on it, and otherwise creates a new
        /// unsaved car; the caller fills in the car and saves it. The deck argument wins when both
        /// deck and area are passed.
        /// </summary>
        private LiftCar FindOrCreateLiftCar(ISession session, List<LiftCar> liftCars, LiftDeck deck = null, Area area = null, Terminal terminal = null)
        {
            var controllerId = 0;
            var description = ResourceStrings.FromMilliseconds(117746);
            if (deck != null)
            {
                // Convert.ToInt32 on a null ID gives 0. So a deck whose GroupId has no controller
                // relationship ends up at the throw below, as does a call with neither deck nor
                // area.
                controllerId = Convert.ToInt32(_service.ServiceSettings.ControllerVELDADEXGroupRelationships.FirstOrDefault(t => t.GroupId == deck.GroupId)?.Controller?.ID);
                description = string.Format(ResourceStrings.FromMilliseconds(252204), deck.GroupId);
            }
            else if (area != null)
            {
                controllerId = Convert.ToInt32(_service.ServiceSettings.ControllerVELDADEXAccessBlockRelationships.FirstOrDefault(t => t.AccessBlock == area.AccessBlockId)?.Controller?.ID);
                description = string.Format(ResourceStrings.FromMilliseconds(252225), area.AccessBlockId);
            }

            if (controllerId == 0)
            {
                throw new Exception(string.Concat(ResourceStrings.FromMilliseconds(252260), description, ResourceStrings.FromMilliseconds(252285)));
            }

            // Only cars on the resolved controller are searched, so the same deck or area is
            // matched independently on each controller.
            var controllerLiftCars = liftCars?.Where(t => Convert.ToInt32(t.ControllerID) == controllerId).ToList();
            LiftCar liftCar = null;
            if (deck != null)
            {
                // A deck car is matched when the service's address for the car equals the deck Id.
                liftCar = controllerLiftCars?.Where(t => _service.GetLiftCarAddress(t) == deck.Id).FirstOrDefault();
            }
            else if (area != null && terminal != null)
            {
                var terminalId = terminal.Id.ToString();
                var areaId = area.Id.ToString();
                // An area car is matched only when both its EMSFloor FloorId and its terminal-id
                // field equal the area and terminal Ids, compared as strings.
                liftCar = controllerLiftCars?.Where(t => t.EMSFloor != null
                                                         && t.EMSFloor.FloorId == areaId
                                                         && (t.CustomFieldAccessor.GetValue(_service.ServiceSettings.VeldadexCF_TerminalId) as string) == terminalId)
                    .FirstOrDefault();
            }

            if (liftCar == null)
            {
                // A new car is not added to liftCars, so later lookups in the same sync cannot
                // find it.
                liftCar = Activator.CreateInstance(typeof(LiftCar)) as LiftCar;
                liftCar.Controller = session.GetObject<Veldadex1KController>(controllerId);
                // Asks the allocator for a free LiftCar ID on this controller; the controller ID
                // is cast to ushort for the call.
                var address = ControllerIdAllocator.FindAllocatedId(session, (ushort)liftCar.Controller.ID, typeof(LiftCar));
                liftCar.ID = address;
            }

            return liftCar;
        }

        /// <summary>
        /// Replaces every preset of the custom field whose KeyIdentifier equals definitionName,
        /// keeping the order given. Callers catch the exception thrown when no such definition
        /// exists and report it through OnError.
        /// </summary>
        private void UpdateCustomFieldDefinition(string definitionName, IEnumerable<(string textTag, string textValue)> textPresets, bool includeBlank)
        {
            CustomFieldDefinition customFieldDefinition = null;
            using (var session = _service.OrmSession.GetSession())
            {
                customFieldDefinition = session.CreateLinqQuery<CustomFieldDefinition>()
                    .Where(t => t.KeyIdentifier == definitionName)
                    .FirstOrDefault();
                if (customFieldDefinition == null)
                {
                    throw new Exception(string.Concat(ResourceStrings.FromMilliseconds(168601), definitionName, ResourceStrings.FromMilliseconds(167240)));
                }

                customFieldDefinition.Presets.Clear();
                // The blank preset, with an empty Value, is always first, so an empty selection
                // stays valid after the presets are rebuilt.
                if (includeBlank)
                {
                    var blankPreset = new CustomFieldTextPreset();
                    blankPreset.Value = "";
                    blankPreset.DisplayText = ResourceStrings.FromMilliseconds(252567);
                    customFieldDefinition.Presets.Add(blankPreset);
                }

                foreach (var textValue in textPresets)
                {
                    var presetToAdd = new CustomFieldTextPreset();
                    // In each tuple, textTag becomes the stored Value and textValue becomes the
                    // DisplayText the user sees.
                    presetToAdd.Value = textValue.textTag;
                    presetToAdd.DisplayText = textValue.textValue;
                    customFieldDefinition.Presets.Add(presetToAdd);
                }

                session.Save(customFieldDefinition);
            }

            // The review and the log use the definition's Name, read after the session is
            // disposed.
            var message = string.Concat(ResourceStrings.FromMilliseconds(168630), customFieldDefinition.Name);
            var review = _service.CreateReview().ThenApply(r =>
            {
                r.Level = ReviewBase.Levels.Info;
                r.AppendDescription(message);
                r.Transition = ReviewBase.Transitions.ModifiedObject;
            });
            _service.OrmSession.CurrentProvider.TrackReview(review.WithTimeGenerated().Build());
            Log.Write(LogLevel.Warning, message);
        }

        /// <summary>
        /// Uses reflection to find a public property with this name on the settings object. It
        /// returns the DisplayName of that property's IRDisplayNameAttribute, inherited ones
        /// included. When no such property or attribute exists, the input string comes back
        /// unchanged.
        /// </summary>
        private string GetSettingDisplayName(string propertyName)
        {
            var property = _service.ServiceSettings.GetType().GetProperty(propertyName);
            var displayName = property?.GetCustomAttributes(typeof(IRDisplayNameAttribute), true)
                .OfType<IRDisplayNameAttribute>()
                .FirstOrDefault()?.DisplayName;
            return displayName ?? propertyName;
        }

        /// <summary>
        /// Records a review at Info level and logs the same message at Error level. The message is
        /// the prefix, the setting's display name and the suffix.
        /// </summary>
        private void OnError(string settingName)
        {
            var displayName = GetSettingDisplayName(settingName);
            var message = string.Concat(ResourceStrings.FromMilliseconds(168739), displayName, ResourceStrings.FromMilliseconds(168842));
            var review = _service.CreateReview().ThenApply(r =>
            {
                r.Level = ReviewBase.Levels.Info;
                r.AppendDescription(message);
                r.Transition = ReviewBase.Transitions.ModifiedObject;
            });
            _service.OrmSession.CurrentProvider.TrackReview(review.WithTimeGenerated().Build());
            Log.Write(LogLevel.Error, message);
        }

        /// <summary>
        /// Builds the same message with a different middle text and the exception's Message
        /// appended, then logs the full exception.
        /// </summary>
        private void OnError(string settingName, Exception ex)
        {
            var displayName = GetSettingDisplayName(settingName);
            var message = string.Concat(ResourceStrings.FromMilliseconds(168739), displayName, ResourceStrings.FromMilliseconds(168901), ex.Message);
            var review = _service.CreateReview().ThenApply(r =>
            {
                r.Level = ReviewBase.Levels.Info;
                r.AppendDescription(message);
                r.Transition = ReviewBase.Transitions.ModifiedObject;
            });
            _service.OrmSession.CurrentProvider.TrackReview(review.WithTimeGenerated().Build());
            Log.WriteException(LogLevel.Error, ex, message);
        }

        /// <summary>
        /// Rebuilds the media-type presets from the response and logs the resulting list.
        /// </summary>
        private void UpdateCardTemplatePreferences(GetBuildingConfigurationResponse response)
        {
            try
            {
                if (string.IsNullOrEmpty(_service.ServiceSettings.VeldadexCF_VeldadexMediaType))
                {
                    OnError(ResourceStrings.FromMilliseconds(252580));
                    return;
                }

                // RemoveAll changes response.MediaTypes in place, so the four excluded values are
                // missing from both the presets and the log below.
                response.MediaTypes.RemoveAll(t => string.Equals(t, ResourceStrings.FromMilliseconds(297713))
                                                                || t == ResourceStrings.FromMilliseconds(297720)
                                                                || t == ResourceStrings.FromMilliseconds(297733)
                                                                || t == ResourceStrings.FromMilliseconds(260773));
                // A null media type gets an empty string as its value and null as its display
                // text.
                UpdateCustomFieldDefinition(_service.ServiceSettings.VeldadexCF_VeldadexMediaType, response.MediaTypes.Select(t => (t ?? "", t)), true);

                var name = GetSettingDisplayName(ResourceStrings.FromMilliseconds(252580));
                var textValue = new StringBuilder();
                foreach (var preference in response.MediaTypes)
                {
                    textValue.Append(string.Format(ResourceStrings.FromMilliseconds(252621), preference));
                }

                // Each entry is formatted and appended, and any trailing commas are trimmed from
                // the joined text before logging.
                Log.Write(LogLevel.Debug, string.Format(ResourceStrings.FromMilliseconds(252632), name, textValue.ToString().TrimEnd(',')));
            }
            catch (Exception ex)
            {
                OnError(ResourceStrings.FromMilliseconds(252580), ex);
            }
        }

        /// <summary>
        /// Works like UpdateCardTemplatePreferences but for company codes, with no values filtered
        /// out.
        /// </summary>
        private void FetchSiteCodes(GetBuildingConfigurationResponse response)
        {
            try
            {
                if (string.IsNullOrEmpty(_service.ServiceSettings.VeldadexCF_CompanyCode))
                {
                    OnError(ResourceStrings.FromMilliseconds(252762));
                    return;
                }

                var siteCodes = new List<(string, string)>();
                siteCodes.AddRange(response.CompanyCodes.Select(t => (t ?? "", t)));
                UpdateCustomFieldDefinition(_service.ServiceSettings.VeldadexCF_CompanyCode, siteCodes, true);

                var name = GetSettingDisplayName(ResourceStrings.FromMilliseconds(252762));
                var textValue = new StringBuilder();
                foreach (var siteCode in response.CompanyCodes)
                {
                    textValue.Append(string.Format(ResourceStrings.FromMilliseconds(252621), siteCode));
                }

                Log.Write(LogLevel.Debug, string.Format(ResourceStrings.FromMilliseconds(252799), name, textValue.ToString().TrimEnd(',')));
            }
            catch (Exception ex)
            {
                OnError(ResourceStrings.FromMilliseconds(252762), ex);
            }
        }

        /// <summary>
        /// Makes a second, blocking API call for the languages rather than reading them from the
        /// shared response.
        /// </summary>
        private void FetchLanguages()
        {
            try
            {
                if (string.IsNullOrEmpty(_service.ServiceSettings.KONECF_Language))
                {
                    OnError(ResourceStrings.FromMilliseconds(252933));
                    return;
                }

                var languages = TaskExtensions2.GetResult<List<Language>>(_service.VeldadexApi.GetLanguagesAsync());
                // Each language's Code becomes the stored value (empty when null) and its Key
                // becomes the display text.
                UpdateCustomFieldDefinition(_service.ServiceSettings.KONECF_Language, languages.Select(l => (l.Code ?? "", l.Key)).ToList(), true);
            }
            catch (Exception ex)
            {
                OnError(ResourceStrings.FromMilliseconds(252933), ex);
            }
        }

        private void FetchAreas(GetBuildingConfigurationResponse response)
        {
            try
            {
                if (string.IsNullOrEmpty(_service.ServiceSettings.AreasCustomField))
                {
                    OnError(ResourceStrings.FromMilliseconds(252964));
                }

                // Areas are ordered by Id, so new floors are allocated controller IDs in a
                // repeatable order.
                var orderedAreas = response.Areas.OrderBy(t => t.Id).ToList();
                UpdateAreaFloors(orderedAreas);
            }
            catch (Exception ex)
            {
                OnError(ResourceStrings.FromMilliseconds(252964), ex);
            }
        }

        /// <summary>
        /// ActionsMap is refilled before the setting check and the includeActions check, so it
        /// stays current even when the presets are not rewritten.
        /// </summary>
        private void UpdateActions(GetBuildingConfigurationResponse response, bool includeActions)
        {
            try
            {
                _service.ActionsMap.Clear();
                Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(253013));
                foreach (var action in response.Actions)
                {
                    // TryAdd keeps the first action for a duplicate ID and ignores any later ones.
                    _service.ActionsMap.TryAdd(action.ID, action);
                }

                if (string.IsNullOrWhiteSpace(_service.ServiceSettings.KONECF_AccessRight_Actions))
                {
                    OnError(ResourceStrings.FromMilliseconds(253104));
                    return;
                }

                if (!includeActions)
                {
                    return;
                }

                // No blank preset is added. Each action gives a preset built from its ID, and a
                // last preset joins all the IDs with a separator. For example, actions 3 and 7
                // give three presets: one for 3, one for 7, and one combining 3 and 7.
                var actions = response.Actions.Select(t => (string.Format(ResourceStrings.FromMilliseconds(1800), t.ID), string.Format(ResourceStrings.FromMilliseconds(170422), t.Name, t.ID))).ToList();
                var actionString = string.Join(ResourceStrings.FromMilliseconds(2954), response.Actions.Select(t => t.ID));
                actions.Add((actionString, ResourceStrings.FromMilliseconds(253157)));
                UpdateCustomFieldDefinition(_service.ServiceSettings.KONECF_AccessRight_Actions, actions, false);
            }
            catch (Exception ex)
            {
                OnError(ResourceStrings.FromMilliseconds(253104), ex);
            }
        }

        /// <summary>
        /// Creates or updates one LiftFloor per area and rebuilds the floor maps. The maps are
        /// cleared before the empty check, so an empty area list leaves both maps empty and deletes
        /// no floors.
        /// </summary>
        private void UpdateAreaFloors(List<Area> areas)
        {
            _service.LiftFloorMap.Clear();
            _service.LiftFloorIdToAreaId.Clear();
            if (!areas.Any())
            {
                return;
            }

            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(253184));
            using (var session = _service.OrmSession.GetSession())
            {
                var communicationService = session.GetObject<CommunicationService>(_service.ServiceSettings.ID);
                var accessBlockControllerIds = _service.ServiceSettings.ControllerVELDADEXAccessBlockRelationships.Select(t => (object)t.Controller.ID).ToList();
                // Loads only the floors on controllers linked to an access block; these are the
                // candidates for reuse and for deletion.
                var floors = session.CreateLinqQuery<LiftFloor>()
                    .Where(floor => accessBlockControllerIds.Contains(floor.Controller.ID))
                    .ToList();

                foreach (var area in areas)
                {
                    try
                    {
                        // An area whose AccessBlockId has no controller relationship throws. The
                        // throw is caught below, so that area gets no floor and the other areas
                        // are still processed.
                        var controller = _service.ServiceSettings.ControllerVELDADEXAccessBlockRelationships.FirstOrDefault(t => t.AccessBlock == area.AccessBlockId)?.Controller;
                        if (controller == null)
                        {
                            throw new Exception(string.Format(ResourceStrings.FromMilliseconds(253275), area.AccessBlockId));
                        }

                        // An existing floor is reused when it sits on the area's controller and
                        // its FloorId equals the area Id as a string.
                        var floor = floors?.Where(t => Convert.ToInt32(t.ControllerID) == Convert.ToInt32(controller.ID)).ToList()
                            .FirstOrDefault(t => t.FloorId == area.Id.ToString());
                        if (floor == null)
                        {
                            floor = Activator.CreateInstance(typeof(LiftFloor)) as LiftFloor;
                            floor.Controller = session.GetObject<Veldadex1KController>(controller.ID);
                            var address = ControllerIdAllocator.FindAllocatedId(session, (ushort)floor.Controller.ID, typeof(LiftFloor));
                            floor.ID = address;
                        }

                        floor.Name = string.Concat(ResourceStrings.FromMilliseconds(251218), area.Name ?? area.Id.ToString());
                        // FloorId stores the area Id as a string. Lift cars rely on this when they
                        // look up floors.
                        floor.FloorId = area.Id.ToString();
                        floor.SoftwareHLIHandler = communicationService;
                        session.Save(floor);
                        // LiftFloorMap is keyed by the FloorId string and LiftFloorIdToAreaId by
                        // the floor's ID. For duplicate keys, TryAdd keeps the first entry.
                        _service.LiftFloorMap.TryAdd(floor.FloorId, floor);
                        _service.LiftFloorIdToAreaId.TryAdd(floor.ID, area.Id);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Error, ex, string.Format(ResourceStrings.FromMilliseconds(253577), area.Name, area.Id));
                    }
                }

                // A floor is stale only when no area in the list has its Id. A floor whose area
                // failed above is therefore kept, because that area is still in the list.
                var staleFloors = floors?.Where(floor => !areas.Any(area => area.Id.ToString() == floor.FloorId))?.ToList();
                foreach (var floor in staleFloors)
                {
                    session.Delete(floor);
                    Log.Write(LogLevel.Debug, string.Format(ResourceStrings.FromMilliseconds(169213), floor, floor.FloorId));
                }

                var message = ResourceStrings.FromMilliseconds(169280);
                var review = _service.CreateReview().ThenApply(r =>
                {
                    r.Level = ReviewBase.Levels.Info;
                    r.AppendDescription(message);
                    r.Transition = ReviewBase.Transitions.ModifiedObject;
                });
                _service.OrmSession.CurrentProvider.TrackReview(review.WithTimeGenerated().Build());
                Log.Write(LogLevel.Warning, message);
            }
        }
    }
}
