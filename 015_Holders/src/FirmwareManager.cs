/*
 * Tracks controller firmware on the server side: it records the firmware packages found on disk,
 * derives the minimum controller version the system requires, raises or clears firmware warnings
 * per controller, and runs one firmware update session per controller. LoadFirmwareFiles scans the
 * firmware folder, stores newer packages in the database, prunes older auto-created ones and fills
 * the latest-version table, then calls UpdateRequiredVersions. That method turns the latest
 * controller firmware and the system setting into the required version and re-evaluates every
 * reviewed controller. Update sessions live in a dictionary locked on itself, and every session
 * call goes through that lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Holders
{
    public sealed class FirmwareManager
    {
        const string FIRMWARE_BASE_FOLDER_NAME = "Firmware";
        
        /// <summary>
        /// Update sessions keyed by controller ID, at most one per controller. The dictionary
        /// itself is the lock object for every read and write.
        /// </summary>
        Dictionary<Int32, FirmwareUpdateSession> _firmwareUpdateInfo = new Dictionary<Int32, FirmwareUpdateSession>();
        /// <summary>
        /// Highest known firmware version per (module type, firmware type) pair, written by
        /// LoadFirmwareFiles and read when warnings are built.
        /// </summary>
        readonly Dictionary<(ModuleType moduleType, UnibusType firmwareType), Version> _latestFirmwareByType = new Dictionary<(ModuleType moduleType, UnibusType firmwareType), Version>();
        /// <summary>
        /// Minimum controller firmware derived by UpdateRequiredVersions and guarded by
        /// _firmwareAccessLocker. At 0.0 no controller version compares below it, so no outdated
        /// warning is raised until it is set.
        /// </summary>
        Version _requiredServerFirmware = new Version(0, 0);
        object _firmwareAccessLocker = new object();

        public Dictionary<(ModuleType moduleType, UnibusType firmwareType), Version> LatestFirmwareByType
        {
            // Returns the live dictionary rather than a copy, so LoadFirmwareFiles writes through
            // this property into the same table.
            get { return _latestFirmwareByType; }
        }

        internal void LoadFirmwareFiles(Singletons.DatabaseManager dataStore)
        {
            try
            {
                string firmwareFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FIRMWARE_BASE_FOLDER_NAME);
                // With no firmware folder the method returns before UpdateRequiredVersions,
                // leaving the required version unchanged.
                if (!Directory.Exists(firmwareFolder))
                {
                    return;
                }

                using (ISession session = dataStore.GetSession())
                {
                    // Only auto-created records take part in matching and pruning below. The list
                    // is read once and extended as new files are saved, so later files in the same
                    // scan compare against them.
                    List<ControllerFileDataObject> autoCreatedFiles = session.CreateLinqQuery<ControllerFileDataObject>().Where(x => x.AutoCreated).ToList();
                    string requiredVersionText = ServerFirmware.RequiredVersion.ToString();
                    // Checks every stored record, auto-created or not, for one whose version text
                    // equals the required version.
                    bool requiredVersionStored = session.CreateLinqQuery<ControllerFileDataObject>().Any(x => requiredVersionText == x.Version);

                    foreach (string file in Directory.GetFiles(firmwareFolder, "*.fw", SearchOption.AllDirectories))
                    {
                        try
                        {
                            // Skips a path that no longer exists by the time it is processed.
                            if (!File.Exists(file))
                            {
                                continue;
                            }

                            var ufwFile = ControllerFileDataObject.Create(file);
                            ServerFirmware.Prepare(ref ufwFile);
                            ufwFile.AutoCreated = true;

                            Version fileVersion = new Version(ufwFile.Version);
                            // Stored records count as the same line only if they share the major
                            // version, module type and firmware type. For example, a 4.x file
                            // never replaces or prunes a 3.x record.
                            var existingUfwFiles = autoCreatedFiles.Where((UfwFile) => new Version(UfwFile.Version).Major == fileVersion.Major && UfwFile.TargetModuleType == ufwFile.TargetModuleType && UfwFile.TargetUnibusType == ufwFile.TargetUnibusType).ToList();

                            List<(ControllerFileDataObject ufwFile, Version currentFirmware)> ufwFiles = new List<(ControllerFileDataObject ufwFile, Version currentFirmware)>();
                            foreach (var ufwFileTmp in existingUfwFiles)
                            {
                                ufwFiles.Add((ufwFileTmp, new Version(ufwFileTmp.Version)));
                            }
                            // With no matching record, the baseline is 0.0, so the first file of a
                            // line is always saved.
                            Version latestFirmwareVersion = ufwFiles.Any() ? ufwFiles.Max((x) => x.currentFirmware) : new Version();

                            //if we are newer than the stored files, then save the new version
                            if (latestFirmwareVersion < fileVersion)
                            {
                                session.Save(ufwFile);
                                autoCreatedFiles.Add(ufwFile);
                                latestFirmwareVersion = fileVersion;
                            }

                            // A file exactly at the required version is stored once more with
                            // AutoCreated cleared. Auto-created queries then no longer return it,
                            // so later scans never prune it.
                            if (fileVersion.CompareTo(ServerFirmware.RequiredVersion) == 0 && !requiredVersionStored)
                            {
                                Logger.Log(LogLevel.Trace, "Required Controller Firmware {0}", ServerFirmware.RequiredVersion);
                                ufwFile.AutoCreated = false;
                                session.Save(ufwFile);
                            }

                            //Delete the unused files now.
                            foreach (var toBeDeleted in ufwFiles.Where((x) => x.currentFirmware < latestFirmwareVersion && x.currentFirmware != ServerFirmware.RequiredVersion))
                            {
                                session.Delete(toBeDeleted.ufwFile);
                            }

                            // The key ignores the major version, so the entry for a type holds the
                            // result of the last file processed for that type.
                            LatestFirmwareByType[(ufwFile.TargetModuleType, ufwFile.TargetUnibusType)] = latestFirmwareVersion;
                        }
                        catch (Exception exception)
                        {
                            // A failure on one file is logged and the scan moves on to the next
                            // file.
                            Logger.LogException(LogLevel.Warning, exception, "LoadLocalFirmwareFilesA: File={0}", file);
                        }
                    }
                }

                UpdateRequiredVersions();
            }
            catch (Exception ex)
            {
                Logger.LogException(LogLevel.Error, ex, "LoadFirmwareFiles");
            }
        }

        public void UpdateRequiredVersions()
        {
            try
            {
                using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
                {
                    SystemSettings settings = Singletons.DatabaseManager.GetSystemSettings(session);

                    // Missing controller firmware gives 0.0, so every preference below yields a
                    // required version of 0.0 or 0.0.0.
                    if (!LatestFirmwareByType.TryGetValue((ModuleType.Controller, UnibusType.Firmware), out var latestFirmware))
                    {
                        latestFirmware = new Version();
                    }

                    lock (_firmwareAccessLocker)
                    {
                        // Example with latest 5.3.2: latest compatible gives 5.0, last major gives
                        // 4.0, and exactly-as-required gives 5.3.2.
                        switch (settings.RequiredControllerFirmwarePreference)
                        {
                            case RequiredControllerFirmwarePreference.UseLatestCompatible:
                                _requiredServerFirmware = new Version(latestFirmware.Major, 0);
                                break;
                            case RequiredControllerFirmwarePreference.UseLastMajor:
                                // The floor at 0 keeps a 0.x latest from producing a negative
                                // major, which Version rejects.
                                _requiredServerFirmware = new Version(Math.Max(latestFirmware.Major - 1, 0), 0);
                                break;
                            case RequiredControllerFirmwarePreference.UseExactlyAsRequired:
                            default:
                                // A two-part version reports Build as -1. The Math.Max call turns
                                // that into 0, because the three-argument constructor rejects
                                // negative values.
                                _requiredServerFirmware = new Version(latestFirmware.Major, latestFirmware.Minor, Math.Max(latestFirmware.Build, 0));
                                break;
                        }
                    }

                    // Once the required version changes, the warnings of every controller in the
                    // review snapshot are recomputed.
                    foreach (var review in ControllerCoordinator.Instance.GetReviewsSnapshot())
                    {
                        FirmwareFileRequiredBy(review.Controller.ID, new Version(review.Controller.FirmwareVersionFormatted));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(LogLevel.Warning, ex, "UpdateRequiredVersions");
            }
        }

        internal void HandleFirmwareUpdateRequest(FirmwareUpdateRequestMessage firmwareUpdateRequestMessage)
        {
            // Only requests for a first send or a resend start a session. Any other function is
            // ignored here.
            if(firmwareUpdateRequestMessage.Function != FirmwareUpdateFunction.RequestFirmware && firmwareUpdateRequestMessage.Function != FirmwareUpdateFunction.ResendFirmware)
            {
                return;
            }

            lock (_firmwareUpdateInfo)
            {
                if (_firmwareUpdateInfo.TryGetValue(firmwareUpdateRequestMessage.ControllerID, out var current))
                {
                    // A session still in progress is cancelled before it is replaced, so no two
                    // sessions run for the same controller.
                    if (current.State != FirmwareUpdateSession.UpdateState.Completed && current.State != FirmwareUpdateSession.UpdateState.Cancelled)
                    {
                        current.Cancel();
                    }
                }

                _firmwareUpdateInfo[firmwareUpdateRequestMessage.ControllerID] = new FirmwareUpdateSession(firmwareUpdateRequestMessage);
                // Start runs while the dictionary lock is held.
                _firmwareUpdateInfo[firmwareUpdateRequestMessage.ControllerID].Start();
            }
        }

        internal void CancelFirmwareUpdate(FirmwareUpdateRequestMessage firmwareUpdateRequestMessage)
        {
            lock (_firmwareUpdateInfo)
            {
                if (_firmwareUpdateInfo.TryGetValue(firmwareUpdateRequestMessage.ControllerID, out var current))
                {
                    // Cancels the session for the controller whatever its state. Nothing is
                    // removed from the dictionary.
                    current.Cancel();
                }
            }
        }

        void FirmwareFileRequiredBy(List<long> controllerModules, Version controllerRequired, UnibusType moduleFirmwareType)
        {
            foreach (var moduleUID in controllerModules)
            {
                // A module UID holds the module type in its upper 32 bits, and its low 16 bits
                // serve as the device number passed on below.
                ushort moduleDN = (ushort)moduleUID;
                ModuleType moduleType = (ModuleType)(moduleUID >> 32);
                // Only controller entries with the Firmware type are evaluated. Other modules and
                // firmware types are passed over.
                if (moduleType == ModuleType.Controller)
                {
                    if (moduleFirmwareType == UnibusType.Firmware)
                    {
                        FirmwareFileRequiredBy(moduleDN, controllerRequired);
                    }
                }
            }
        }

        /// <summary>
        /// Update the firmware warnings of a controller running the given version.
        /// </summary>
        /// <param name="controllerUN"></param>
        /// <param name="controllerRequired"></param>
        void FirmwareFileRequiredBy(Int32 controllerUN, Version controllerRequired)
        {
            try
            {
                Version serverRequiredFirmware;
                lock (_firmwareAccessLocker)
                {
                    // The required version is cloned under its lock, so the comparisons below use
                    // one consistent value even if UpdateRequiredVersions runs at the same time.
                    serverRequiredFirmware = (Version)_requiredServerFirmware.Clone();
                }

                // Drops any revision part. The input must carry a build number, or the constructor
                // throws and the error is logged below.
                Version controllerVersion = new Version(controllerRequired.Major, controllerRequired.Minor, controllerRequired.Build);
                if (!LatestFirmwareByType.TryGetValue((ModuleType.Controller, UnibusType.Firmware), out var latestFirmware))
                {
                    latestFirmware = new Version();
                }

                // A controller with no review makes this line throw, which is caught and logged.
                var controller = ControllerCoordinator.Instance.FindReviewForController(controllerUN).Controller;
                HardwareWarning hardwareWarning;
                // Example: with 5.0 required, 4.9.3 raises the warning. 5.0.0 compares above 5.0,
                // whose build is -1, so that controller's warning is cleared.
                if (controllerVersion < serverRequiredFirmware)
                {
                    hardwareWarning = new HardwareWarning(controller, WarningType.FirmwareRelated, ErrorType.Custom);
                    hardwareWarning.Details = string.Format("Warning: Controller '{0}' is running firmware {1}.", controller?.Name ?? controllerUN.ToString(), controllerVersion);
                    hardwareWarning.Text = string.Format("Newer firmware Available {0}", serverRequiredFirmware.ToString(2));
                    Singletons.WarningCache.Instance.AddOrUpdateWarning(hardwareWarning);
                }
                else
                {
                    Singletons.WarningCache.Instance.ClearWarnings(new HardwareWarning(controller, WarningType.FirmwareRelated, ErrorType.Custom));
                }

                Version availableFirmware = ServerFirmware.GetAvailableVersion();
                // The 9999 build makes every earlier build on the same major.minor count as older.
                // Example: latest and available 5.3 with controller 5.3.1 raises the warning,
                // while 5.4.0 clears it. Nothing is raised while the latest major is 1 or lower.
                if (controllerVersion < new Version(latestFirmware.Major, latestFirmware.Minor, 9999)
                    && controllerVersion < new Version(availableFirmware.Major, availableFirmware.Minor, 9999)
                    && latestFirmware.Major > 1)
                {
                    //this module could be updated. 
                    hardwareWarning = new HardwareWarning(controller, WarningType.ProgramUpdateAvailable, ErrorType.Custom);
                    hardwareWarning.Details = string.Format("Warning: Controller '{0}' is running firmware {1}.", controller?.Name ?? controllerUN.ToString(), controllerVersion);
                    // Reports only the major and minor of the available version.
                    hardwareWarning.Text = string.Format("Firmware Update Available '{0}'.", availableFirmware.ToString(2));
                    Singletons.WarningCache.Instance.AddOrUpdateWarning(hardwareWarning);
                }
                else
                {
                    Singletons.WarningCache.Instance.ClearWarnings(new HardwareWarning(controller, WarningType.ProgramUpdateAvailable, ErrorType.Custom));
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(LogLevel.Warning, ex, "FirmwareFileRequiredBy");
            }
        }

        internal void ApplyFirmwareBundle(int controllerUN, IXLAVO.Integriti.WELLEVIO.PanelInfoCommand bundle)
        {
            // Any session for this controller validates the bundle first. The warnings are then
            // re-evaluated with the version the panel reports, whether a session exists or not.
            ForUpdateSession(controllerUN, session => session.ValidateFileVersion(bundle));
            FirmwareFileRequiredBy(controllerUN, bundle.PanelVersionNumber.GetVersion());
        }

        internal void CancelControllerUpdate(int controllerUN)
        {
            // Forwards to the session's ProceedAfterTransfer, and does nothing when the controller
            // has no session.
            ForUpdateSession(controllerUN, session => session.ProceedAfterTransfer());
        }

        internal void HandleFileIoResult(int controllerUN, ControllerFileIOResultMessage message)
        {
            ForUpdateSession(controllerUN, session => session.HandleFileIOResult(message));
        }

        internal void QueueModuleUpdate(int controllerUN, string requiredFWVersion, List<long> moduleUIDs, UnibusType firmwareType)
        {
            // Only re-evaluates warnings for the controller entries in the module list. No session
            // is created or queued here.
            FirmwareFileRequiredBy(moduleUIDs, new Version(requiredFWVersion), firmwareType);
        }

        void ForUpdateSession(int controllerUN, Action<FirmwareUpdateSession> action)
        {
            lock (_firmwareUpdateInfo)
            {
                // The action runs inside the dictionary lock, so it cannot overlap a session being
                // replaced or cancelled. Controllers with no session are skipped silently.
                if (_firmwareUpdateInfo.TryGetValue(controllerUN, out var session))
                {
                    action(session);
                }
            }
        }
    }
}
