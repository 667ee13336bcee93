/*
 * Builds the Salto XML for Integriti time periods, sends queued Salto requests and turns the
 * replies into sync results. The two Append methods look up the Salto ID in the entity state map,
 * fall back to the change's third-party ID, and add a name plus up to eight day-masked periods to
 * a caller-supplied statement. ProcessEntitySync sends each request in order and updates the
 * shared entity state map on success. It also reports every outcome through EnqueueSyncStatus.
 * QueueTimePeriodChange filters changes by entity type before queuing them with the period data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;

using LogLevel = IXLAVO.Logging.LogLevel;
namespace SaltoPlugin
{
    public partial class SaltoEntityManager : CustomFieldManager
    {
        /// <summary>
        /// Returns false, leaving addStatement untouched, when no Salto ID comes from either the
        /// state map or the change; the caller should not send the statement then.
        /// </summary>
        private bool AppendTimezoneTable(TimePeriod period, XElement addStatement, EntityChange change)
        {
            var elements = period.Periods;

            string saltoId = GetEntityValue(period, SaltoEntityType.TimezoneTable);
            if (string.IsNullOrWhiteSpace(saltoId))
                saltoId = change?.ThirdPartyId;
            if (string.IsNullOrWhiteSpace(saltoId))
            {
                logger.WriteToLog(LogLevel.Error,
                    "Attempted to sync time period " + period.Name + " but no Salto ID could be found!");
                return false;
            }

            addStatement.Add(
                new XElement("PO_TimezoneNo", saltoId),
                new XElement("Name", TrimNameString(period.Name, 32)));

            var nightPeriods = new XElement("NIGHTPERIODS");
            // Numbering starts at 1, and at most eight periods are written: the ninth item raises
            // i to 9 and ends the loop, so any further periods are dropped.
            int i = 0;
            foreach (var item in elements)
            {
                i++;
                if (i > 8) break;
                // Each weekday flag is written as 1 or 0, so a period active Monday to Friday
                // gives Mon through Fri as 1 and Sat and Sun as 0.
                nightPeriods.Add(new XElement("NIGHTPERIOD",
                    new XElement("PerNo", i),
                    new XElement("StartTime", item.StartTime.ToString()),
                    new XElement("EndTime", item.EndTime.ToString()),
                    new XElement("Mon", item.Monday ? 1 : 0),
                    new XElement("Tue", item.Tuesday ? 1 : 0),
                    new XElement("Wed", item.Wednesday ? 1 : 0),
                    new XElement("Thu", item.Thursday ? 1 : 0),
                    new XElement("Fri", item.Friday ? 1 : 0),
                    new XElement("Sat", item.Saturday ? 1 : 0),
                    new XElement("Sun", item.Sunday ? 1 : 0)
                ));
            }

            addStatement.Add(nightPeriods);
            return true;
        }

        /// <summary>
        /// Same rules as AppendTimezoneTable, but it uses the TimedPeriodTable ID and the
        /// PO_TimedPeriodNo and TIMEDPERIOD element names.
        /// </summary>
        private bool AppendTimedPeriodTable(TimePeriod period, XElement addStatement, EntityChange change)
        {
            var elements = period.Periods;

            string saltoId = GetEntityValue(period, SaltoEntityType.TimedPeriodTable);
            if (string.IsNullOrWhiteSpace(saltoId))
                saltoId = change?.ThirdPartyId;
            if (string.IsNullOrWhiteSpace(saltoId))
            {
                logger.WriteToLog(LogLevel.Error,
                    "Attempted to sync time period " + period.Name + " but no Salto ID could be found!");
                return false;
            }

            addStatement.Add(
                new XElement("PO_TimedPeriodNo", saltoId),
                new XElement("Name", TrimNameString(period.Name, 32)));

            var nightPeriods = new XElement("TIMEDPERIODS");
            int i = 0;
            foreach (var item in elements)
            {
                i++;
                if (i > 8) break;
                nightPeriods.Add(new XElement("TIMEDPERIOD",
                    new XElement("PerNo", i),
                    new XElement("StartTime", item.StartTime.ToString()),
                    new XElement("EndTime", item.EndTime.ToString()),
                    new XElement("Mon", item.Monday ? 1 : 0),
                    new XElement("Tue", item.Tuesday ? 1 : 0),
                    new XElement("Wed", item.Wednesday ? 1 : 0),
                    new XElement("Thu", item.Thursday ? 1 : 0),
                    new XElement("Fri", item.Friday ? 1 : 0),
                    new XElement("Sat", item.Saturday ? 1 : 0),
                    new XElement("Sun", item.Sunday ? 1 : 0)
                ));
            }

            addStatement.Add(nightPeriods);
            return true;
        }

        /// <summary>
        /// Cuts names to the first max characters; with the default of 32, a 40-character name
        /// keeps its first 32 characters and a 20-character name is returned as is.
        /// </summary>
        public static string TrimNameString(string name, int max = 32)
        {
            if (name.Length <= max)
                return name;
            return name.Substring(0, max);
        }

        /// <summary>
        /// The map is chosen by the entity's runtime type, and a null entity gives null instead of
        /// a lookup.
        /// </summary>
        private string GetEntityValue(Entity entity, SaltoEntityType t)
        {
            if (entity == null)
                return null;
            return GetEntityValue(entity.GetType(), entity.ID, t);
        }
        /// <summary>
        /// Returns null when the Integriti ID has no entry in that type's map; otherwise it returns
        /// the stored ID for the requested Salto subtype.
        /// </summary>
        private string GetEntityValue(Type targetType, long integritiId, SaltoEntityType t)
        {
            if (!entityStateManager.GetSaltoEntityMap(targetType).TryGetValue(integritiId, out var result))
                return null;
            return result.EntityID.GetID(t);
        }

        /// <summary>
        /// Gives one result per pending sync, in input order, each keyed by that sync's entity ID.
        /// </summary>
        private List<EntitySyncResult> ProcessEntitySyncs(List<PendingEntitySync> entities)
        {
            var result = new List<EntitySyncResult>();

            foreach (var t in entities)
            {
                var res = new EntitySyncResult()
                {
                    Change = t,
                    EntityId = t.EntityId
                };
                var s = t.ToSync as SaltoEntityChange;
                result.Add(ProcessEntitySync(res, s));
            }

            return result;
        }

        private EntitySyncResult ProcessEntitySync(EntitySyncResult res, SaltoEntityChange sync)
        {
            // These hold the first non-blank request XML and entity name, which label the warning
            // description if anything fails.
            string failMessage = "";
            string failName = "";
            var errors = new List<string>();

            var requests = sync.Requests;

            // A failed request does not stop the loop, so later requests for the same entity are
            // still sent.
            foreach (var request in requests)
            {
                if (string.IsNullOrWhiteSpace(failMessage)) failMessage = request.XmlRequest.ToString();

                if (string.IsNullOrWhiteSpace(failName))
                    failName = request.IntegritiEntityName;


                var httpResponse = connection.SendSaltoGenericRequest<SaltoParamsClass>(request.XmlRequest);
                string warningDetails;
                if (httpResponse == null)
                {
                    warningDetails = $"{request.IntegritiEntityName} -> {request.XmlRequest.ToString()} Failed to send to Salto";
                    errors.Add(warningDetails);
                    logger.WriteToLog(LogLevel.Error, warningDetails);
                    // The last argument is true for every request type except Delete.
                    EnqueueSyncStatus(request.IntegritiEntityType, false, request.RequestType != SaltoSHIPRequestType.Delete);
                    continue;
                }

                if (httpResponse.HasException)
                {
                    warningDetails =
                        $"{request.IntegritiEntityName} -> {request.XmlRequest.ToString()} returned {httpResponse.Exception.Code} : {httpResponse.Exception.Message}";
                    errors.Add(warningDetails);
                    logger.WriteToLog(LogLevel.Warning, warningDetails);
                    EnqueueSyncStatus(request.IntegritiEntityType, false, request.RequestType != SaltoSHIPRequestType.Delete);
                    continue;
                }

                // The state map changes only after Salto accepts the request; other request types
                // leave the map unchanged.
                switch (request.RequestType)
                {
                    case SaltoSHIPRequestType.InsertOrUpdate:
                        entityStateManager.AddSaltoEntity(request);
                        break;
                    case SaltoSHIPRequestType.Delete:
                        entityStateManager.RemoveSaltoEntity(request.IntegritiEntityID, request.IntegritiEntityType, request.SaltoEntityType);
                        break;
                }
                EnqueueSyncStatus(request.IntegritiEntityType, true, request.RequestType != SaltoSHIPRequestType.Delete);
            }

            // Success means no request failed; an entity with no requests counts as successful.
            res.Success = !errors.Any();

            // This lookup runs after all requests, so an entity removed by a Delete gets no
            // ThirdPartyId, while an inserted one gets its serialised Salto ID.
            if (entityStateManager.GetSaltoEntityMap(EntityClassFinder.GetEntityClass(res.EntityId))
                .TryGetValue(res.EntityId, out var saltoEntityState))
            {
                res.ThirdPartyId = saltoEntityState.EntityID.GetSerialisedID();
            }
            // Real failures take priority; any stored out-of-order notes are then kept for a later
            // result.
            if (errors.Any())
            {
                res.WarningDetails = new EntitySyncWarning()
                {
                    Description = "Failed to sync entity " + failName + " to salto (request " + failMessage + ")",
                    Details = string.Join("\n", errors),
                    Type = ErrorType.Failed
                };
            }
            else if (entityAssociations.TryGetValue((res.Change.RowVersion, res.EntityId),
                         out var pendingWarnings))
            {
                res.WarningDetails = new EntitySyncWarning()
                {
                    Description = "Processed OOO change for entity " + failName + " to salto (request " + failMessage + ")",
                    Details = string.Join("\n", pendingWarnings),
                    Type = ErrorType.OutOfOrder
                };
                // The notes are removed once attached, so each is reported only once.
                entityAssociations.Remove((res.Change.RowVersion, res.EntityId));
            }

            return res;
        }


        private void QueueTimePeriodChange(EntityChange entityChange, SaltoSHIPRequestType saltoRequest, SaltoEntityType subType, bool excludePeriod = false)
        {
            // Changes for other entity types are silently ignored.
            var type = NaturalKey.GetEntityType(entityChange.EntityId);
            switch (type)
            {
                case EntityType.TimePeriod:
                case EntityType.RemoteUnlock:
                case EntityType.Holiday:
                    break;
                default:
                    return;
            }


            var timePeriods = new List<TimePeriod>();
            // With excludePeriod set, the change is queued with an empty period list and Integriti
            // is not queried.
            if (excludePeriod == false)
                timePeriods.AddRange(GetIntegritiTimePeriods(entityChange));

            QueueEntityChanges(type, subType, saltoRequest, entityChange.EntityId, timePeriods);
        }
    }
}
