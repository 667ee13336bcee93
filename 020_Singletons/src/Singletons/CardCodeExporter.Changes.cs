/*
 * Applies a batch of entity change records to this integration, processing each change in list
 * order and only those newer than the last handled row version. Deleted entities have this
 * handler's third-party link removed, with a review entry and log line. Permission groups, time
 * periods, holidays, users and cards are passed to their sync methods, with a card resolved to its
 * owning user first. Any other change is logged and raised as a tracked review. The shared field
 * lastEntityId is the progress marker, and TrySyncRowVersion is called each time a deletion moves
 * it forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;

namespace Singletons
{
    internal partial class CardCodeExporter : ISyncState
    {
        /// <summary>
        /// Failures in one record are caught per iteration, so one bad change never stops the rest
        /// of the batch.
        /// </summary>
        public void ApplyChanges(ISession session, AclFilterBuilder filterBuilder, List<EntityChangeRecord> reviews)
        { 
            // A null or empty batch, or a disabled exporter, returns before any query or state
            // change.
            if (reviews == null || !reviews.Any() || !enabled)
            {
                return;
            }
            foreach (var review in reviews)
            {                
                try
                {              
                    // Row versions at or below the marker were already handled. With lastEntityId
                    // 100, a record at 100 is skipped and one at 101 is processed. Since the list
                    // is walked in order, an unsorted batch such as [105, 103] skips 103 once a
                    // deletion at 105 has moved the marker.
                    if (review.RowVersion <= lastEntityId)
                    {
                        continue;
                    }

                    if (review.RowVersion > lastEntityId)
                    {
                        if (review.Entity is DeletedEntity deletedEntity)
                        {
                            // The entity info taken from the deleted entity's type drives both the
                            // switch below and the log text.
                            var type = EntityManager.GetEntityInfo(deletedEntity.GetEntityType());
                            // The external link is found by the internal EntityID of the change
                            // among this handler's links, so other integrations' links remain.
                            var thirdPartyRecord = session.CreateLinqQuery<ThirdPartyEntityId>().FirstOrDefault(c => c.Entity_ID == review.EntityID && c.IntegratedDevice_ID == HandlerId);
                            // With no link to remove, the change is still counted as handled: the
                            // marker advances and is synced, so the same deletion is not looked up
                            // again.
                            if (thirdPartyRecord == null)
                            {
                                IntegritiLogging.Log(LogLevel.Info, "DataSynchronisationConfiguration", $"Unable to find third party id for Entity Type['{type.EntityType}'] EntityId['{deletedEntity.ID}']");
                                lastEntityId = review.RowVersion;
                                TrySyncRowVersion();
                                continue;
                            }
                            var thirdPartyId = thirdPartyRecord.ThirdPartyId;
                            // Entity types without a case here delete nothing and leave the marker
                            // unchanged before the continue below.
                            switch (type.EntityType)
                            {
                                case EntityType.CardType:
                                    try
                                    {
                                        bool toBeProcessed = errorHandler.IsControllerNameUsed(thirdPartyId);
                                        
                                        IntegritiLogging.Log(LogLevel.Info, "DataSynchronisationConfiguration", $"Removing  {EntityType.CardType.ToString()} with Third Party Id {thirdPartyId}");
                                        reviewService.AddReviewEntry(ReviewBase.Levels.Critical, ReviewBase.Transitions.Unknown, string.Format("Removing Card Type reference in Integration for {0}.", thirdPartyId));
                                        // The link is deleted before the marker moves. If Delete
                                        // throws, lastEntityId keeps its old value and this row
                                        // version stays newer than the marker.
                                        session.Delete(thirdPartyRecord);
                                        lastEntityId = review.RowVersion;
                                        TrySyncRowVersion();
                                    }
                                    catch (ApiRequestException blockedException)
                                    {
                                        // An API rejection is handed to RecordSyncEvent with this
                                        // change's row version; the marker is not advanced on this
                                        // path.
                                        RecordSyncEvent(session, thirdPartyRecord, review.RowVersion, thirdPartyId, blockedException, "Attempting to remove card type Third Party ID in review");

                                    }
                                    catch (Exception e)
                                    {
                                        // Any other failure is only logged as a warning, and the
                                        // marker stays where it was.
                                        IntegritiLogging.Log(LogLevel.Warning, "DataSynchronisationConfiguration", $"Tried to remove non existent  UserTypeEntity with ID {thirdPartyId} {e.GetType()}");
                                    }
                                    break;
                                case EntityType.UserType:
                                    try
                                    {
                                        // Same sequence as the card type case: check, log, review
                                        // entry, delete link, advance and sync the marker.
                                        bool toBeProcessed = errorHandler.IsValidTemplateName(thirdPartyId);
                                        IntegritiLogging.Log(LogLevel.Info, "DataSynchronisationConfiguration", $"Removing  {EntityType.UserType.ToString()} with Third Party Id {thirdPartyId}");
                                        reviewService.AddReviewEntry(ReviewBase.Levels.Critical, ReviewBase.Transitions.Unknown, string.Format("Removing User Type reference in Integration for {0}.", thirdPartyId));
                                        session.Delete(thirdPartyRecord);
                                        lastEntityId = review.RowVersion;
                                        TrySyncRowVersion();
                                    }
                                    catch (ApiRequestException blockedException)
                                    {
                                        // Rejected removals go through the same RecordSyncEvent
                                        // path as card types, with a message for user types.
                                        RecordSyncEvent(session, thirdPartyRecord, review.RowVersion, thirdPartyId, blockedException, "Attempting to remove user type Third Party ID");

                                    }
                                    catch (Exception e)
                                    {
                                        IntegritiLogging.Log(LogLevel.Warning, "DataSynchronisationConfiguration", $"Tried to remove non existent  UserTypeEntity with ID {thirdPartyId} {e.GetType()}");
                                    }
                                    break;
                                case EntityType.User:
                                    try
                                    {
                                        // Same removal sequence, applied to a deleted user's link.
                                        bool toBeProcessed = errorHandler.IsUserNameUsed(thirdPartyId);

                                        IntegritiLogging.Log(LogLevel.Info, "DataSynchronisationConfiguration", $"Removing  {EntityType.User.ToString()} with Third Party Id {thirdPartyId}");
                                        reviewService.AddReviewEntry(ReviewBase.Levels.Critical, ReviewBase.Transitions.Unknown, string.Format("Removing User reference in Integration for {0}.", thirdPartyId));
                                        session.Delete(thirdPartyRecord);
                                        lastEntityId = review.RowVersion;
                                        TrySyncRowVersion();
                                    }
                                    catch (ApiRequestException ex)
                                    {
                                        RecordSyncEvent(session, thirdPartyRecord, review.RowVersion, thirdPartyId, ex, "Attempting to remove user Third Party ID");
                                    }
                                    catch (Exception e)
                                    {
                                        IntegritiLogging.Log(LogLevel.Warning, "DataSynchronisationConfiguration", $"Tried to remove non existent  UserTypeEntity with ID {thirdPartyId} {e.GetType()}");
                                    }

                                    break;
                                case EntityType.Schedule:
                                    try
                                    {
                                        // Same removal sequence, applied to a deleted schedule's
                                        // link.
                                        bool toBeProcessed = errorHandler.IsGroupNameUsed(thirdPartyId);

                                        IntegritiLogging.Log(LogLevel.Info, "DataSynchronisationConfiguration", $"Removing  {EntityType.Schedule.ToString()} with Third Party Id {thirdPartyId}");
                                        reviewService.AddReviewEntry(ReviewBase.Levels.Critical, ReviewBase.Transitions.Unknown, string.Format("Removing Schedule reference in Integration for {0}.", thirdPartyId));
                                        session.Delete(thirdPartyRecord);
                                        lastEntityId = review.RowVersion;
                                        TrySyncRowVersion();
                                    }
                                    catch (ApiRequestException ex)
                                    {
                                        RecordSyncEvent(session, thirdPartyRecord, review.RowVersion, thirdPartyId, ex, "Attempting to remove user Third Party ID");
                                    }
                                    catch (Exception e)
                                    {
                                        IntegritiLogging.Log(LogLevel.Warning, "DataSynchronisationConfiguration", $"Tried to remove non existent  ScheduleEntry with ID {thirdPartyId} {e.GetType()}");
                                    }

                                    break;
                            }
                            // Deletions never fall through to the unsynced-change handling below,
                            // whether or not a case matched.
                            continue;
                        }

                        //user group
                        if (review.Entity is PermissionGroup userGroup)
                        {
                            // Only the matched sync method is called; this method does not move
                            // the marker for this or the branches below.
                            SyncPermissionGroup(userGroup, session);
                            continue;
                        }

                        //time period
                        if (review.Entity is TimePeriod timePeriod)
                        {
                            SyncTimePeriod(session, timePeriod);
                            continue;
                        }

                        //holiday
                        if (review.Entity is Holiday holiday)
                        {
                            SyncHoliday(session, holiday);
                            continue;
                        }

                        //user
                        if (review.Entity is User user)
                        {
                            SyncUserCard(session, user);
                            continue;
                        }

                        //card
                        if (review.Entity is Card card)
                        {
                            // Every user is loaded and searched in memory for one whose cards
                            // include this card's ID. Only the first match is synced.
                            var link = session.CreateQuery<User>().List()
                                .FirstOrDefault(c => c.Cards.Any(o => o.ID == card.ID));
                            // A card not held by any user is skipped with no log and no review.
                            if (link != null)
                            {
                                SyncUserCard(session, link);
                            }
                            continue;
                        }
                    }

                    // Only reached for entity types that none of the branches above handle.
                    IntegritiLogging.Log(LogLevel.Warning, "DataSynchronisationConfiguration", $"review {reviewService.ServiceSettings.Name} Type {review.Entity} object not sync: {review.EntityID}");

                    // The review notice is built from the change record through AppendReviewNote,
                    // then handed to the service host's current provider for tracking.
                    var notifyReview = new ReviewBuilder()
                        .ThenApply(builder => AppendReviewNote(builder, review))
                        .Build();

                    reviewService.ServiceHost.CurrentProvider.TrackReview(notifyReview);

                }
                catch (Exception ex)
                {
                    // The exception is swallowed either way. It is logged only while the exporter
                    // is still enabled, and the loop moves on to the next record.
                    if (enabled)
                    {
                        IntegritiLogging.Log(LogLevel.Error, "DataSynchronisationConfiguration", ex, "Error processing entity change");
                    }
                }
            }
        }
    }
}
