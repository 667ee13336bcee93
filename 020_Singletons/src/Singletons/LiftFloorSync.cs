/*
 * Brings the Integriti configuration in line with the lift controller each time Run is called. Run
 * opens one authenticated session and loads the communication service object and the site keyword
 * with ID 1. It then finds or creates the controller record for this machine, republishing status
 * when that record changes. Next it runs the sync steps in a fixed order on the shared session and
 * ends by making sure a door type carrying the custom field exists. Any failure is logged rather
 * than thrown.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using System;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Logging;
using IXLAVO.Integriti.DbObjects.Controllers;

namespace Singletons
{
    public partial class LiftFloorSync
    {
        private readonly DatabaseManager configuration;
        private readonly SchindlerLiftService controller;
        /// <summary>
        /// Public and mutable; Run reads it on every call to look up the communication service, so
        /// changing it redirects later runs.
        /// </summary>
        public Guid CommunicationServiceId;
        private readonly ILiftAccessService elevatorClient;
        /// <summary>
        /// Evaluated once when the type initialises, and used both as the door type name and as
        /// that door type's custom field value.
        /// </summary>
        public static readonly string CustomFieldName = ResourceStrings.FromMilliseconds(212617);

        public LiftFloorSync(Guid comsvrId, DatabaseManager sessionSource, ILiftAccessService commSvrHelpers, SchindlerLiftService commChannel)
        {
            configuration = sessionSource;
            controller = commChannel;
            CommunicationServiceId = comsvrId;
            elevatorClient = commSvrHelpers;

        }

        public void Run()
        {
            try
            {
                // The using block disposes the session on every early return as well as on
                // success.
                using (var session = SessionFactory.GetNewAuthenticatedSession(configuration))
                {
                    var commSvr = session.GetObject<CommunicationService>(CommunicationServiceId);
                    if (commSvr == null)
                    {
                        SafeLog.Log(IXLAVO.Logging.LogLevel.DEBUG, "Schindler Platform", "Failed to get Communication Server root object");
                        return;
                    }

                    // Site keyword ID 1 is fixed here; if it is absent, no sync step runs.
                    var site = session.GetObject<SiteKeyword>(1);
                    if (site == null)
                    {
                        SafeLog.Log(IXLAVO.Logging.LogLevel.ERROR, "Schindler Platform", "Failed to get Site Object (Default primary object)");
                        return;
                    }

                    // The ?. passes null when no status data exists. The out flag reports whether
                    // the controller record differs from the one the status data held.
                    var schindlerService = LiftFloorRepository.GetOrCreateController(session, MachineSettings.MachineId, controller._schindlerStatusData?.SchindlerControllerId, out var settingsChanged);
                    if (schindlerService == null)
                    {
                        SafeLog.Log(IXLAVO.Logging.LogLevel.DEBUG, "Schindler Platform", "No linked communication channel");
                        return;
                    }

                    // Writing the new ID back and publishing means the next Run passes this ID
                    // instead of the old one.
                    if (settingsChanged && schindlerService != null)
                    {
                        controller._schindlerStatusData.SchindlerControllerId = schindlerService.ID;
                        controller.PublishStatus();
                    }

                    // All steps share the session and run in this order; an exception in one skips
                    // the rest and lands in the outer catch.
                    SyncFloors(session, schindlerService, commSvr, site);
                    SyncLiftFloorLists(session, schindlerService, site);
                    SyncAccessTemplates(session, site);
                    SyncLiftFloors(session, schindlerService, site);
                    SyncSchindlerLifts(session, schindlerService, commSvr, site);
                    SyncControllerLifts(session, schindlerService, commSvr, site);
                    EnsureDoorTypeField(session);

                    SafeLog.Log(IXLAVO.Logging.LogLevel.DEBUG, "Schindler Platform", "Final Integriti server config");


                }
            }
            catch (Exception ex)
            {
                SafeLog.Log(IXLAVO.Logging.LogLevel.ERROR, "Schindler Platform", ex, ResourceStrings.FromMilliseconds(204344));

            }
        }
        /// <summary>
        /// Creates the door type at most once: it returns early if the custom field definition is
        /// missing or a door type with this name already exists.
        /// </summary>
        private void EnsureDoorTypeField(ISession session)
        {
            try
            {
                var customFieldDefinition = session.CreateQuery<CustomFieldDefinition>().ByName(string.Concat(ResourceStrings.FromMilliseconds(187320), ResourceStrings.FromMilliseconds(187709))).FirstOrDefault();
                if (customFieldDefinition == null)
                {
                    SafeLog.Log(IXLAVO.Logging.LogLevel.DEBUG, "Schindler Platform", ResourceStrings.FromMilliseconds(204427));
                    return;
                }

                // Loads every door type and compares names in memory; a match means an earlier run
                // already created it.
                if (session.CreateQuery<DoorType>().ToList().Any(x => x.Name == CustomFieldName))
                {
                    SafeLog.Log(IXLAVO.Logging.LogLevel.TRACE, "Schindler Platform", ResourceStrings.FromMilliseconds(204554) + CustomFieldName + ResourceStrings.FromMilliseconds(204573));
                    return;
                }

                // The ID comes from the allocator, which is given 0 and the DoorType type, and is
                // cast to int before use.
                int doorTypeId = (int)ControllerIdAllocator.FindAllocatedId(session, 0, typeof(DoorType));
                var doorType = new DoorType
                {
                    Name = CustomFieldName,
                    EntryCredentialMode = CredentialModes.CardOnly,
                    ID = doorTypeId
                };
                // The custom field value is set before Save so it is stored together with the new
                // door type.
                doorType.CustomFieldAccessor.SetValue(customFieldDefinition.ID, CustomFieldName, FieldType.String);
                session.Save(doorType);
            }
            catch (Exception ex)
            {
                // Errors are caught here, so a failure in this step is logged without reaching
                // Run's catch.
                SafeLog.Log(IXLAVO.Logging.LogLevel.ERROR, "Schindler Platform", ex, ResourceStrings.FromMilliseconds(204666));
            }
        }
    }
}
