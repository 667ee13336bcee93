/*
 * Turns a standard integration door action into a Salto online door-action request and sends it
 * over the given instance's connection. InvokeAction first maps the action with
 * GetSaltoDoorActionFromStandardAction. It then builds an XML entity list from the instance's door
 * entity map and sends the request. A request-level error throws. Doors that opened successfully
 * are passed to ApplyAuditEntries. Per-door failures are logged and give the caller a nonzero
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SaltoPlugin
{
    public static partial class SaltoControllerActionInvoker
    {
        /// <summary>
        /// The Description labels are used for log and error text. The Salto function name comes
        /// from the member name, not the label: EmergencyOpen gives
        /// "Online.DoorAction.EmergencyOpen".
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Sentinels.DescriptionEnumConverter))]
        public enum SaltoDoorAction
        {
            [Sentinels.Description("Open Door")]
            Open = 0,

            [Sentinels.Description("Start Office Mode")]
            StartOfficeMode = 1,

            [Sentinels.Description("End Office Mode")]
            EndOfficeMode = 2,

            [Sentinels.Description("Emergency Open")]
            EmergencyOpen = 3,

            [Sentinels.Description("Emergency Close")]
            EmergencyClose = 4,

            [Sentinels.Description("End Of Emergency")]
            EndOfEmergency = 5,

            [Sentinels.Description("Toggle Office Mode")]
            ToggleOfficeMode = 6
        }

        public static int InvokeAction(DeviceInfo device, IntegratedDeviceControllerAction action, SaltoPersistedConnection.SaltoInstance instance)
        {
            // A null action, or one that is not a door action, makes the cast yield null, so the
            // call throws instead of sending anything.
            var doorAction = action as IntegratedDeviceControllerDoorAction;
            if (doorAction == null)
            {
                throw new Exception("Requested action is not a door action");
            }

            // A positive DoorActionLength separates a timed open from an open-ended one.
            // ExitRequired with 5 seconds becomes Open; with 0 seconds it becomes StartOfficeMode.
            var actionType = GetSaltoDoorActionFromStandardAction(doorAction.Action, doorAction.DoorActionLength.TotalSeconds > 0);

            // This door map, keyed by device id, translates device ids into Salto door ids here.
            // It is used again below to name doors that failed.
            var entities = instance.EntityManager.GetSaltoEntityMap(typeof(Door));

            var entitiesXml = new XElement("EntityList");

            foreach (var entityId in doorAction.DeviceIds)
            {
                // Only devices whose partition or controller id matches this action's controller
                // are sent. Ids from other controllers, or ids missing from the map, are skipped
                // without notice, so the list may hold fewer entities than DeviceIds, or none at
                // all.
                if (NaturalKey.GetPartitionOrControllerID(entityId) == doorAction.DeviceController.DeviceController.Id)
                {
                    SaltoEntity saltoEntity;
                    if (entities.TryGetValue(entityId, out saltoEntity))
                    {
                        entitiesXml.Add(new XElement("Entity",
                            saltoEntity.EntityID.GetID(SaltoEntityType.Door)));
                    }
                }
            }


            // The logged count is the full DeviceIds count, taken before the controller and map
            // filtering above.
            instance.LoggingOracle.WriteToLog(LogLevel.Trace, string.Format("Frm: Invoking action {0} for saltoType {1} with entity count {2}",
                device, actionType.ToDescriptionString(), doorAction?.DeviceIds.Count ?? 0));

            var request = new XElement("Request", new[]
            {
                new XElement("Function", string.Format("Online.DoorAction.{0}", actionType)),
                new XElement("Parameters", entitiesXml)
            });

            var resp = instance.Connection.SendSaltoGenericRequest<SaltoOnlineDoorActionResultList>(request);

            // This branch covers only a failure of the request as a whole. Errors for individual
            // doors arrive in ResultList with a nonzero ErrorCode and are handled below.
            if (resp.HasException)
            {
                throw new Exception("Salto command request for " + actionType.ToDescriptionString() + " responded with an error: " +
                                    resp.Exception.Message + " - " + resp.Exception.Code);
            }
            
            // Only results with ErrorCode 0 count as successes. Their door ids reach
            // ApplyAuditEntries only for Open; no other action records anything here.
            var results = resp.Params.ResultList.Where(dar => dar.ErrorCode == 0);
            if (results.Any() && actionType == SaltoDoorAction.Open)
            {
                SetDeviceCommandRequestingExitToTrue(device, results.Select(dar => dar.DoorID));
            }

            var failedEntities = resp.Params.ResultList.Where(dar => dar.ErrorCode != 0);

            // Returns 0 when no result carries an error, which includes an empty ResultList.
            if (!failedEntities.Any())
            {
                return 0;
            }

            var failedEntityResponse = new StringBuilder();
            failedEntityResponse.Append("Failed to invoke action " + actionType.ToDescriptionString() + " on the following entity(s):\n");

            foreach (var failedEntity in failedEntities)
            {
                // A failed DoorID is traced back by comparing it with each mapped entity's
                // door-typed ID. When nothing matches, FirstOrDefault yields a default pair whose
                // Value is null, which selects the "Unknown entity" text.
                var matchedEntity = entities.Where(e => e.Value.EntityID.GetID(SaltoEntityType.Door) == failedEntity.DoorID).FirstOrDefault();
                var entityString = matchedEntity.Value == null
                    ? string.Format("Unknown entity with id '{0}'", failedEntity.DoorID)
                    : "'" + matchedEntity.Value.ToString() + "'";

                failedEntityResponse.Append(string.Format("{0}: {1}\n", entityString, failedEntity.ErrorCode, failedEntity.ErrorMessage));
            }

            instance.LoggingOracle.WriteToLog(LogLevel.Error, string.Format("Frm: Action {0} failed on the following entities: {1}", actionType, failedEntityResponse));

            // Returns 4 when at least one door failed; the per-door details go only to the error
            // log, not to the caller.
            return 4;
        }

        private static void SetDeviceCommandRequestingExitToTrue(DeviceInfo device, IEnumerable<string> doorIds)
        {
            SaltoPersistedConnection.ApplyAuditEntries(device, doorIds);
        }

        /// <summary>
        /// Only the five standard action types listed here are translated. Any other value reaches
        /// the throw after the switch.
        /// </summary>
        private static SaltoDoorAction GetSaltoDoorActionFromStandardAction(IntegratedDeviceControllerActionType action, bool isLengthOfDoorActionSpecified)
        {
            switch (action)
            {
                case IntegratedDeviceControllerActionType.ExitNotRequired:
                    return SaltoDoorAction.EndOfficeMode;
                case IntegratedDeviceControllerActionType.ExitRequired:
                    return isLengthOfDoorActionSpecified ? SaltoDoorAction.Open : SaltoDoorAction.StartOfficeMode;
                case IntegratedDeviceControllerActionType.SoftLockdown:
                    return SaltoDoorAction.EmergencyClose;
                case IntegratedDeviceControllerActionType.Unlock:
                    return SaltoDoorAction.EmergencyOpen;
                case IntegratedDeviceControllerActionType.ArmisticeOff:
                    return SaltoDoorAction.EndOfEmergency;
            }

            throw new Exception("Couldnt translate to salto door action from standard action: " + action.ToDescriptionString());
        }
    }
}
