/*
 * Pushes one Integriti time period to the Schindler lift integration and keeps this handler's link
 * row for it up to date. It first finds the entries in SchindlerLiftService.processedFloorPairs
 * whose Key equals the period's id, and runs SyncPermissionGroup for each permission group that
 * still exists. It then looks up the ThirdPartyEntityId row for this period and HandlerId and
 * takes one of three paths. If the row passes the SingletonHolder0934 check, the period is
 * reformatted locally. If the row fails that check, a patch is sent through
 * PatternFormatter.UpdateTimePattern. If there is no row, a new one is created. Each path that
 * stores a value saves the row, sets lastPeriodId and then calls TrySyncRowVersion.
 */
using System;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Logging;
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs;

namespace Singletons
{
    internal partial class CardCodeExporter : ISyncState
    {
        /// <summary>
        /// Returns nothing. Its effects are the permission-group syncs, the saved link row,
        /// lastPeriodId, log lines and audit entries. Exceptions from the permission-group part are
        /// not caught here; those from the link-row part are logged and swallowed.
        /// </summary>
        public void SyncTimePeriod(global::IXLAVO.ORM.ISession session, global::IXLAVO.Integriti.DbObjects.TimePeriod timePeriod)
        {
            // This id is the key matched against processedFloorPairs. The link-row lookup further
            // down uses timePeriod.ID directly instead.
            var periodId = EntityIdProvider.Call(timePeriod);

            // ToList takes one snapshot, so the count check and the loop see the same entries. A
            // period can map to several groups, and each one is handled in turn.
            var mappings = SchindlerLiftService.processedFloorPairs
                .Where(kproj => kproj.Key == periodId).ToList();

            // With no mappings only a debug line is written. Execution still falls through to the
            // link-row handling below.
            if (SelfHolder109.Call(mappings) == 0) 
            {
                // This time period isn't mapped to any permission group
                SingletonHolder12811.Invoke(
                    LogLevel.DEBUG,
                    DefaultLogCategory,
                    string.Format("mapping not found for Time Period: {0}", periodId));
            }
            else
            {
                foreach (var mapping in mappings)
                {
                    var groupId = mapping.Value;

                    // FirstOrDefault yields null when no group has this ID, which the next check
                    // handles.
                    IXLAVO.Integriti.DbObjects.PermissionGroup permissionGroup = 
                        session.CreateLinqQuery<global::IXLAVO.Integriti.DbObjects.PermissionGroup>().Where(prj => prj.ID == groupId).FirstOrDefault();

                    if (permissionGroup != null)
                    {
                        SingletonHolder12811.Invoke(
                            LogLevel.INFO,
                            DefaultLogCategory,
                            string.Format("Updating TimePeriodID: {0} found in PermissionGroup: {1}",
                            InstanceHolder097.Call(timePeriod), 
                            InstanceHolder097.Call(permissionGroup))
                        );
                        // The group sync runs once per mapping, so a period linked to three groups
                        // causes three group syncs.
                        SyncPermissionGroup(permissionGroup, session);
                    }
                    else
                    {
                        // A missing group is only logged. The loop goes on with the remaining
                        // mappings.
                        SingletonHolder12811.Invoke(LogLevel.INFO, DefaultLogCategory, string.Format("Couldn't find PermissionGroupID: {0}", groupId));
                    }
                }
            }

            // Only this handler's link row for this entity is used; rows of other integrations
            // for the same Entity_ID are ignored.
            var integrationId =
                session.CreateLinqQuery<global::IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId>().Where(prj => prj.Entity_ID == timePeriod.ID && prj.IntegratedDevice_ID == HandlerId).FirstOrDefault();
            // An existing link row leads to the update branches. Without one, a new row is created
            // in the else branch.
            if (integrationId != null)
            {
                // The row's stored value (via SingletonHolder12111) is passed to
                // SingletonHolder0934 together with a value built from the service name and the
                // period. That built value is the same one later passed to UpdateTimePattern.
                if (SingletonHolder0934.Invoke(SingletonHolder12111.Call(integrationId), SingletonHolder24.Invoke(SchindlerLiftService.ServiceName, LiftHolder34.Call(InstanceHolder097.Call(timePeriod)))))
                {
                    // there is already an integration id existing for this
                    // check if there is a mapping from Schindler
                    try
                    {
                        // The id comes from the row as it is now, before any new value is written
                        // into it.
                        string templateId = 
                            SingletonHolder12111.Call(integrationId);

                        // The template-name check only chooses which log and audit text is
                        // written. It does not change what gets stored.
                        if (PatternFormatter.IsValidTemplateName(templateId))
                        {
                            SingletonHolder12811.Invoke(LogLevel.INFO, DefaultLogCategory, SingletonHolder24.Invoke("Schindler time pattern: {0} found in local mappings", templateId));

                            AuditTrail.AddReviewEntry(
                                ReviewBase.Levels.Information,
                                ReviewBase.Transitions.SchindlerTimePatternSync,
                                SingletonHolder14010.Invoke("Found Schindler time pattern: {0} in local mapping", templateId));
                        }
                        else
                        {
                            SingletonHolder12811.Invoke(
                                LogLevel.INFO,
                                DefaultLogCategory,
                                TokenHolder084.Invoke("Couldn't find Schindler time pattern: {0} in local mapping. Generated new time pattern: {1}", templateId, "create new time pattern"));
                        }

                        // The value stored in the row is freshly formatted from the period, not
                        // the templateId read above.
                        string classInstanceId = PatternFormatter.FormatTimePeriod(timePeriod);

                        // The row is written only when SingletonHolder11911 returns false for the
                        // formatted value. Otherwise only a log line records that nothing was
                        // generated.
                        if (!SingletonHolder11911.Invoke(classInstanceId))
                        {
                            // Order matters here: set the value, save it through the session,
                            // record lastPeriodId, then call TrySyncRowVersion once the save is
                            // done.
                            StateHolder100.Call(integrationId, classInstanceId);
                            DefaultHolder059.Call(session, integrationId);
                            lastPeriodId = SingletonHolder0609.Call(timePeriod);

                            TrySyncRowVersion();

                            AuditTrail.AddReviewEntry(
                                ReviewBase.Levels.Information,
                                ReviewBase.Transitions.SchindlerTimePatternSync,
                                SingletonHolder14010.Invoke("Generated new Schindler time pattern: {0} for Integriti time pattern: {1}", templateId, InstanceHolder097.Call(timePeriod)));

                            SingletonHolder12811.Invoke(
                                LogLevel.INFO,
                                DefaultLogCategory,
                                InstanceHolder13010.Invoke("Generated Schindler time pattern: ", templateId, " for Integriti time pattern: ", InstanceHolder097.Call(timePeriod)));
                        }
                        else
                        {
                            SingletonHolder12811.Invoke(
                                LogLevel.INFO,
                                DefaultLogCategory,
                                TokenHolder084.Invoke("Did not generate Schindler time pattern for Integriti time pattern: {0}. Class instance is {1}", InstanceHolder097.Call(timePeriod), ""));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is logged and not rethrown, so the caller carries on even
                        // though the row may not have been updated.
                        TabStrip.Invoke(LogLevel.ERROR, DefaultLogCategory, ex, "Error updating time period in Schindler");
                    }
                }
                else
                {
                    // Otherwise send the time pattern to Schindler and store the returned id
                    try
                    {
                        // The patch is built from the period itself, and
                        // PatternFormatter.UpdateTimePattern returns the id that gets stored.
                        var schindlerTimePeriod = SchindlerLiftClient.BuildTimePatternPatch(timePeriod);

                        string patternId = PatternFormatter.UpdateTimePattern(
                            SingletonHolder24.Invoke(SchindlerLiftService.ServiceName, LiftHolder34.Call(InstanceHolder097.Call(timePeriod))),
                            schindlerTimePeriod);
                        
                        // Same guard as in the other branches: an id rejected by
                        // SingletonHolder11911 is logged and not saved.
                        if (!SingletonHolder11911.Invoke(patternId))
                        {
                            // The existing row is reused, and its stored value is replaced by the
                            // returned patternId.
                            StateHolder100.Call(integrationId, patternId);
                            DefaultHolder059.Call(session, integrationId);
                            lastPeriodId = SingletonHolder0609.Call(timePeriod);

                            TrySyncRowVersion();

                            AuditTrail.AddReviewEntry(
                                ReviewBase.Levels.Information,
                                ReviewBase.Transitions.SchindlerTimePatternSync,
                                SingletonHolder14010.Invoke("Generated new Schindler time pattern for Integriti time pattern: {0}", InstanceHolder097.Call(timePeriod)));

                            SingletonHolder12811.Invoke(
                                LogLevel.INFO,
                                DefaultLogCategory,
                                SingletonHolder24.Invoke("Generated Schindler time pattern for Integriti time pattern: {0}", InstanceHolder097.Call(timePeriod)));
                        }
                        else
                        {
                            SingletonHolder12811.Invoke(
                                LogLevel.INFO,
                                DefaultLogCategory,
                                TokenHolder084.Invoke("Did not generate Schindler time pattern for Integriti time pattern: {0}. Class instance is {1}", InstanceHolder097.Call(timePeriod), ""));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures while building or sending the patch end up here. The row keeps
                        // its previous value.
                        TabStrip.Invoke(LogLevel.ERROR, DefaultLogCategory, ex, "Error sending time period to Schindler");
                    }
                }
            }
            else
            {
                try
                {
                    // With no link row yet, the value for the new row comes only from local
                    // formatting, and nothing is sent.
                    string templateId = 
                        PatternFormatter.FormatTimePeriod(timePeriod);

                    if (!SingletonHolder11911.Invoke(templateId))
                    {
                        // A new row is filled in with the period's entity id, this HandlerId and
                        // the formatted value, with direction FromThirdParty. Setting HandlerId
                        // lets the per-handler lookup above find this row on the next call.
                        var entityId = InstanceHolder65.Invoke();
                        SingletonHolder0483.Call(entityId, EntityIdProvider.Call(timePeriod));
                        SyncGuidSetter.Call(entityId, HandlerId);
                        StateHolder100.Call(entityId, templateId);
                        SingletonHolder0252.Call(entityId, IXLAVO.Integriti.DbObjects.Integrations.ThirdPartySyncDirection.FromThirdParty);

                        // The new row is saved before lastPeriodId is set and TrySyncRowVersion is
                        // called, matching the order of the other branches.
                        DefaultHolder059.Call(session, entityId);
                        lastPeriodId =
                            SingletonHolder0609.Call(timePeriod);

                        TrySyncRowVersion();
                        SingletonHolder12811.Invoke(
                            LogLevel.INFO,
                            DefaultLogCategory,
                            SingletonHolder24.Invoke("Generated third party entity id for Integriti time pattern: {0}", InstanceHolder097.Call(timePeriod)));
                        AuditTrail.AddReviewEntry(
                            ReviewBase.Levels.Information,
                            ReviewBase.Transitions.SchindlerTimePatternSync,
                            SingletonHolder14010.Invoke("Generated third party entity id for Integriti time pattern: {0}", InstanceHolder097.Call(timePeriod)));
                    }
                    else
                    {
                        // An id rejected by SingletonHolder11911 leaves the period without a row,
                        // so the next call comes back to this branch.
                        SingletonHolder12811.Invoke(
                            LogLevel.INFO,
                            DefaultLogCategory,
                            TokenHolder084.Invoke("Did not generate Schindler time pattern for Integriti time pattern: {0}. Class instance is {1}", InstanceHolder097.Call(timePeriod), ""));
                    }
                }
                catch (Exception ex)
                {
                    // Failures while creating the row are logged and swallowed here, the same way
                    // as in the other two branches.
                    TabStrip.Invoke(LogLevel.ERROR, DefaultLogCategory, ex, "Error generating integration id");
                }
            }
        }

    }
}
