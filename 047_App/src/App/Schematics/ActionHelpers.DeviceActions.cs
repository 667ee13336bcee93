/*
 * Static helpers that carry out operator actions on selected schematic objects. Most of them fill
 * in the action object passed in, set its affected object, and hand it to the control context's
 * InvokeAction. The others rename or reset entities through the data and utility services. Some
 * methods reuse the one action instance for every target, changing its fields before each invoke,
 * so each invoke sees only the values most recently set. Evidence saving works out a time, shows a
 * dialog, exports footage or loads a file, then saves one evidence item per result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using Action = IXLAVO.Integriti.DbObjects.Action;
using Alert = IXLAVO.Integriti.DbObjects.Alert.Alert;

namespace App.Schematics
{
    public static partial class ActionHelpers
    {
        /// <summary>
        /// Fire action for all selected <see cref="LiftFloor"/>s
        /// </summary>
        /// <param name="selection">Currently selected objects</param>
        public static void ApplyFloorLiftAction(
            IEnumerable<DBObject> selection,
            FloorLiftAction action)
        {
            // Stays null until a floor that needs lift info is reached, so the lift car picker is
            // shown once and its result is reused for later floors. The picker is only shown again
            // if an earlier call returned null.
            IEnumerable<LiftCar> liftCars = null;

            foreach (var floor in selection.OfType<LiftFloor>())
            {
                // Looked up per floor, because each floor can belong to a different communication
                // service with different elevator settings.
                var requiresLiftInfo = RequiresLiftInfo(floor);

                // The same action instance is reused for every floor, so Floor is overwritten here
                // before either branch fires it.
                action.Floor = floor;
                if (liftCars == null && requiresLiftInfo)
                {
                    liftCars = FindEntityForm.SelectObjects<LiftCar>(
                        null,
                        FindEntityForm.CategoryLoadMode.Combined);
                }

                if (!requiresLiftInfo)
                {
                    // Clears any Lift left on the shared action by an earlier floor's car loop, so
                    // this floor is fired without a car.
                    action.Lift = null;
                    ClientContext.ClientSession.Services.ControlContext.InvokeAction(action, ActionEdgeType.Activation);
                    continue;
                }

                // The floor needs lift cars but none were chosen, so it is skipped rather than
                // fired without car info.
                if (liftCars == null) continue;

                // The action fires once per chosen car with the floor unchanged. For example, two
                // floors that need lift info and three chosen cars give six invokes.
                foreach (var liftCar in liftCars)
                {
                    action.Lift = liftCar;

                    ((Action)action).SetAffectedObject(liftCar);

                    ClientContext.ClientSession.Services.ControlContext.InvokeAction(action, ActionEdgeType.Activation);
                }
            }
        }

        public static void ApplyFloorLiftActionToLists(
            IEnumerable<DBObject> selection,
            FloorLiftAction action)
        {
            // Flattens every selected floor list into its floors and applies the same action to
            // them. Objects that are not floor lists are ignored.
            ApplyFloorLiftAction(selection.OfType<LiftFloorList>().SelectMany(floorList => floorList.LiftFloors), action);
        }

        /// <summary>
        /// Determines if we require to assign all associated Lift Cars before HLI will accept action
        /// </summary>
        /// <param name="item">Floor or Car object to determine if we need to assign ALL objects to</param>
        /// <returns>true if we need to assign all objects of the same type</returns>
        static bool RequiresLiftInfo(DBObject item)
        {
            // Floors and cars default to true whenever no elevator settings can be read. Any other
            // object type returns false.
            if (item is LiftFloor floor)
            {
                // Null here covers a missing service, empty XML settings, or a handler whose
                // settings type does not implement IElevatorControl, and all of these fall through
                // to true.
                var settings = GetElevatorSettings(floor.SoftwareHLIHandler);
                if (settings is IElevatorControl elevatorControl)
                {
                    return elevatorControl.LiftFloorCommandRequiresLiftCarsInfo;
                }

                return true;
            }

            // Same test for lift cars, but it reads the flag that says whether a car command needs
            // the floor info.
            if (item is LiftCar liftCar)
            {
                var settings = GetElevatorSettings(liftCar.SoftwareHLIHandler);
                if (settings is IElevatorControl)
                {
                    IElevatorControl carControl = (IElevatorControl)settings;
                    return carControl.LiftCarCommandRequiresLiftFloorsInfo;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a <see cref="CommunicationServiceSettings"/>, from an XML serialized version of one
        /// </summary>
        /// <param name="service">
        /// Communication Service DbObject with XmlSenderSettings field containing
        /// a serialized <see cref="CommunicationServiceSettings"/>
        /// </param>
        static CommunicationServiceSettings GetElevatorSettings(CommunicationService service)
        {
            if (service == null) return null;

            // The registry maps the service's handler type to its concrete settings class, which
            // is needed to deserialize the stored XML.
            var settingsType = CommunicationHandlerRegistry.Instance.GetHandlerInfo(service.HandlerType).CommunicationServiceSettingsType;

            if (service == null ||
                String.IsNullOrWhiteSpace(service.XmlSenderSettings) ||
                !typeof(IElevatorControl).IsAssignableFrom(settingsType))
            {
                return null;
            }

            // The concrete settings type is passed as a known type so the XML deserializes into
            // the derived class, which the callers then test for IElevatorControl.
            return SerializeHelper.DeserializeItem<CommunicationServiceSettings>(service.XmlSenderSettings, new[] { settingsType });
        }

        public static void TurnOnAux(IEnumerable<DBObject> selection, AuxActionBase action)
        {
            // The prompt defaults to five seconds. A null result means the operator cancelled, and
            // nothing is fired.
            var onTime = SelectTimeSpanForm.PromptTimeSpan("Turn on Aux For: ",System.TimeSpan.FromSeconds(5),true);
            if(null == onTime) return;

            action.OnTime = onTime.Value;
            action.OnAssert = ActionPredicate.On;
            
            // Every selected object is targeted with no type filter, each sharing the same on
            // time.
            foreach (var item in selection)
            {
                ((Action)action).SetAffectedObject(item);
                ClientContext.ClientSession.Services.ControlContext.InvokeAction(action);
            }
        }

        public static void SetAnalogAuxValue(IEnumerable<DBObject> selection, AnalogAuxActionBase action)
        {
            // A null result means the dialog was cancelled. Otherwise the text is treated as a
            // scaled value and converted for each aux below.
            var enteredValue = TextEntryDialog.Prompt(TS.Translate("Analog Aux Value"), TS.Translate("Enter a new value to set the Aux(s) to"), null);
            if (null == enteredValue) return;
            action.OnAssert = ActionPredicate.On;
            try {
                foreach (var aux in selection.OfType<Auxiliary>())
                {
                    // Auxes without a calibration are skipped, because the scale string is needed
                    // to turn the entered text into a raw value.
                    if (aux.Calibration == null) continue;
                    ((Action)action).SetAffectedObject(aux);
                    // Converts the entered text into the raw integer the hardware expects, using
                    // this aux's own calibration scale, so each aux can receive a different raw
                    // value.
                    var rawValue = global::App.Mqtt.ScaledValueConverter.ToScaledInt(aux.Calibration.ScaleString, enteredValue);
                    //we convert to the raw values
                    action.Value = rawValue;

                    // An exception from the conversion, the validation or the invoke ends the
                    // loop. Auxes already invoked stay set, and the message is shown by the catch
                    // below.
                    IXLAVO.Integriti.Common.Util.ValidateAction(action);

                    ClientContext.ClientSession.Services.ControlContext.InvokeAction(action);
                }
            }
            catch (Exception e) {
                DevExpress.XtraEditors.XtraMessageBox.Show(e.Message, TS.Translate("Error Setting Analog Aux Value"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static void SetGeneralVariableValue(IEnumerable<DBObject> selection, GVarAction action)
        {
            var enteredValue = TextEntryDialog.Prompt(TS.Translate("Variable Value"), TS.Translate("Enter a new value to set the General Variable(s) to"), null);
            if (null == enteredValue) return;
            action.OnAssert = ActionPredicate.On;
            foreach (var variable in selection.OfType<GeneralVariable>())
            {
                ((Action)action).SetAffectedObject(variable);
                // The text is parsed again for every variable. Non-integer text throws out of this
                // method, because there is no catch here.
                action.SourceValue = int.Parse(enteredValue);
                ClientContext.ClientSession.Services.ControlContext.InvokeAction(action);
            }
        }

        public static void RenameLockers(IEnumerable<DBObject> selection)
        {
            using (new WaitFormScope(TS.Translate("Renaming Lockers"), TS.Translate("Setting selected Locker Names")))
            {
                foreach (var lockerBank in selection.OfType<LockerBank>())
                {
                    // We need a closure here for the linq provider.
                    var context = new LockerBankContext { LockerBank = lockerBank };

                    // Numbering restarts at 1 for each bank.
                    int i = 1;
                    var updatedObjects = new List<Entity>();
                    // Lockers are numbered in ID order. For example, bank "B1" with three lockers
                    // gives the names "B1.1", "B1.2" and "B1.3".
                    foreach (var locker in ClientContext.ClientSession.DataServices.Query<Locker>().Where(l => l.Bank.ID == context.LockerBank.ID).OrderBy(o => o.ID))
                    {
                        // The lock aux is fetched in full by its ID so its name can be changed and
                        // saved along with the locker.
                        var lockAux = locker.LockAux == null ? null : ClientContext.ClientSession.DataServices.GetObjectById<Auxiliary>(locker.LockAux.ID);

                        ApplyLockerName(context.LockerBank, locker, lockAux, i++);
                        updatedObjects.Add(locker);
                        if (lockAux != null)
                        {
                            updatedObjects.Add(lockAux);
                        }
                    }
                    // Saving happens only after every locker in the bank is renamed, so each bank
                    // is written as one batch of entities.
                    foreach (var updated in updatedObjects) ClientContext.ClientSession.DataServices.SaveEntity(updated);
                }
            }
        }
        public static void ApplyLockerName(LockerBank lockerBank, Locker locker, Auxiliary lockAux, int number)
        {
            // The name is the bank name, a dot, then the running number.
            locker.Name = string.Format("{0}.{1}", lockerBank.Name, number);
            if (lockAux != null)
            {
                // The aux name comes from a translated format string with the new locker name
                // filled in.
                lockAux.Name = TS.TranslateFS("Locker: {0}", locker.Name);
            }
        }

        public static void ResetInputNames(IEnumerable<DBObject> selection)
        {
            using (new WaitFormScope(TS.Translate("Renaming Inputs"), TS.Translate("Setting selected Input/Aux names to defaults")))
            {
                // Only module entities contribute IDs, and all of them are sent to the hardware
                // service in one call.
                var moduleEntityIds = selection.OfType<ModuleEntity>().Select(moduleEntity => moduleEntity.ID);
                ClientContext.ClientSession.Services.HardwareServices.SetInputAndAuxiliaryNamesToDefaults(moduleEntityIds.ToArray());
            }
        }
        public static void ResetFenceInputNames(IEnumerable<DBObject> selection)
        {
            using (new WaitFormScope(TS.Translate("Renaming Inputs"), TS.Translate("Setting associated Input names to defaults")))
            {
                // Only the first selected comms task is used, and the call is skipped when there
                // is none.
                var commsTask = selection.OfType<CommsTask>().FirstOrDefault();
                // If the programming is not Intrepid programming, the as-cast passes null to the
                // service.
                if (commsTask != null) ClientContext.ClientSession.Services.UtilityServices.AutoNameFenceCTInputs(commsTask.Programming as IntrepidCTProgramming);
            }
        }
        public static void ResetAuxAndInputNames(IEnumerable<DBObject> selection)
        {
            using(new WaitFormScope(TS.Translate("Renaming Auxes & Inputs"),TS.Translate("Setting associated Aux & Input names to defaults")))
            {
                var commsTask = selection.OfType<CommsTask>().FirstOrDefault();
                // Same pattern as the fence reset, but for NemTek programming and covering both
                // aux and input points.
                if(commsTask!=null) ClientContext.ClientSession.Services.UtilityServices.AutoNameIoPoints(commsTask.Programming as NemTekCTProgramming);
            }
        }

        public static void ResetLayout(Layout layout)
        {
            // Refresh Layout
            layout.ResetLayoutToDefaults();
            // The reset layout is saved first. Then every dock panel layout whose ParentLayout is
            // this layout is deleted by its identity.
            ClientContext.ClientSession.DataServices.SaveEntity(layout);
            var dockPanelLayouts = ClientContext.ClientSession.DataServices.CreateQuery<DockPanelLayout>()
                                                       .Where(IXLAVO.ORM.Filter.Equal("ParentLayout", layout))
                                                       .List();
            foreach (var dockPanelLayout in dockPanelLayouts) ClientContext.ClientSession.Services.DataServices.Delete(dockPanelLayout.GetType(), IXLAVO.ORM.ORMUtilities.GetEntityIdentity(dockPanelLayout));
        }

        public static void ExecuteGuardTour(GuardTourDefinition definition)
        {
            // The tour is only shown when the start form reports that a tour was started.
            if (StartNewTourForm.StartNewTour(definition))
                ClientMetadataHolder.Instance.ShowGuardTour(definition);
        }

        /// <summary>
        /// Exports CCTV Camera footage as specified by the user
        /// </summary>
        public static void SaveEvidenceToVault(DBObject item)
        {
            // Defaults to the current time. Reviews use the time they were generated and alerts
            // use their last update time converted to local time.
            var associatedTime = DateTime.Now;
            switch (item)
            {
                case ReviewBase review:
                    associatedTime = review.LocalTimeGenerated;
                    break;
                case Alert alert:
                    associatedTime = alert.DateTimeUpdated.LocalDateTime;
                    break;
                case IntegratedDevice _:
                    associatedTime = DateTime.Now;
                    break;
            }

            var reference = "";
            var comment = "";
            var results = new Dictionary<Guid, ExportCCTVFootageResultDetailsBase>();
            //used for the notes...
            try
            {
                // The default command is used unless the item is an integrated device whose plugin
                // is a video integration. In that case the plugin reports the export commands it
                // supports for the converted device type.
                var exportCommand = ExportCommand.VideoClipsFromAlert;
                if (item is IntegratedDevice device)
                {
                    if (IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid) is IVideoIntegration videoIntegration)
                    {
                        exportCommand = videoIntegration.GetSupportedExportCommands(IntegrationHelper.ConvertDeviceType(device.DeviceType, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.None));
                    }
                }

                using (var form = new SaveEvidenceToVaultForm(associatedTime, item, exportCommand))
                {
                    // Cancelling the dialog returns before any evidence is saved.
                    if (form.ShowDialog() != DialogResult.OK) return;
                    if (form.LoadFromFile)
                    {
                        // A loaded file gives a single result keyed by Guid.Empty, which later
                        // means no associated camera. Its reference is the file name without its
                        // extension, so "clip01.mp4" gives "clip01".
                        results[Guid.Empty] = CreateExportResultDetails(item, null, DateTimeOffset.MinValue, DateTimeOffset.MinValue);
                        reference = Path.GetFileNameWithoutExtension(form.LoadPath);
                    }
                    else
                    {
                        // An export gives one result per camera, keyed by the camera ID.
                        results = ExportCctvFootage(item, form.ExportRequest, form.StartTime, form.EndTime);
                        reference = form.EvidenceReference;
                    }

                    comment = form.EvidenceComment;
                }
            }
            catch (Exception e)
            {
                // Any failure while building the dialog or exporting is logged and shown, and the
                // method returns before any evidence item is saved.
                Log.WriteException(LogLevel.Error, e, "Unable to Save Evidence to Vault for {0}", item);
                MessageBox.Show(e.Message, TS.TranslateFS("Unable to Save Evidence to Vault for {0}", item), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // One evidence item is saved per result, so an export from several cameras creates
            // several vault entries that share the reference and comment.
            foreach (var result in results)
            {
                // The reference and comment are format strings resolved against each result. Name
                // and FileName start from the same text, but the file name has invalid characters
                // replaced.
                var evidenceItem = new EvidenceItem
                                                       {
                                                           Site = NavigationState.Instance.FocussedSite,
                                                           Name = new FormatStringConverter(result.Value, reference).GetValue(),
                                                           FileName = SanitizeFileName(new FormatStringConverter(result.Value, reference).GetValue()),
                                                           AssociatedDevice = result.Key == Guid.Empty ? null : new CCTVCamera { ID = result.Key },
                                                           AssociatedTime = associatedTime,
                                                           AssociatedAlert = item as Alert,
                                                           AssociatedEntity = item as Entity,
                                                           AssociatedReview_ID = (item as Review)?.ID ?? Guid.Empty,
                                                           FileExtension = result.Value.Result.FileExtension,
                                                           Notes = new FormatStringConverter(result.Value, comment).GetValue()
                                                       };
                // Sends the item together with that result's exported bytes to the utility
                // service.
                ClientContext.ClientSession.Services.UtilityServices.SaveEvidence(evidenceItem, result.Value.Result.ExportData);
            }
        }

        private static string SanitizeFileName(string fileName)
        {
            var result = fileName;
            // Each character the platform reports as invalid in a file name is replaced with an
            // underscore. On Windows, "a/b:c" becomes "a_b_c".
            foreach (var invalidChar in Path.GetInvalidFileNameChars())
            {
                result = result.Replace(invalidChar, '_');
            }

            return result;
        }
    }
}
