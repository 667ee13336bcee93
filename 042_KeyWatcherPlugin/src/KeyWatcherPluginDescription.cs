/*
 * Implements a host plugin for a locker-system device type. It reports the plugin's identity and
 * license needs, keeps each device's connection settings and cached site, key and profile lists in
 * the device's serialized attributes, and runs one long-lived connection per device.
 * AssignDeviceIntegritiAPI puts a KeyWatcherInstance into a static map keyed by device ID.
 * BeginPersistedConnection starts that instance, and StopPersistedConnection shuts it down and
 * removes it, so an instance must be assigned before it can start. InvokeCommand checks
 * reservation commands against the cached site map and sends them over the running instance's
 * connection. RefreshDevice opens a separate connection to reload that cache.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using KeyWatcherPlugin.KWAdminSite;
using KeyWatcherPlugin.KWAdminSys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using IXLAVO.Util;

namespace KeyWatcherPlugin
{
   public class KeyWatcherPluginDescription : IPluginDescription, IUseDefaultConfigurationEditor, IIntegritiPluginDescription, IPersistedConnection, ICommandProvider,
      IRefreshDevice, ISpecifySupportedTransitions, ISpecifyLicenseRequirements, ISpecifyTargetProcessorType
   {
      /// <summary>
      /// Version number reported through RequiredVersionLicense and checked again in
      /// BeginPersistedConnection before any connection starts.
      /// </summary>
      public const int REQUIRED_VERSION_NUMBER = 21;

      /// <summary>
      /// Set in Initialize. It is static so the nested ConnectionStatus and KeyWatcherInstance
      /// classes can reach the host through the HostInterface property; anything that runs before
      /// Initialize would see null.
      /// </summary>
      private static IHostInterface mHostInterface;

      /// <summary>
      /// Shared by all plugin description objects because it is static. AssignDeviceIntegritiAPI
      /// adds entries, StopPersistedConnection removes them, and the command methods and
      /// ConnectionStatus.SetSessionState read them by device ID.
      /// </summary>
      private static Dictionary<Guid, KeyWatcherInstance> mDeviceConnections = new Dictionary<Guid, KeyWatcherInstance>();

      public KeyWatcherPluginDescription()
      {
      }

      public Guid PluginId
      {
         get
         {
            // A new Guid object is built on each call, but it always holds the same fixed value.
            return new Guid("c6b52c3b-09b6-4436-a770-2bf3f45ea0c0");
         }
      }

      public string PluginName
      {
         get
         {
            // The display name ends with the product version read from the executing assembly's
            // file.
            return "Kaba Keywatcher - " + Misc.GetProductVersionString(System.Reflection.Assembly.GetExecutingAssembly().Location);
         }
      }

      public static IHostInterface HostInterface
      {
         get { return mHostInterface; }
         private set { mHostInterface = value; }
      }

      public int RequiredVersionLicense
      {
         get { return REQUIRED_VERSION_NUMBER; }
      }

      public List<int> RequiredFeatureLicenses
      {
         get
         {
            // Feature license numbers the host must find licensed; the value is passed through as
            // given.
            return new List<int> { 31 };
         }
      }

      public void Initialize(IHostInterface hostInterface)
      {
         HostInterface = hostInterface;
      }

      public void Unload()
      {

      }

      public DeviceType RetrieveNewDeviceType()
      {
         return DeviceType.LockerSystem;
      }

      public Type RetrieveEditorType(DeviceInfo context)
      {
         return null;
      }

      public string SerializePluginObject(object data)
      {
         // Only BaseCommand-derived objects are serialized here; any other object yields null.
         if (data is BaseCommand)
         {
            return ((BaseCommand)data).SerializeItem();
         }
         return null;
      }

      public IDeviceConnection CreateDeviceConnection(DeviceInfo cameraInfo)
      {
         return null;
      }

      public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
      {
         return null;
      }

      public string RetrieveIntegrationKey()
      {
         return "81F7C7FC-B586-433C-98A8-278BC9B160BA";
      }

      public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
      {
         // A repeat call for the same device ID replaces the stored instance with a new, unstarted
         // one.
         mDeviceConnections[device.ID] = new KeyWatcherInstance(device, integritiAPI);
      }

      public object RetrieveAttributesForDefaultEditor(DeviceInfo context)
      {
         // When the attributes hold no stored data, the DeviceData of a fresh KeyWatcherSystemData
         // is returned, so the editor always gets an object to edit.
         return (context.Attributes.DeserializeItem<KeyWatcherSystemData>() ?? new KeyWatcherSystemData()).DeviceData;
      }

      public string SerializeDeviceAttributes(DeviceInfo context, object attributes)
      {
         // Anything other than connection details is refused with null rather than being stored.
         if (!(attributes is KeyWatcherConnectionDetails))
            return null;

         // The existing system data is read back so that only DeviceData is replaced; the site,
         // key and profile maps written by RefreshDevice survive an edit of the connection
         // settings.
         KeyWatcherSystemData systemData = context.Attributes.DeserializeItem<KeyWatcherSystemData>() ?? new KeyWatcherSystemData();
         systemData.DeviceData = (KeyWatcherConnectionDetails)attributes;

         return systemData.SerializeItem<KeyWatcherSystemData>();
      }

      public object RetrieveCustomRepositoryEditorForField(DeviceInfo context, string fieldName)
      {
         return null;
      }

      public void BeginPersistedConnection(DeviceInfo device)
      {
         // Licensing is checked before the instance is looked up or started.
         Licensing.EnsureVersionLicensed(HostInterface, REQUIRED_VERSION_NUMBER, false);
         Licensing.RetrieveFeatureBox(HostInterface);

         KeyWatcherInstance instance;
         // A device with no assigned instance is ignored, and no logging or state change happens.
         if (mDeviceConnections.TryGetValue(device.ID, out instance))
         {

            LoggingOracle logger = new LoggingOracle(IXLAVO.Integriti.Consts.INTEGRATION_LOG_SERVER_NAME, HostInterface, LogVerbosity.Debug);

            logger.LogPersistedConnectionStarting(device);

            // The result of Start is not used here; Start reports its own failures through
            // NotifyState and the API error log.
            instance.Start();
         }
      }

      public void StopPersistedConnection(Guid deviceId)
      {
         if (mDeviceConnections.TryGetValue(deviceId, out KeyWatcherInstance instance))
         {
            // Uses the logger created in Start, which follows the configured verbosity. It falls
            // back to a debug logger when Start never ran or failed before creating one.
            LoggingOracle logger = instance.LogOracle;
            if (logger == null)
               logger = new LoggingOracle(IXLAVO.Integriti.Consts.INTEGRATION_LOG_SERVER_NAME, HostInterface, LogVerbosity.Debug);

            logger.WriteReview("Keywatcher Device " + instance.Device.ToString() + " stopping", null, null, Transitions.PersistedConnectionStopped, Levels.Error, DateTimeOffset.Now);

            // Shutdown runs before removal because it detaches Status.OnSessionStateChange; a
            // status callback that ran after removal would fail its dictionary lookup in
            // SetSessionState.
            instance.Shutdown();
            mDeviceConnections.Remove(deviceId);

            logger.LogPersistedConnectionStopped(instance.Device);
            // After removal, the host is told the device is in state NA.
            HostInterface.NotifyState(deviceId, DeviceState.NA, "Disconnected");
         }
      }

      public Type RetrieveCommandEditorType(long commandId)
      {
         // Command IDs 1 and 2 match the list returned by GetCommands.
         if (commandId == 1)
            return typeof(ctlCreateKeyReservation);
         else if (commandId == 2)
            return typeof(ctlCancelKeyReservations);

         return null;
      }

      public List<PluginCommand> GetCommands(DeviceInfo device)
      {
         List<PluginCommand> commands = new List<PluginCommand>();
         // Each ID here must stay in step with RetrieveCommandEditorType, GetCommand and
         // InvokeCommand.
         commands.Add(new PluginCommand { CommandId = 1, Description = "Create Reservation/s" });
         commands.Add(new PluginCommand { CommandId = 2, Description = "Cancel Reservation/s" });
         return commands;
      }

      public object GetCommand(long commandId, string serializedCommandData)
      {
         // Deserialized data is reused only when its runtime type matches the command ID;
         // otherwise a blank command of the right type is returned. For example, ID 1 with
         // serialized cancel data gives a new ReserveKeyCommandData.
         BaseCommand cmd = serializedCommandData.DeserializeItem<BaseCommand>();
         if (commandId == 1)
         {
            return cmd as ReserveKeyCommandData ?? new ReserveKeyCommandData();
         }
         else if (commandId == 2)
         {
            return cmd as CancelReservationsCommandData ?? new CancelReservationsCommandData();
         }

         return null;
      }

      public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
      {
         // Both the command and the device's system data must deserialize, or the call throws
         // before anything is logged.
         BaseCommand cmd = serializedCommandData.DeserializeItem<BaseCommand>();
         KeyWatcherSystemData pluginSystemData = deviceInfo.Attributes.DeserializeItem<KeyWatcherSystemData>();

         if (cmd == null)
            throw new Exception("Command was not understood");

         if (pluginSystemData == null)
         {
            throw new Exception("Unable to retrieve plugin system data");
         }

         // Command logging uses the verbosity stored in the device's own settings.
         LoggingOracle logger = new LoggingOracle(IXLAVO.Integriti.Consts.INTEGRATION_LOG_SERVER_NAME, HostInterface, pluginSystemData.DeviceData.LogVerbosity);

         ReserveKeyCommandData res = cmd as ReserveKeyCommandData;
         // The command ID and the runtime type must both match. A mismatch skips this branch and
         // ends in the final return false.
         if (commandId == 1 && res != null)
         {
            // Only creation is gated by ValidForHost; cancellation skips this check.
            if (!pluginSystemData.DeviceData.ValidForHost())
            {
               logger.WriteReview("KeyWatcher Command Script Host Invalid", null, null, Transitions.IntegrationEvent, Levels.Error, DateTimeOffset.Now);

               throw new Exception("KeyWatcher Failed: Connection Configuration Arguments are Invalid for this Centre");
            }

            // The configured site name must be a key in SiteNameToIDMap, which only RefreshDevice
            // fills. A device that was never refreshed cannot run either command.
            if (string.IsNullOrWhiteSpace(pluginSystemData.DeviceData.KeyWatcherSiteName) || !pluginSystemData.SiteNameToIDMap.Keys.Contains(pluginSystemData.DeviceData.KeyWatcherSiteName))
            {
               throw new Exception("KeyWatcher Create Reservation Command Script Site Invalid");
            }
            else if (res.User == null)
            {
               throw new Exception("KeyWatcher Create Reservation Command Script Personnel Invalid");
            }
            else if (res.Key == null)
            {
               throw new Exception("KeyWatcher Create Reservation Command Script KeyName Invalid");
            }
            // Takes the date part of StartDate and the time of day of StartTime. For example, a
            // StartDate at midnight and a StartTime holding 14:30 give that day at 14:30 local
            // time.
            DateTime startDateToSend = res.StartDate.Date + res.StartTime.TimeOfDay;
            DateTime endDateToSend = res.EndDate.Date + res.EndTime.TimeOfDay;
            // The end must be strictly later than now, and the start strictly earlier than the
            // end; equal values are rejected because of the >= tests.
            if (DateTime.Now.CompareTo(endDateToSend) >= 0)
               throw new Exception("KeyWatcher Create Reservation Command Script Parse Dates Error: End Date/Time Must Be In The Future");

            if (startDateToSend.CompareTo(endDateToSend) >= 0)
               throw new Exception("KeyWatcher Create Reservation Command Script Parse Dates Error: End Datetime Must be After StartDateTime");

            // Connection failures inside the helper are returned as false and logged; only the
            // validation failures above throw.
            return Create_Reservation_Command(
                 deviceInfo,
                 res,
                 pluginSystemData,
                 logger
               );
         }

         CancelReservationsCommandData cancel = cmd as CancelReservationsCommandData;
         if (commandId == 2 && cancel != null)
         {
            // Cancelling needs only a valid site and a key; no user or time range is involved.
            if (string.IsNullOrWhiteSpace(pluginSystemData.DeviceData.KeyWatcherSiteName) || !pluginSystemData.SiteNameToIDMap.Keys.Contains(pluginSystemData.DeviceData.KeyWatcherSiteName))
            {
               throw new Exception("KeyWatcher Create Reservation Command Script Site Invalid");
            }
            else if (cancel.Key == null)
            {
               throw new Exception("KeyWatcher Create Reservation Command Script ReservationId Invalid");
            }

            return Cancel_Reservation_Command(
                 deviceInfo,
                 cancel,
                 pluginSystemData,
                 logger
               );
         }
         // Reached for an unknown command ID or a command whose type does not fit its ID.
         return false;
      }

      private bool Create_Reservation_Command(DeviceInfo deviceInfo, ReserveKeyCommandData res, KeyWatcherSystemData pluginSystemData, LoggingOracle logger)
      {
         // Builds a reservation with an attached recurrence and sends it through the running
         // instance's connection to the site named in the device settings.
         KWAdminSite.MW_Reservation reservation = new KWAdminSite.MW_Reservation();
         KWAdminSite.MW_Recurrence recurrence = new KWAdminSite.MW_Recurrence();

         SiteUserDetails user = res.User;
         SiteDetails site = pluginSystemData.SiteNameToIDMap[pluginSystemData.DeviceData.KeyWatcherSiteName];
         KeyDetails key = res.Key;

         // The same local date and time values that InvokeCommand validated are converted to UTC
         // using the machine's local time zone.
         DateTime fromDate = TimeZoneInfo.ConvertTimeToUtc(res.StartDate.Date + res.StartTime.TimeOfDay, TimeZoneInfo.Local);
         DateTime toDate = TimeZoneInfo.ConvertTimeToUtc(res.EndDate.Date + res.EndTime.TimeOfDay, TimeZoneInfo.Local);

         // The recurrence fields are set to fixed values; only the start and end times vary
         // between commands.
         recurrence.mPattern = 2;
         recurrence.mPatternCount = 5;
         recurrence.mSubPattern = 0;
         recurrence.mEndType = 1;
         recurrence.mDOW = 127;
         recurrence.mDayOfMonth = 0;
         recurrence.mStartDateTime = fromDate;
         recurrence.mEndDateTime = toDate;


         reservation.mKeyID = key.ID;
         reservation.mUserID = user.ID;
         reservation.mReservationName = res.Description;
         reservation.mResStartDateTime = fromDate;
         reservation.mResEndDateTime = toDate;
         // Duration is the span between the UTC end and start; for example, 09:00 to 17:00 on the
         // same day gives 8 hours.
         reservation.mDuration = toDate - fromDate;
         reservation.mActive = 0;
         reservation.mDisable = 0;
         reservation.mRecurrence = recurrence;

         // Uses the connection opened by BeginPersistedConnection. A missing or stopped connection
         // makes the command fail with false instead of opening a new one.
         KeyWatcherConnection connection = mDeviceConnections[deviceInfo.ID]?.Connection;
         if (connection == null || !connection.Started)
         {
            logger.WriteReview("KeyWatcher Create Command Script - Failed - Cannot Get Connection To KeyWatcher", null, null, Transitions.IntegrationEvent, Levels.Error, DateTimeOffset.Now);
            return false;
         }
         else if (!connection.AddKeyReservation(site.ID, reservation, logger))
         {
            // A false result from AddKeyReservation is logged with the key, user and site names.
            logger.WriteReview("KeyWatcher Create Command Script - Failed - Failed to Execute Create Reservation Command: "
               + key.Name + " User: " + user.Name + " Site: " + site.Name, null, null, Transitions.IntegrationEvent, Levels.Error, DateTimeOffset.Now);
            return false;
         }

         // Success is logged at the same level as the failures above.
         logger.WriteReview("KeyWatcher Create Command Script - Executed Successfully: "
               + key.Name + " User: " + user.Name, null, null, Transitions.IntegrationEvent, Levels.Error, DateTimeOffset.Now);
         return true;
      }

      private bool Cancel_Reservation_Command(DeviceInfo deviceInfo, CancelReservationsCommandData cancel, KeyWatcherSystemData pluginSystemData, LoggingOracle logger)
      {
         // The site was already confirmed to be in the map by InvokeCommand, so this lookup finds
         // it.
         SiteDetails site = pluginSystemData.SiteNameToIDMap[pluginSystemData.DeviceData.KeyWatcherSiteName];
         KeyDetails key = cancel.Key;
         KeyWatcherConnection connection = mDeviceConnections[deviceInfo.ID]?.Connection;
         if (connection == null || !connection.Started)
         {
            logger.WriteReview("KeyWatcher Create Command Script - Failed - Cannot Get Connection To KeyWatcher", null, null, Transitions.IntegrationEvent, Levels.Error, DateTimeOffset.Now);
            return false;
         }

         // Fetches every reservation at the site and keeps those whose key ID matches. Every
         // reservation on that key is removed, whatever its user or time.
         List<KWAdminSite.MW_DataContractCommon> getReservations = connection.GetListFromSite(site.ID, MW_SiteCollectionTypesEnum.eRESERVATION_COLLECTION, logger);
         List<KWAdminSite.MW_Reservation> reservationsToBeRemoved = new List<KWAdminSite.MW_Reservation>();
         int numberOfCancelled = 0;
         // Each returned element is cast to MW_Reservation as the loop runs.
         foreach (KWAdminSite.MW_Reservation res in getReservations)
         {
            if (res.mKeyID == key.ID)
            {
               reservationsToBeRemoved.Add(res);
            }
         }

         // No match returns false. The message is logged only while the connection is still
         // started.
         if (!reservationsToBeRemoved.Any())
         {
            if (connection.Started)
            {
               logger.WriteReview("KeyWatcher Cancel Reservations Command Script - Failed - No Reservations Found: "
               + key.Name + " Site: " + site.Name, null, null, Transitions.IntegrationEvent, Levels.Error, DateTimeOffset.Now);
            }
            return false;
         }

         foreach (KWAdminSite.MW_Reservation res in reservationsToBeRemoved)
         {
            // Deleting stops if the connection drops partway through; the count includes only
            // successful deletes.
            if (!connection.Started)
            {
               break;
            }

            if (connection.DeleteKeyReservation(site.ID, res.mID, logger))
            {
               numberOfCancelled++;
            }
         }
         // Reports successes against matches; for example, 2 deletes succeeding out of 3 matches
         // logs "Cancelled 2 of 3".
         logger.WriteReview(string.Format("KeyWatcher Cancel Reservations Command Script Executed: Cancelled {0} of {1} Reservations: {2} at {3}",
             numberOfCancelled, reservationsToBeRemoved.Count, key.Name, site.Name), null, null, Transitions.IntegrationEvent, Levels.Error, DateTimeOffset.Now);

         // Returns true once any matching reservation was found, even if some or all deletes
         // failed.
         return true;
      }

      /// <summary>
      /// Reloads the cached site, key and profile maps. It uses its own KeyWatcherConnection rather
      /// than the manager's shared one, and shuts it down on every path after the start attempt.
      /// </summary>
      public void RefreshDevice(DeviceInfo deviceInfo)
      {
         KeyWatcherSystemData pluginSystemData = deviceInfo.Attributes.DeserializeItem<KeyWatcherSystemData>();

         if (pluginSystemData == null)
         {
            throw new Exception("No plugin data available - this is most likely corruption - please delete the device and re-register");
         }

         LoggingOracle logger = new LoggingOracle(IXLAVO.Integriti.Consts.INTEGRATION_LOG_SERVER_NAME, HostInterface, pluginSystemData.DeviceData.LogVerbosity);

         KeyWatcherConnection connection = new KeyWatcherConnection(pluginSystemData.DeviceData, HostInterface);

         bool failedToStart;
         try
         {
            // An exception from Start is logged to the host and rethrown with the exception's
            // message and the inner message.
            failedToStart = !connection.Start();
         }
         catch (Exception e)
         {
            HostInterface.LogMessage(LoggingLevel.Error, String.Format("Connection Script Start Timed Out: Try Exception Error:({0}) Inner Exception:({1})", e.Message, e.InnerException?.Message ?? "No Inner Exception"));
            throw new Exception(String.Format("Connection Script Start Timed Out: Try Exception Error:({0}) Inner Exception:({1})", e.Message, e.InnerException?.Message ?? "No Inner Exception"));
         }

         // A false result from Start shuts the connection down and throws, asking for another
         // refresh.
         if (failedToStart)
         {
            connection.Shutdown();
            HostInterface.LogMessage(LoggingLevel.Error, "Session was Open - opening a new one - Please re-refresh the device again");
            throw new Exception("Session was Open - opening a new one - Please re-refresh the device again");
         }

         try
         {
            // Sites are loaded first because keys and profiles are fetched per site from this map.
            pluginSystemData.SiteNameToIDMap = RetrieveSitesFromKeyWatcher(connection, logger);
         }
         catch (Exception e)
         {
            connection.Shutdown();
            HostInterface.LogMessage(LoggingLevel.Error, String.Format("Cannot get Keywatcher sites in Database: Try Exception Error({0}) Inner Error ({1})", e.Message, e.InnerException?.Message ?? "No Inner Exception"));
            throw new Exception(String.Format("Cannot get Keywatcher sites in Database: Try Exception Error({0}) Inner Error ({1})", e.Message, e.InnerException?.Message ?? "No Inner Exception"));
         }

         // Site details are copied to a list once and shared by both of the following lookups.
         var keywatcherSitesData = pluginSystemData.SiteNameToIDMap.Values.ToList();

         try
         {
            pluginSystemData.SiteKeyMap = RetrieveKeysFromKeyWatcher(keywatcherSitesData, connection, logger);
         }
         catch (Exception e)
         {
            connection.Shutdown();
            HostInterface.LogMessage(LoggingLevel.Error, String.Format("Cannot get keywatcher keys in Database: Try Exception Error({0}) Inner Error ({1})", e.Message, e.InnerException?.Message ?? "No Inner Exception"));
            throw new Exception(String.Format("Cannot get keywatcher keys in Database: Try Exception Error({0}) Inner Error ({1})", e.Message, e.InnerException?.Message ?? "No Inner Exception"));
         }

         try
         {
            pluginSystemData.UserProfileMap = RetrieveProfilesFromKeyWatcher(keywatcherSitesData, connection, logger);
         }
         catch (Exception e)
         {
            connection.Shutdown();
            HostInterface.LogMessage(LoggingLevel.Error, String.Format("Cannot get keywatcher personnel in Database: Try Exception Error({0}) Inner Error ({1})", e.Message, e.InnerException?.Message ?? "No Inner Exception"));
            throw new Exception(String.Format("Cannot get keywatcher personnel in Database: Try Exception Error({0}) Inner Error ({1})", e.Message, e.InnerException?.Message ?? "No Inner Exception"));
         }

         // The attributes are written back only when all three lookups succeed; any failure throws
         // above and leaves the old attributes as they were.
         connection.Shutdown();
         deviceInfo.Attributes = pluginSystemData.SerializeItem<KeyWatcherSystemData>();
      }

      /// <summary>
      /// Builds a map from site name to site details.
      /// </summary>
      private XmlDictionary<string, SiteDetails> RetrieveSitesFromKeyWatcher(KeyWatcherConnection connection, LoggingOracle logger)
      {
         List<KeyWatcherPlugin.KWAdminSys.MW_DataContractCommon> sites = connection.GetListFromSystem(MW_SystemCollectionTypesEnum.eSITE_COLLECTION, logger);

         XmlDictionary<string, SiteDetails> result = new XmlDictionary<string, SiteDetails>();

         foreach (KWAdminSys.MW_Site site in sites)
         {
            SiteDetails details = new SiteDetails(site.mName, site.mID);
            // Sites with an ID of zero or less are left out, so they never appear in the map.
            if (details.ID > 0)
            {
               result.Add(details.Name, details);
            }
         }

         return result;
      }

      /// <summary>
      /// Maps each site ID to that site's keys, fetched with one request per site.
      /// </summary>
      private XmlDictionary<int, List<KeyDetails>> RetrieveKeysFromKeyWatcher(List<SiteDetails> keyWatcherSites, KeyWatcherConnection connection, LoggingOracle logger)
      {
         var result = new XmlDictionary<int, List<KeyDetails>>();

         foreach (var siteDetails in keyWatcherSites)
         {
            List<KeyDetails> tempList = new List<KeyDetails>();

            foreach (KeyWatcherPlugin.KWAdminSite.MW_Key key in connection.GetListFromSite(siteDetails.ID, MW_SiteCollectionTypesEnum.eKEY_COLLECTION, logger))
            {
               tempList.Add(new KeyDetails(key.mKeyName, key.mID));
            }

            // A site with no keys maps to null rather than an empty list, so readers must check
            // for null.
            result.Add(siteDetails.ID, tempList.Any() ? tempList : null);
         }

         return result;
      }

      /// <summary>
      /// Same per-site pattern as the key lookup, reading profile names and IDs; a site with no
      /// profiles also maps to null.
      /// </summary>
      private XmlDictionary<int, List<ProfileDetails>> RetrieveProfilesFromKeyWatcher(List<SiteDetails> keyWatcherSites, KeyWatcherConnection connection, LoggingOracle logger)
      {
         var result = new XmlDictionary<int, List<ProfileDetails>>();

         foreach (var siteDetails in keyWatcherSites)
         {
            List<ProfileDetails> tempList = new List<ProfileDetails>();

            foreach (KeyWatcherPlugin.KWAdminSite.MW_Profile key in connection.GetListFromSite(siteDetails.ID, MW_SiteCollectionTypesEnum.ePROFILE_COLLECTION, logger))
            {
               tempList.Add(new ProfileDetails(key.mName, key.mID));
            }

            result.Add(siteDetails.ID, tempList.Any() ? tempList : null);
         }

         return result;
      }

      public List<Transitions> GetSupportedTransitions()
      {
         List<Transitions> result = new List<Transitions>();

         // Starts from the host's default generic integration transitions and then appends the
         // locker-specific ones.
         result.AddRange(TransitionHelpers.GetDefaultGenericIntegrationTransitions());

         result.Add(Transitions.IntegrationEvent);
         result.Add(Transitions.IntegrationEvent);
         result.Add(Transitions.IntegrationEvent);
         result.Add(Transitions.IntegrationEvent);
         result.Add(Transitions.KeylockerDoorOpenEvent);
         result.Add(Transitions.KeylockerDoorOpenAlarm);
         result.Add(Transitions.KeylockerDoorClose);
         result.Add(Transitions.KeylockerKeyRemovedEvent);
         result.Add(Transitions.KeylockerKeyRemovedAlarm);
         result.Add(Transitions.KeylockerKeyReturnedEvent);


         return result;
      }

      public List<Transitions> GetEnabledTransitions(DeviceInfo device)
      {
         // Returns null and names no enabled transitions.
         return null;
      }

      public ProcessorType GetTargetProcessorType()
      {
         return ProcessorType.Mixed;
      }

      /// <summary>
      /// Holds the separate states of the session, event log monitor and user monitor for one
      /// device. Every setter sends one combined state and message to the host.
      /// </summary>
      public class ConnectionStatus
      {
         private Guid mDeviceId;

         private DeviceState mSessionState;
         private DeviceState mEventLogState;
         private string mEventLogStatusMessage;
         private DeviceState mUserMonitorState;
         private string mUserMonitorStatusMessage;
         private string mSessionStatusMessage;

         public ConnectionStatus(Guid deviceId)
         {
            this.mDeviceId = deviceId;

            // Every part starts at NA; the messages start as null and so show as the state names
            // until set.
            mSessionState = DeviceState.NA;
            mEventLogState = DeviceState.NA;
            mUserMonitorState = DeviceState.NA;
         }

         public void OnSessionStateChange(object sender, EventArgs e)
         {
            SetSessionState();
         }

         public void SetSessionState()
         {
            // Reads the connection through the static map, so the device's entry must be present
            // and its Connection set when this runs.
            KeyWatcherConnection connection = mDeviceConnections[this.mDeviceId].Connection;
            this.mSessionState = connection.State;
            this.mSessionStatusMessage = connection.StatusMessage;
            UpdateOverallStatus();
         }

         public void SetEventLogState(DeviceState state, string message)
         {
            this.mEventLogState = state;
            this.mEventLogStatusMessage = message;
            UpdateOverallStatus();
         }

         public void SetUserMonitorState(DeviceState state, string message)
         {
            this.mUserMonitorState = state;
            this.mUserMonitorStatusMessage = message;
            UpdateOverallStatus();
         }

         private void UpdateOverallStatus()
         {
            // The overall state is OK only when the session is OK; any other session state is
            // reported as NA, and the sub-states are then left out. For example, session OK with
            // no message and an event log message "Running" gives "Status: OK|Event Log State:
            // Running|User Monitor State: NA".
            DeviceState overallState = mSessionState == DeviceState.OK ? DeviceState.OK : DeviceState.NA;
            String overallMessage = "Status: " + (string.IsNullOrEmpty(this.mSessionStatusMessage) ? mSessionState.ToString() : this.mSessionStatusMessage);

            if (overallState == DeviceState.OK)
            {
               overallMessage += "|Event Log State: " + (string.IsNullOrEmpty(this.mEventLogStatusMessage) ? mEventLogState.ToString() : this.mEventLogStatusMessage);
               overallMessage += "|User Monitor State: " + (string.IsNullOrWhiteSpace(this.mUserMonitorStatusMessage) ? mUserMonitorState.ToString() : this.mUserMonitorStatusMessage);
            }

            HostInterface.NotifyState(mDeviceId, overallState, overallMessage);
         }
      }

      /// <summary>
      /// Holds one device's running parts: the connection, the optional monitors, status tracking
      /// and the logger. AssignDeviceIntegritiAPI creates it, BeginPersistedConnection starts it,
      /// and StopPersistedConnection shuts it down.
      /// </summary>
      public class KeyWatcherInstance
      {
         private KeyWatcherConnection mConnection;
         private KeyWatcherEventLogMonitor mEventLogMonitor;
         private KeyWatcherUserMonitor mUserMonitor;
         private DeviceInfo mDevice;
         private IApi mIntegritiApi;
         private ConnectionStatus mStatus;
         private LoggingOracle mLogger;

         public KeyWatcherInstance(DeviceInfo device, IApi iApi)
         {
            Device = device;
            // Status is created here so it exists before Start subscribes its handler to the
            // connection.
            Status = new ConnectionStatus(device.ID);
            IntegritiApi = iApi;
         }

         public KeyWatcherConnection Connection
         {
            get { return mConnection; }
            set { mConnection = value; }
         }

         public KeyWatcherEventLogMonitor EventLogMonitor
         {
            get { return mEventLogMonitor; }
            set { mEventLogMonitor = value; }
         }

         public KeyWatcherUserMonitor UserMonitor
         {
            get { return mUserMonitor; }
            set { mUserMonitor = value; }
         }

         public DeviceInfo Device
         {
            get { return mDevice; }
            set { mDevice = value; }
         }

         public IApi IntegritiApi
         {
            get { return mIntegritiApi; }
            set { mIntegritiApi = value; }
         }

         public ConnectionStatus Status
         {
            get { return mStatus; }
            set { mStatus = value; }
         }

         public LoggingOracle LogOracle
         {
            get { return mLogger; }
            set { mLogger = value; }
         }

         public bool Start()
         {
            // Reports OK with a provisioning message before any setup runs; later failures replace
            // this state.
            HostInterface.NotifyState(Device.ID, DeviceState.OK, "Device Instance Provisioning");

            try
            {
               // The attributes are read again here, so settings saved after assignment are used.
               KeyWatcherSystemData systemData = Device.Attributes.DeserializeItem<KeyWatcherSystemData>();
               KeyWatcherConnectionDetails connectionDetails = systemData.DeviceData;

               LogOracle = new LoggingOracle(IXLAVO.Integriti.Consts.INTEGRATION_LOG_SERVER_NAME, HostInterface, connectionDetails.LogVerbosity);

               // The connection manager is created on the first Start. GetConnection and, in
               // Shutdown, RemoveConnection are both called with the device data and device ID.
               if (KeyWatcherConnectionManager.Instance == null)
               {
                  KeyWatcherConnectionManager.Initialise(new KeyWatcherConnectionManager(HostInterface));
               }

               Connection = KeyWatcherConnectionManager.Instance.GetConnection(systemData.DeviceData, Device.ID);
               // Until the monitors run, a disconnect is reported to the host as NA.
               Connection.OnDisconnect += OnSessionStateChange;

               Connection.StatusUpdated += Status.OnSessionStateChange;

               // Pushes the current session state to the host right away instead of waiting for
               // the first status event.
               Status.SetSessionState();

               // A connection that did not start is logged, reported as NA and released through
               // Shutdown.
               if (Connection.Started == false)
               {
                  IntegritiApi.LogError(String.Format("KeyWatcher Failed to Connect: {1}/{0}", connectionDetails.Address, Device.ToString()));
                  HostInterface.NotifyState(Device.ID, DeviceState.NA, "Failed to initialise keywatcher connection, see error event log message");

                  Shutdown();
                  return false;
               }


               // The user monitor is created only when ValidForHost is true. The static
               // CentreConnection is created once by the first instance that reaches this point
               // and is then shared.
               if (connectionDetails.ValidForHost())
               {
                  if (KeyWatcherUserMonitor.CentreConnection == null)
                  {
                     KeyWatcherUserMonitor.CentreConnection = KeyWatcherUserMonitor.CreateCentreConnection(IntegritiApi, HostInterface, connectionDetails, Device.ID);
                  }

                  UserMonitor = new KeyWatcherUserMonitor(Device, systemData, IntegritiApi, HostInterface, Status, LogOracle);
               }


               // The event log monitor is optional and receives UserMonitor, which is null when
               // the check above failed.
               if (connectionDetails.MonitorEvents)
               {
                  EventLogMonitor = new KeyWatcherEventLogMonitor(IntegritiApi, Device, systemData, HostInterface, Status, LogOracle, UserMonitor);
               }

               return true;
            }
            catch (Exception e)
            {
               // Any exception during start-up is logged with its stack trace, and the parts built
               // so far are released.
               IntegritiApi.LogError(String.Format("Keywatcher Integration Error: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
               Shutdown();
               return false;

            }
         }

         private void OnSessionStateChange(object sender, EventArgs e)
         {
            HostInterface.NotifyState(Device.ID, DeviceState.NA, "Device connection state changed before eventlog initialised");
         }

         /// <summary>
         /// Releases the user monitor, then the event log monitor, then the connection. Each one is
         /// checked and set to null, so this works after a partial Start and a second call does
         /// nothing more.
         /// </summary>
         public void Shutdown()
         {
            if (UserMonitor != null)
            {
               UserMonitor.StopDataSync();
               UserMonitor = null;
            }

            if (EventLogMonitor != null)
            {
               EventLogMonitor.Shutdown();
               EventLogMonitor = null;
            }

            if (Connection != null)
            {
               // The stored device data is read again to pass to RemoveConnection.
               KeyWatcherSystemData systemData = Device.Attributes.DeserializeItem<KeyWatcherSystemData>();
               // Detaches the same two handlers that Start attached, before the connection is
               // handed back to the manager.
               Connection.OnDisconnect -= OnSessionStateChange;
               Connection.StatusUpdated -= Status.OnSessionStateChange;
               KeyWatcherConnectionManager.Instance.RemoveConnection(systemData.DeviceData, Device.ID);

               Connection = null;
            }
         }
      }
   }
}
