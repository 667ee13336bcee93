/*
 * Keeps one mapping row per holiday and integration (a ThirdPartyEntityId keyed by the holiday ID
 * and HandlerId) in step with a name built by errorHandler. SyncHoliday looks that row up and then
 * either overwrites its ThirdPartyId or inserts a new row, saving through the caller's session.
 * After each successful save it stores the holiday ID in the shared lastEntityId field and then
 * calls TrySyncRowVersion. A blank name, or an exception thrown while the name is built or the row
 * is saved, is only logged, and the method then returns normally.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Logging;

namespace Singletons
{
    internal partial class CardCodeExporter : ISyncState
    {
        /// <summary>
        /// There are three paths: a row exists whose ThirdPartyId differs from ServiceName plus the
        /// holiday Address, a row exists that holds exactly that value, or no row exists for this
        /// handler.
        /// </summary>
        public void SyncHoliday(ISession session, Holiday holiday)
        {
            var query = session.CreateLinqQuery<ThirdPartyEntityId>();
            // The match is on Entity_ID and on this service's IntegratedDevice_ID, so rows written by
            // other integrations for the same holiday ID are not taken.
            var entityId = query.Where(entity => entity.Entity_ID == holiday.ID && entity.IntegratedDevice_ID == HandlerId).FirstOrDefault();
            if (entityId != null)
            {
                // The comparison value is ServiceName followed by Address.ToString(), so an
                // Address of 12 gives ServiceName followed by "12". A row holding exactly that
                // value takes the BuildHolidayKey branch below, and any other stored value is
                // rebuilt with BuildHolidayRecord.
                if (entityId.ThirdPartyId != SchindlerLiftService.ServiceName + holiday.Address.ToString())
                {
                    var remoteId = entityId.ThirdPartyId;

                    // The result of IsGroupNameUsed only decides which message is written. Both
                    // outcomes go on to rebuild and overwrite the stored reference. This call sits
                    // outside the try, so an exception from it is not caught here.
                    if (errorHandler.IsGroupNameUsed(remoteId))
                    {
                        Log.Write(LogLevel.Trace, DefaultLogCategory, $"Received third party reference id will be assigned to entity {remoteId}");
                        reviewService.AddReviewEntry(ReviewBase.Levels.Trace, ReviewBase.Transitions.ThirdPartyIntegratedAction,
                            $"Third party integration received reference id {remoteId} to be assigned");
                    }
                    else
                    {
                        Log.Write(LogLevel.Debug, DefaultLogCategory, $"Received {remoteId} third party reference id couldn't be assigned. Duplication.");
                    }

                    try
                    {
                        // A throw from BuildHolidayRecord or from Save lands in the warning below
                        // before lastEntityId is assigned, so the recorded ID does not move.
                        var remoteName = errorHandler.BuildHolidayRecord(holiday);

                        if (!String.IsNullOrWhiteSpace(remoteName))
                        {
                            // remoteId still holds the previous ThirdPartyId, so the messages
                            // below report the old reference next to the new name.
                            entityId.ThirdPartyId = remoteName;
                            session.Save(entityId);

                            lastEntityId = holiday.ID;

                            // lastEntityId is assigned just before this call, and the call happens
                            // only on a successful save.
                            TrySyncRowVersion();

                            Log.Write(LogLevel.Trace, DefaultLogCategory, $"Applied remote reference {remoteId}" + $" with remote name {remoteName}");
                            reviewService.AddReviewEntry(ReviewBase.Levels.Trace, ReviewBase.Transitions.ThirdPartyIntegratedAction, $"Third party integration" + $" received new reference and applied " +
                                                              $"with remote [{remoteId}] and " +
                                                              $"remote name [{remoteName}]");
                        }
                        else
                        {
                            // A blank or whitespace-only name leaves the row as it was, with no
                            // save, no lastEntityId update and no TrySyncRowVersion.
                            Log.Write(LogLevel.Trace, DefaultLogCategory, $"Applied remote reference on entity {holiday.Address}" + $" name wasn't updated as it doesn't contain a valid name");
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LogLevel.Warning, DefaultLogCategory, $"Error thrown updating party with reference {holiday.Address}", ex);
                    }
                }
                else
                {
                    try
                    {
                        // This branch replaces the plain ServiceName-plus-Address value with the
                        // key form that BuildHolidayKey returns.
                        var name = errorHandler.BuildHolidayKey(holiday);
                        if (!String.IsNullOrWhiteSpace(name))
                        {

                            if (entityId != null)
                            {
                                entityId.ThirdPartyId = name;
                                session.Save(entityId);
                            }

                            Log.Write(LogLevel.Trace, DefaultLogCategory, $"Applied remote reference with name {name}");
                            lastEntityId = holiday.ID;

                            TrySyncRowVersion();

                            reviewService.AddReviewEntry(ReviewBase.Levels.Trace, ReviewBase.Transitions.ThirdPartyIntegratedAction, $"Third party integration" + $" received new reference and applied " +
                                                              $"with name [{name}]");
                        }
                        else
                        {
                            // The row keeps its ServiceName-plus-Address value, and nothing else
                            // in the method changes.
                            Log.Write(LogLevel.Trace, DefaultLogCategory, $"Received reference for {holiday.Address} name wasn't updated as it didn't contain a valid name");
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LogLevel.Warning, DefaultLogCategory, $"Error thrown updating party with reference {holiday.Address}", ex);
                    }
                }
            }
            else
            {
                try
                {
                    // BuildHolidayRecord is used here as in the first branch, so a new row and a
                    // rebuilt row get the same form of name.
                    var name = errorHandler.BuildHolidayRecord(holiday);
                    if (!String.IsNullOrWhiteSpace(name))
                    {
                        var newEntityId = new ThirdPartyEntityId();
                        newEntityId.Entity_ID = holiday.ID;
                        newEntityId.IntegratedDevice_ID = HandlerId;
                        newEntityId.ThirdPartyId = name;
                        // default(ThirdPartySyncDirection) is the enum's zero value.
                        newEntityId.SyncDirection = default(ThirdPartySyncDirection);

                        // An insert happens only when no row of this integration was found for
                        // this holiday ID, and only with a non-blank name.
                        session.Save(newEntityId);
                        Log.Write(LogLevel.Trace, DefaultLogCategory, $"Applied remote reference with name {name}");
                        lastEntityId = holiday.ID;
                        TrySyncRowVersion();

                        reviewService.AddReviewEntry(ReviewBase.Levels.Trace, ReviewBase.Transitions.ThirdPartyIntegratedAction, $"Third party integration" + $" received new reference and applied " +
                                                          $"with name [{name}]");

                    }
                    else
                    {
                        Log.Write(LogLevel.Trace, DefaultLogCategory, $"Received reference for {holiday.Address} name wasn't updated as it didn't contain a valid name");
                    }
                }
                catch (Exception ex)
                {
                    // The warning names the holiday Address, not its ID. No row is inserted, and
                    // the next call for this holiday will again find no row and take this path.
                    Log.Write(LogLevel.Warning, DefaultLogCategory, $"Error thrown updating party with reference {holiday.Address}", ex);
                }
            }
        }
    }
}
