/*
 * Pulls entities from a Salto system into Integriti for one persisted connection instance. Each
 * public Perform*Import method reports the interface as Importing and opens a single API session
 * that all of its Import* steps share. In a finally block it then switches the device's event
 * handlers off and reports the interface Online, even when a step throws. The full import runs the
 * card template, controller lookup, timezone tables, timed periods, doors, zones, groups and users
 * in that fixed order. The class also holds lists of custom field key identifiers, a helper that
 * deletes definitions by key, and a check of the instance configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Headless.Controllers;
using IXLAVO.Integriti.Integration.Interface.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;
using JetBrains.Annotations;
using NotNull = JetBrains.Annotations.NotNullAttribute;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects.Tenants;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects.Cards;
using Guid = System.Guid;

namespace SaltoPlugin
{
    /// <summary>
    /// The class which can pull entities from the Salto system
    /// </summary>
    public static partial class SaltoEntityImporter
    {
        /// <summary>
        /// Key identifiers of door-related custom fields, matched against
        /// CustomFieldDefinition.KeyIdentifier.
        /// </summary>
        private static readonly List<string> DoorFieldNames = new List<string>
        {
            "Salto_Access_Group_Id", "Salto_Enabled", "Salto_Time_Profile", "Salto_Timetable_Id",
            "Salto_Time_Profile", "Salto_Is_Mobile_Credential_Device", "Salto_Smart_Phone", "Salto_App_Version"
        };
        /// <summary>
        /// Key identifiers of user-related custom fields, in the same form as DoorFieldNames.
        /// </summary>
        private static readonly List<string> UserFieldNames = new List<string>
        {
            "Salto_Access_Group_Name", "Salto_User_Interface_Version", "Salto_Mobile_VirtualKey_Version",
            "Salto_Subscription_Code", "Salto_Subscription_ID", "Salto_Subscription_Issued",
            "Salto_Subscription_Expiration"
        };

        /// <summary>
        /// Method to delete unnecessary custom fields
        /// </summary>
        private static void DeleteCustomFieldDefinitions(IXLAVO.Integriti.Common.IApiSession session, List<string> bindToTypes)
        {
            // Each entry is looked up separately, so an empty list deletes nothing and one entry
            // removes at most one definition.
            foreach (var type in bindToTypes)
            {
                // Matching is on KeyIdentifier alone, whatever EntityTypeName the definition has;
                // if several share a key, only the first returned is deleted.
                var foundCustomField = session.Query<CustomFieldDefinition>().FirstOrDefault(a => a.KeyIdentifier == type);

                // A key with no definition is skipped silently rather than treated as an error.
                if (foundCustomField != null)
                {
                    // Delete the custom field if found
                    session.Delete(foundCustomField);
                }
            }
        }

        /// <summary>
        /// Imports only doors. The Salto controller is looked up first because ImportDoors takes it
        /// as an argument.
        /// </summary>
        public static void PerformDoorImport([NotNull] SaltoPersistedConnection.SaltoInstance instance)
        {
            // Check and update the interface state
            InterfaceHealthUpdater.LogAndUpdateInterfaceState(
                LoggerProvider.GetLoggerFromClassName(typeof(SaltoEntityImporter).Name),
                InstanceStateHelper.GetInstanceState(instance),
                InterfaceTypes.DeviceState.Importing,
                "Importing Links for interface");

            // The finally block below runs even if the controller lookup or the door import
            // throws, so the interface never stays in the Importing state.
            try
            {
                using (var session = instance.IntegritiApi.CreateSession())
                {
                        var saltoController = FindController(instance, session);
                        ImportDoors(instance, session, saltoController);

                }
            }
            finally
            {
                // Event handlers are switched off here although this method never switches them
                // on, so they always end off after a door import.
                InitialiseInstance.SwitchEventHandlers(false, instance.Device);
                // Finished importing.....tell the interface engine we are now online
                InterfaceHealthUpdater.LogAndUpdateInterfaceState(
                    LoggerProvider.GetLoggerFromClassName(typeof(SaltoEntityImporter).Name),
                    InstanceStateHelper.GetInstanceState(instance),
                    InterfaceTypes.DeviceState.Online, "");
            }
        }

        #region importing entities

        /// <summary>
        /// Imports the device card template and then the users, inside one session and with the
        /// same state reporting as the door import.
        /// </summary>
        public static void PerformUserImport([NotNull] SaltoPersistedConnection.SaltoInstance instance)
        {
            // Check and update the interface state
            InterfaceHealthUpdater.LogAndUpdateInterfaceState(
                LoggerProvider.GetLoggerFromClassName(typeof(SaltoEntityImporter).Name),
                InstanceStateHelper.GetInstanceState(instance),
                InterfaceTypes.DeviceState.Importing,
                "Importing Links for interface");

            try
            {
                using (var session = instance.IntegritiApi.CreateSession())
                {
                    // The card template is imported before ImportUsers, inside the same session.
                    ImportDeviceCardTemplate(instance, session);

                    ImportUsers(instance, session);
                }
            }
            finally
            {
                InitialiseInstance.SwitchEventHandlers(false, instance.Device);
                // Finished importing.....tell the interface engine we are now online
                InterfaceHealthUpdater.LogAndUpdateInterfaceState(
                    LoggerProvider.GetLoggerFromClassName(typeof(SaltoEntityImporter).Name),
                    InstanceStateHelper.GetInstanceState(instance),
                    InterfaceTypes.DeviceState.Online, "");
            }
        }

        #region ico_interface_framework_triggered_methods_(do_not_change)

        /// <summary>
        /// The checks run in the order written, and the first one that fails throws with its own
        /// message.
        /// </summary>
        private static void ValidateInstance(SaltoPersistedConnection.SaltoInstance instance, IXLAVO.Integriti.Common.IApiSession session)
        {
            //make sure the plugin is present
            if (session.GetObject<IntegratedSystem>(instance.Device.ID) == null)
            {
                throw new Exception("The Interface is not linked to a Salto Integration");
            }

            //make sure the default guid is not being used
            if (instance.Device.ID == Guid.Empty)
            {
                throw new Exception("This Interface does not contain a valid Salto Instance. " +
                                    "You will need to remove this interface and recreate a new one. " +
                                    "If this problem persists, please remove and re-add the interface");
            }

            //make sure the user has entered a shared secret, otherwise Salto will fail!
            if (string.IsNullOrWhiteSpace(instance.DeviceData.Password))
            {
                // The password is used as the shared secret, and a value of only whitespace is
                // rejected the same way as null or empty.
                throw new Exception("Shared secret cannot be of zero characters, Salto will not accept this!");
            }
            // A definition passes only if its KeyIdentifier equals the configured mobile field key
            // name and its EntityTypeName is exactly "User"; a matching key bound to another
            // entity type does not count.
            var customFieldDefinitions =
                session.Query<CustomFieldDefinition>().FirstOrDefault(a => a.KeyIdentifier == instance.DeviceData.CurrentMobileCustomFieldKeyName && a.EntityTypeName == "User");
            if (customFieldDefinitions == null)
            {
                // Thrown whenever no such definition exists, including when a key name is set but
                // matches nothing.
                throw new Exception(
                    "The 'Salto Mobile Identifier' is empty.  Please configure the value and try this step again.");
            }
        }

        #endregion

        /// <summary>
        /// This method is used to trigger a full import of all Integriti entities
        /// </summary>
        /// <param name="instance"></param>
        public static void PerformFullImport([NotNull] SaltoPersistedConnection.SaltoInstance instance)
        {
            // Check and update the interface state
            InterfaceHealthUpdater.LogAndUpdateInterfaceState(
                LoggerProvider.GetLoggerFromClassName(typeof(SaltoEntityImporter).Name),
                InstanceStateHelper.GetInstanceState(instance),
                InterfaceTypes.DeviceState.Importing,
                "Importing Links for interface");

            try
            {
                using (var session = instance.IntegritiApi.CreateSession())
                {
                    ImportDeviceCardTemplate(instance, session);
                    // The controller is looked up once and then passed to ImportDoors further
                    // down.
                    var saltoController = FindController(instance, session);

                    // When ImportAreas is false, event handlers are switched on for the rest of
                    // this import; the finally block switches them off again in both cases.
                    if (!instance.DeviceData.ImportAreas)
                    {
                        InitialiseInstance.SwitchEventHandlers(true, instance.Device);
                    }

                    // The remaining imports run in this fixed order, all sharing the one session
                    // opened above.
                    ImportTimezoneTables(instance, session);
                    ImportTimedPeriods(instance, session);
                    ImportDoors(instance, session, saltoController);
                    ImportZones(instance, session);
                    ImportGroups(instance, session);
                    ImportUsers(instance, session);

                }
            }
            finally
            {
                // Runs whether the import finished or threw: handlers end off and the interface is
                // reported Online with an empty message.
                InitialiseInstance.SwitchEventHandlers(false, instance.Device);
                // Finished importing.....tell the interface engine we are now online
                InterfaceHealthUpdater.LogAndUpdateInterfaceState(
                    LoggerProvider.GetLoggerFromClassName(typeof(SaltoEntityImporter).Name),
                    InstanceStateHelper.GetInstanceState(instance),
                    InterfaceTypes.DeviceState.Online, "");
            }
        }

        #endregion
    }
}
