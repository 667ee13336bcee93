/*
 * Provides support-service operations over the review table, custom enhancements and cloud
 * credential pools. ApplyReviewChanges walks every Review in a given database in chunks. For each
 * one, BuildReviewChangeSummary reapplies transition and archive flags in memory and turns the
 * changed fields into a DELETE statement. TryFormatValue renders object values as SQL literals for
 * that statement. The other methods open a database session, load the objects named by the
 * caller's IDs, and hand them to an enhancement runner, the cloud credential gateway, the SQL
 * dialect or the messaging service.
 */
namespace App.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using IXLAVO.ORM;
    using IXLAVO.RPC;
    using IXLAVO.Logging;
    using IXLAVO.Util;

    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Messages;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using Singletons;

    using PlatformDefs     = IXLAVO.Integriti.IntegritiPlatformDefinitions;

    public sealed partial class SupportDataService : IUtilityServices, IRPCInterface
    {
        private void ApplyReviewChanges(IXLAVO.Integriti.DbObjects.ReviewDB db, ReviewSource source)
        {
            Log.Write(LogLevel.INFO, "Purging enhancement processing logs for '{0}'", db.Name);

            // The outer AutoLog stays open for the whole run, so the total appended at the end
            // lands in its completion message.
            using (var completedLog = new AutoLog(LogLevel.INFO, "Completed deletion", new object[] { }))
            {
                using (var session = ServerApplication.Current.DbManager.ConnectionManager.GetSession(db.ResolveDriverConfiguration(ServerApplication.Current.DbManager)))
                {
                    var q = session.CreateLinqQuery<Review>();
                    // Only IDs are loaded up front. Full Review objects are fetched per chunk,
                    // which keeps at most 5000 entities in memory at once.
                    var ids = (from r in q
                               select r.ID).ToList();

                    var totalDeleted = 0;
                    Log.Write(LogLevel.INFO, "'{0}' logs found (in total)", db.Name, ids.Count);
                    while (ids.Any())
                    {
                        // Chunking example: 12,000 IDs give passes of 5000, 5000 and 2000, and the
                        // first pass logs "Processing 5000, 7000 remaining". The loop ends when
                        // ids is empty.
                        var idChunk = ids.Take(5000).ToList();
                        ids = ids.Skip(idChunk.Count).ToList();
                        using (var log = new AutoLog(LogLevel.INFO, "Processing {0}, {1} remaining", idChunk.Count, ids.Count))
                        {
                            var sb = new StringBuilder();

                            var q2 = session.CreateLinqQuery<Review>();

                            // Reviews are keyed by ID so the chunk can be walked in ID order. An
                            // ID whose row was deleted by an earlier chunk's batch no longer loads
                            // and is skipped.
                            var reviewMap = (from r in q2
                                             where idChunk.Contains(r.ID)
                                             select r).ToList().ToDictionary(r => r.ID);

                            foreach (var id in idChunk)
                            {
                                if (!reviewMap.TryGetValue(id, out var review))
                                {
                                    continue;
                                }

                                // Each non-empty statement is added to one batch, so a chunk runs
                                // as a single ExecuteNonQuery call.
                                var deleteStatement = BuildReviewChangeSummary(review, source);
                                if (!string.IsNullOrWhiteSpace(deleteStatement))
                                {
                                    sb.AppendLine( deleteStatement );
                                    sb.Append("\r\n");
                                }
                            }

                            var query = sb.ToString();

                            if (!string.IsNullOrWhiteSpace(query))
                            {
                                // The returned count is summed across chunks into totalDeleted.
                                var deleted = session.ExecuteNonQuery(query);
                                totalDeleted += deleted;
                                log.AppendToMessage("\t- deleted :{0} recently", deleted);
                            }
                        }
                    }

                    completedLog.AppendToMessage("\r\nTotaling deleted:{0}", totalDeleted);
                }
            }
        }
        /// <summary>
        /// Snapshots the review's fields, reapplies transition and archive flags to the in-memory
        /// object, then compares each field with its snapshot. It returns a DELETE that removes
        /// other Review rows matching every changed value. It returns an empty string when nothing
        /// changed.
        /// </summary>
        private static string BuildReviewChangeSummary(Review review, ReviewSource source)
        {
            var partsToMatch = new List<string>();

            var existingTransition = review.Transition;
            var existingEntity1 = review.Entity_1_ID;
            var existingEntity2 = review.Entity_2_ID;
            var existingEntity3 = review.Entity_3_ID;
            var existingEntity4 = review.Entity_4_ID;
            var existingEntity5 = review.Entity_5_ID;
            var existingObject1 = review.Object_1;
            var existingObject2 = review.Object_2;

            // The flags are applied inside a SetEntityLoading scope on the review, and only the
            // in-memory object is changed here. The database sees the result only through the
            // returned statement.
            using (new IXLAVO.ORM.Entity.SetEntityLoading(review))
            {
                ReviewArchiver.ApplyReviewFlags(review, ReviewArchiver.ReviewFlags.Transition | ReviewArchiver.ReviewFlags.Archive, source);
            }

            if (existingTransition != review.Transition)
            {
                // The enum is cast to int so the SQL gets its numeric value.
                partsToMatch.Add(string.Format("Transition = {0} ", (int)review.Transition));
            }

            if (existingEntity1 != review.Entity_1_ID)
            {
                partsToMatch.Add(string.Format("Entity_1_ID = {0} ", review.Entity_1_ID));
            }

            if (existingEntity2 != review.Entity_2_ID)
            {
                partsToMatch.Add(string.Format("Entity_2_ID = {0} ", review.Entity_2_ID));
            }

            if (existingEntity3 != review.Entity_3_ID)
            {
                partsToMatch.Add(string.Format("Entity_3_ID = {0} ", review.Entity_3_ID));
            }

            if (existingEntity4 != review.Entity_4_ID)
            {
                partsToMatch.Add(string.Format("Entity_4_ID = {0} ", review.Entity_4_ID));
            }

            if (existingEntity5 != review.Entity_5_ID)
            {
                partsToMatch.Add(string.Format("Entity_5_ID = {0} ", review.Entity_5_ID));
            }

            // An object field that changed to a value TryFormatValue cannot render is left out of
            // the WHERE clause, not written as an invalid literal.
            if (!IXLAVO.Util.Misc.NullSafeEquals(existingObject1, review.Object_1) && TryFormatValue(review.Object_1, out var object1SQLValue))
            {
                partsToMatch.Add(string.Format("Object_1 = {0} ", object1SQLValue));
            }

            if (!IXLAVO.Util.Misc.NullSafeEquals(existingObject2, review.Object_2) && TryFormatValue(review.Object_2, out var object2SQLValue))
            {
                partsToMatch.Add(string.Format("Object_2 = {0} ", object2SQLValue));
            }

            // An empty result tells the caller to add nothing to the batch.
            if (!partsToMatch.Any())
            {
                return "";
            }

            // Example: review 7 whose Transition became 3 and Entity_2_ID became 42 yields "DELETE
            // FROM Review WHERE Transition = 3 \r\nAND Entity_2_ID = 42  AND ( ID != 7 )". The ID
            // condition keeps the review itself.
            return string.Format("DELETE FROM Review WHERE {0} AND ( ID != {1} )", string.Join("\r\nAND ", partsToMatch), review.ID.ToString());
        }

        /// <summary>
        /// Turns null, strings and numeric types into SQL literal text and returns true. Any other
        /// type returns false with an empty result.
        /// </summary>
        private static bool TryFormatValue(object o, out string result)
        {
            if (o == null)
            {
                result = "null";
            }
            else if (o is string)
            {
                // Single quotes are doubled, so O'Brien becomes 'O''Brien'.
                result = string.Format("'{0}'", o.ToString().Replace("'", "''"));
            }
            else if (IXLAVO.Util.Misc.IsNumericType(o.GetType()))
            {
                result = o.ToString();
            }
            else
            {
                result = "";
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Loads the enhancement and every entity named by the typed identifiers, then runs the
        /// enhancement against them as the current operator.
        /// </summary>
        public CustomEnhancementResult ExecuteCustomEnhancementClickCommand(Guid ceId, IEnumerable<TypedIdentifier> dbIds, string extraOptionsSerialized)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var ce = session.GetObject<CustomEnhancement>(ceId);

                var entitiesToProcess = new List<DBObject>();

                // Grouping by type issues one query per entity type instead of one per identifier.
                // Entities are collected in group order, not input order, and identifiers with no
                // matching row are dropped.
                foreach (var grouping in dbIds.GroupBy(item => item.Type))
                {
                    var query = session.CreateQuery(grouping.Key);
                    // Distinct removes repeated IDs before they are passed to the AnyOf filter.
                    var entities = query.Where(Filter.AnyOf("ID", grouping.Select(item => (object)item.ID).Distinct()))
                                        .List().OfType<DBObject>();
                    
                    entitiesToProcess.AddRange(entities);
                }

                var result = CustomEnhancementRunner.Execute(ce, entitiesToProcess, extraOptionsSerialized, OperatorContext2.OperatorContext.CurrentOperator);
                    
                return result;
            }
        }

        /// <summary>
        /// Collects pools from every communication service that is a cloud credential service and
        /// is not disabled.
        /// </summary>
        public List<CloudCredentialPoolDetails> GetAvailableCloudCredentialPools()
        {
            var result = new List<CloudCredentialPoolDetails>();

            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var comms = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.CommunicationService>()
                    .Where(obj => obj.HandlerType == CommunicationHandlerType.CloudCredentialService && obj.RunMode != CommsServiceRunMode.Disabled)
                    .ToList();

                foreach (var comm in comms)
                {
                    // A service whose gateway call throws adds no pools, and the remaining
                    // services are still queried.
                    try
                    {
                        result.AddRange(CloudCredentialGateway.GetCloudCredentialPools(comm));
                    }
                    catch (Exception)
                    { }
                }
            }

            return result;
        }

        /// <summary>
        /// The service is loaded in this session and passed to the gateway, which returns the pool
        /// matching poolId.
        /// </summary>
        public CloudCredentialPoolDetails GetCloudCredentialPoolDetails(Guid communicationServiceId, string poolId)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var comm = session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(communicationServiceId);
                return CloudCredentialGateway.FindCloudCredentialPool(comm, poolId);
            }
        }

        /// <summary>
        /// The gateway call runs while the session that loaded the service is still open.
        /// </summary>
        public ExistingCredentialsContainer GetExistingCloudCredentials(Guid communicationServiceId, string userAddress, int userPartition, string poolId)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var comm = session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(communicationServiceId);
                return CloudCredentialGateway.GetExistingCredentials(comm, userAddress, userPartition, poolId);
            }
        }

        /// <summary>
        /// The credential request's CommunicationHandlerId selects the service the card assignment
        /// goes through.
        /// </summary>
        public CloudCredentialAssignCardResponse AssignCloudCredential(CloudCredentialRequestDetails credentialRequest)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var comm = session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(credentialRequest.CommunicationHandlerId);
                return CloudCredentialGateway.AssignCard(comm, credentialRequest);
            }
        }

        /// <summary>
        /// The handler, user and card references in the parameters are replaced with objects loaded
        /// by their IDs in this session before the invitation is sent.
        /// </summary>
        public bool SendCloudCredentialInvitations(CloudCredentialSendInvitationParameters parameters)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                parameters.Handler.SetValue(session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(parameters.Handler.ID));
                parameters.User.SetValue(session.GetObject<User>(parameters.User.ID));
                parameters.Card.SetValue(session.GetObject<Card>(parameters.Card.ID));

                return CloudCredentialGateway.SendInvitation(parameters);
            }
        }

        /// <summary>
        /// Sets the credential's state through the gateway using the given credential and
        /// invitation IDs, and returns nothing.
        /// </summary>
        public void RevokeCloudCredential(Guid communicationServiceId, string credentialId, string invitationId, CredentialState cardState)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var comm = session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(communicationServiceId);
                CloudCredentialGateway.SetCredentialState(comm, credentialId, invitationId, cardState);
            }
        }

        /// <summary>
        /// The SQL dialect is resolved from the session, and the check is run against that same
        /// session.
        /// </summary>
        public bool HasBackupTasks()
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                return Singletons.ProviderExtensions.ToDialect(session).HasExportTasks(session);
            }
        }

        /// <summary>
        /// No session is opened here. The restart is broadcast as a message, and the method returns
        /// without waiting for the handler.
        /// </summary>
        public void RestartCommunicationHandler(Guid communicationHandlerId)
        {
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(new RestartCommunicationHandlerMessage() { CommunicationHandlerId = communicationHandlerId });
        }
    }
}
