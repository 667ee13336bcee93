using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Models;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Skytunnel.Client;
using IXLAVO.Skytunnel.Common.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using ChangeType = IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services.ChangeType;

namespace Singletons
{
    /// <summary>
    /// This service is responsible for processing User Changed Messages, which selectively associate/unassociate
    /// users with Skycommand, and for keeping track of the audit position it has processed up to.
    /// </summary>
    public sealed class UserSyncService : IStatusProvider, IDisposable
    {
        #region Constants
        /// <summary>
        /// The # of failed attempts before the service is reported as failed
        /// </summary>
        public const int MaxRetryCount = 3;
        #endregion

        /// <summary>
        /// Shared lock object for waking the processing thread from outside the thread.
        /// </summary>
        private readonly AutoResetEvent syncLock = new AutoResetEvent(false);

        #region Member Variables
        /// <summary>
        /// Session used to reach the Skytunnel server
        /// </summary>
        private readonly ISkytunnelSession skytunnelSession;

        /// <summary>
        /// Registry used to hand over updates of the audit position
        /// </summary>
        private readonly IHandlerRegistry handlerRegistry;

        /// <summary>
        /// Connection to the Integriti server
        /// </summary>
        private readonly DatabaseManager serverConnection;

        /// <summary>
        /// Service Settings read from Integriti
        /// </summary>
        private readonly IXLAVO.Integriti.Common.Communication.SkycommandshipServiceSettings ServiceSettings;

        /// <summary>
        /// Thread used for processing user changes.
        /// </summary>
        private Thread ServiceHandlerThread;

        /// <summary>
        /// true indicates that the thread is to keep running.
        /// </summary>
        private bool Running;

        /// <summary>
        /// Target that holds the audit position that has been processed.
        /// </summary>
        private App.Mqtt.IUserLinkAudit syncTarget;

        /// <summary>
        /// Service reading the audit trail for changed users.
        /// </summary>
        private readonly AuditSyncService auditSyncService;

        /// <summary>
        /// Sender for review entries.
        /// </summary>
        private readonly ReviewTransitionSender reviewSender;

        /// <summary>
        /// Consecutive failed passes; reset to 0 by a successful pass and by Refresh.
        /// </summary>
        private int retryFailureCount;

        /// <summary>
        /// Event raised when the status of the service has changed.
        /// </summary>
        private EventHandler ServiceStatusChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor to set up the internal processing services of the service.
        /// </summary>
        /// <param name="skytunnelSession">Session used to reach the Skytunnel server</param>
        /// <param name="handlerRegistry">Registry used to hand over updates of the audit position</param>
        /// <param name="serverConnection">Connection to the Integriti server</param>
        /// <param name="svcSettings"></param>
        public UserSyncService(ISkytunnelSession skytunnelSession, IHandlerRegistry handlerRegistry, DatabaseManager serverConnection, SkycommandshipServiceSettings svcSettings)
        {
            // record the params on construction
            this.skytunnelSession = skytunnelSession;
            this.handlerRegistry = handlerRegistry;
            this.serverConnection = serverConnection;
            this.ServiceSettings = svcSettings;
            this.auditSyncService = new AuditSyncService(new string[]
            {
                ResourceStrings.FromMilliseconds(182774),
                ResourceStrings.FromMilliseconds(18653),
                ResourceStrings.FromMilliseconds(18680),
                ResourceStrings.FromMilliseconds(174316),
                ResourceStrings.FromMilliseconds(18470),
                ResourceStrings.FromMilliseconds(182819),
            });
            ProcessSettings(ServiceSettings);
            this.reviewSender = new ReviewTransitionSender(serverConnection, svcSettings);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Status indication
        /// </summary>
        public Level Status { get; private set; }

        /// <summary>
        /// Status Text above and beyond the core status
        /// </summary>
        public string StatusText { get; private set; }

        public int RetryFailureCount 
        {
            get { return retryFailureCount; }
            set { retryFailureCount = value; }
        }

        /// <summary>
        /// Event raised when the service status has changed.
        /// </summary>
        public event EventHandler StatusChanged
        {
            // Lock-free add. The combined delegate is stored only if the field still holds the
            // value it was built from; otherwise the loop retries with the current value.
            add
            {
                EventHandler handler = this.ServiceStatusChanged;
                EventHandler handler2;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.ServiceStatusChanged, value2, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                EventHandler handler = this.ServiceStatusChanged;
                EventHandler handler2;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.ServiceStatusChanged, value2, handler2);
                }
                while (handler != handler2);
            }
        }
        #endregion
        #region Updating
        private void OnServiceStatusChanged()
        {
            var handler = this.ServiceStatusChanged;
            // Copied to a local first so a handler removed on another thread between the check and
            // the call cannot cause a null call.
            if (handler is null) { return; }
            handler(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        private void ProcessSettings(SkycommandshipServiceSettings svcSettings)
        {
            // A setting that is not a whole number excludes no field.
            if (Int32.TryParse(svcSettings.CF_UserEmail, out var fieldNumber))
            {
                auditSyncService.ExcludeField(fieldNumber);
            }
        }

        /// <summary>
        /// Message handler for User changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Session_MessageRecieved(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            if (e.Message is IXLAVO.ORM.DataChangedMessage message)
            {
                if (message.EntityType == typeof(IXLAVO.Integriti.DbObjects.User))
                {
                    // Only User changes wake the thread; all other messages are ignored.
                    syncLock.Set();
                }
            }
        }

        /// <summary>
        /// Hands the audit position over to the sync target when it has moved on.
        /// </summary>
        /// <param name="auditService"></param>
        private void RegisterCheckpointUpdate(AuditSyncService auditService)
        {
            // Registers a hand-over only when the audit position has moved, so an idle loop does
            // not queue a new handler every pass. SetSyncTarget must have been called first,
            // because syncTarget is dereferenced here.
            if (syncTarget.UserLinkAuditTimeStamp != auditService.AuditUTCTimeStamp || syncTarget.UserLinkAuditID != auditService.AuditID)
            {
                handlerRegistry.RegisterHandler(target =>
                {
                    // Writes the new position to both the handed target and the local syncTarget,
                    // so the next comparison sees it as current and does not register the same
                    // update again.
                    target.UserLinkAuditTimeStamp = syncTarget.UserLinkAuditTimeStamp = auditService.AuditUTCTimeStamp;
                    target.UserLinkAuditID = syncTarget.UserLinkAuditID = auditService.AuditID;
                });
            }
        }

        /// <summary>
        /// Sets the target that holds the processed audit position.
        /// </summary>
        /// <param name="target"></param>
        public void SetSyncTarget(App.Mqtt.IUserLinkAudit target)
        {
            // The checkpoint is copied into the audit reader so loading resumes from the stored
            // position.
            syncTarget = target;
            auditSyncService.UpdateCheckpoint(syncTarget.UserLinkAuditTimeStamp, syncTarget.UserLinkAuditID);
        }
        #endregion

        #region Processing
        private void ProcessService()
        {
            bool firstAttempt = true;
            try
            {
                while (Running)
                {
                    try
                    {
                        // The first pass skips the wait so that work starts at once. Later passes
                        // also skip it whenever LoadNewAudits returned true or ids are still
                        // queued.
                        if (firstAttempt == false)
                        {
                            // Nothing left to process, wait for a user change or the timeout
                            if (auditSyncService.HasPendingIds() == false)
                            {
                                // Returns early when Session_MessageRecieved or Reset sets the
                                // event. Otherwise it returns after 30 seconds, so failed
                                // registrations are retried even with no user changes.
                                syncLock.WaitOne(TimeSpan.FromSeconds(30));
                            }
                        }

                        // Open a connection to integriti
                        using (var session = serverConnection.GetSession())
                        {
                            if (auditSyncService.HasPendingIds() == false)
                            {
                                // The checkpoint is handed over only once the pending queue is
                                // empty. That means every user from the previous load has been
                                // processed, so the saved position never runs ahead of unprocessed
                                // users.
                                RegisterCheckpointUpdate(auditSyncService);
                                firstAttempt = auditSyncService.LoadNewAudits(session);
                                if (auditSyncService.HasPendingIds() == false)
                                {
                                    // Runs only when no new audits were found, so failed
                                    // registrations are retried only while the audit queue is
                                    // idle.
                                    SendModifiedUsers(session);
                                    // continue skips the status update and counter reset below,
                                    // but the finally block still sleeps.
                                    continue;
                                }
                            }
                            ProcessQueuedUsers(session);
                        }

                        // Checked again so a success finishing after Reset does not overwrite the
                        // Zero status that Reset set.
                        if (Running)
                        {
                            this.UpdateStatus(Level.One);
                            RetryFailureCount = 0;
                        }
                    }
                    catch (System.Threading.ThreadInterruptedException) { }
                    catch (Exception e)
                    {
                        // Writing to the logger there was some issue.
                        Log.WriteException(LogLevel.ERROR, e, e.Message);
                        // RetryFailureCount counts consecutive failures and is raised after this
                        // check. Failures seen at counts 0, 1 and 2 report Level.Two; from count 3
                        // on, every failure reports Level.Three until a successful pass resets it
                        // to 0.
                        if (RetryFailureCount < MaxRetryCount)
                        {
                            UpdateStatus(Level.Two);
                            reviewSender.SendReviewTransition(string.Format(ResourceStrings.FromMilliseconds(182260), RetryFailureCount), ReviewBase.Transitions.CommunicationHandlerError, ReviewBase.Levels.Error);
                        }
                        else
                        {
                            UpdateStatus(Level.Three);
                            reviewSender.SendReviewTransition(ResourceStrings.FromMilliseconds(182345), ReviewBase.Transitions.CommunicationHandlerError, ReviewBase.Levels.Error);
                        }
                        var failureCount = RetryFailureCount;
                        RetryFailureCount = failureCount + 1;
                    }
                    finally
                    {
                        // A 200 ms pause after every pass, failed or not, limits how fast the loop
                        // can spin on repeated errors.
                        Thread.Sleep(200);
                    }
                }
            }
            catch (ThreadInterruptedException) { }
        }

        private void SendModifiedUsers(ISession session)
        {
            // At most 20 users flagged with a failed registration are retried per idle pass.
            var modifiedUsers = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.User>()
                .Where(x => x.State != null && x.State.FailedSkycommandRegistration)
                .Take(20)
                .OrderBy(x => x.ModifiedDate)
                .ToList();
            foreach (var modified in modifiedUsers)
            {
                UserChanged(session, modified.ID, modified);
            }
        }

        private void ProcessQueuedUsers(ISession session)
        {
            // Takes at most 20 queued users per pass; userIds and users are parallel lists, and a
            // null entry in users stands for a deleted user.
            int count = auditSyncService.DequeueUsers(session, 20, out List<long> userIds, out List<IXLAVO.Integriti.DbObjects.User> users);
            for (var usrIdx = 0; usrIdx < count; usrIdx++)
            {
                UserChanged(session, userIds[usrIdx], users[usrIdx]);
            }
        }

        /// <summary>
        /// Sends the user changed message to ensure that the server is up to date.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="modifiedUserID"></param>
        /// <param name="modified"></param>
        private void UserChanged(ISession session, long modifiedUserID, IXLAVO.Integriti.DbObjects.User modified)
        {
            // A null user means the record no longer exists. Only a delete message is sent,
            // carrying the id, with ModifiedDate set to long.MaxValue. Nothing is saved for it.
            if (modified == null) 
            {
                // Send removal message about the skycommander
                IXLAVO.ORM.IMessagingServices messaging = serverConnection.MessagingServices;
                var changed = new SkycommandUserChangedMessage
                {
                    ChangeType = ChangeType.delete_type,
                    User = new UserModel()
                    {
                        EntityId = modifiedUserID,
                        RowVersion = long.MaxValue,
                    },
                };
                messaging.BroadcastMessage( changed );
                return;
            }

            var isSkycommandUser = modified.EnableSkycommand;
            if (!modified.Disabled && !modified.UserExpired && isSkycommandUser)
            {
                using (var random = new RNGCryptoServiceProvider())
                {
                    // A fresh random sender id is made on every link. BitConverter.ToString
                    // renders the 32 bytes as 32 hex pairs joined by 31 hyphens, 95 characters in
                    // all.
                    var ba = new byte[32];
                    random.GetBytes(ba);
                    modified.SkycommandSecretPhrase = BitConverter.ToString(ba);
                }

                // Create a cloud association with this user.
                var senderID = AssociateUserWithSkytunnelAsync(session, modified).Result;
                // The failure state was already saved by RecordAssociationFailure. Returning here
                // skips the update message and the saves below.
                if (senderID == null)
                {
                    // Fail - can't associate with the cloud for some reason
                    return;
                }

                // Guid.Parse throws if the returned id is not in GUID form. The exception reaches
                // the retry handling in ProcessService.
                modified.State.SkycommandUserId = Guid.Parse(senderID);

                // Send addition message about the skycommander
                IXLAVO.ORM.IMessagingServices messaging = serverConnection.MessagingServices;
                var changed = new SkycommandUserChangedMessage
                {
                    ChangeType = ChangeType.update_type,
                    User = UserModel.Create(modified, new CustomFieldConfig
                    {
                        CF_UserEmail = ServiceSettings.CF_UserEmail,
                    }),
                };
                messaging.BroadcastMessage(changed);
            }
            else
            {
                modified.SkycommandSecretPhraseEncrypted = String.Empty;
                RemoveAssociation(session, modified).Wait();

                // Send removal message about the skycommander
                IXLAVO.ORM.IMessagingServices messaging = serverConnection.MessagingServices;
                var changed = new SkycommandUserChangedMessage
                {
                    ChangeType = ChangeType.delete_type,
                    User = UserModel.Create(modified, new CustomFieldConfig
                    {
                        CF_UserEmail = ServiceSettings.CF_UserEmail,
                    }),
                };
                messaging.BroadcastMessage( changed );
            }

            // The state is saved before the user. Both branches reach here with State set, because
            // ClearAssociationFailure creates it when it is missing.
            session.Save(modified.State);
            session.Save(modified);
        }

        /// <summary>
        /// Associate the indicated user with Skycommand through the Skytunnel.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="modified"></param>
        /// <returns>The Skycommand user id, or null when the association failed</returns>
        private async Task<string> AssociateUserWithSkytunnelAsync(ISession session, IXLAVO.Integriti.DbObjects.User modified)
        {
            // Read before the try block, so an exception from this lookup is not recorded as an
            // association failure and propagates to the caller.
            string configurationInformation = modified.CustomFieldAccessor.GetValue(ServiceSettings.CF_UserEmail) as string;
            try
            {
                ValidatePermissions(session, modified);
                var client = await skytunnelSession.ConnectAsync();
                // The session is reopened after the await, so the failure and clear bookkeeping
                // below run on a new session, not on the caller's.
                session = serverConnection.GetSession();

                if (string.IsNullOrEmpty(configurationInformation))
                {
                    throw new ForwarderException(ResourceStrings.FromMilliseconds(287703));
                }

                var associate_req = new AssociateSkyCommandUserMessage
                {
                    SerialNumber = skytunnelSession.SkySerialNumber,
                    SkyCommandUsername = configurationInformation,
                    Token = modified.SkycommandSecretPhrase,
                    // Encodes/translates skycommander id to something more user friendly for scripts, etc
                    UserName = modified.Name.Replace(' ', '_'),
                };

                var response = await client.SendRequestAsync<AssociateSkyCommandUserResponse>(associate_req);
                session = serverConnection.GetSession();
                if (response.ResponseCode != SkyDeviceResponse.ResponseCodes.OK)
                {
                    throw new ForwarderException(response.Message);
                }
                ClearAssociationFailure(session, modified);
                reviewSender.SendReviewTransition(string.Concat(new string[]
                {
                    ResourceStrings.FromMilliseconds(287730),
                    modified.Name,
                    ResourceStrings.FromMilliseconds(287783),
                    configurationInformation,
                    ResourceStrings.FromMilliseconds(10862),
                }), ReviewBase.Transitions.SkycommandUserAssociationSuccess, ReviewBase.Levels.Information);
                return response.SkyCommandUserID.ToString();
            }
            catch (Exception e)
            {
                string error = ResourceStrings.FromMilliseconds(287824) + e.Message;
                // For an AggregateException, the messages of all inner exceptions are joined
                // instead of the outer message.
                if (e is AggregateException aggregate)
                {
                    error = ResourceStrings.FromMilliseconds(287824) + string.Join(ResourceStrings.FromMilliseconds(5261), aggregate.InnerExceptions.Select(x => x.Message));
                }
                RecordAssociationFailure(session, modified, error);
                reviewSender.SendReviewTransition(string.Concat(new string[]
                {
                    ResourceStrings.FromMilliseconds(287869),
                    modified.Name,
                    ResourceStrings.FromMilliseconds(287783),
                    configurationInformation,
                    ResourceStrings.FromMilliseconds(287912),
                    error,
                }), ReviewBase.Transitions.SkycommandUserAssociationFail, ReviewBase.Levels.Information);
                return null;
            }
        }

        /// <summary>
        /// Checks that the user holds at least one permission that allows Skycommand use.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="modified"></param>
        /// <exception cref="ForwarderException"></exception>
        private void ValidatePermissions(ISession session, IXLAVO.Integriti.DbObjects.User modified)
        {
            session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(this.ServiceSettings.ID);
            if (!modified.Permissions.Any(IsPermissionValid))
            {
                throw new ForwarderException(ResourceStrings.FromMilliseconds(182452));
            }
        }

        private bool IsPermissionValid(PermissionQPair permission)
        {
            // == binds tighter than ^, so this passes only when exactly one of Allow being true
            // and Qualifier being null holds.
            if (!(!permission.Deny ^ permission.When == null))
            {
                return false;
            }
            if (permission.What is IXLAVO.Integriti.DbObjects.MenuGroup m)
            {
                return m.SkycommandAreas
                    || m.SkycommandDoors
                    || m.SkycommandInputs
                    || m.SkycommandOutputs
                    || m.SkycommandAuxiliaries
                    || m.SkycommandLifts
                    || m.SkycommandVariables;
            }
            if (permission.What is IXLAVO.Integriti.DbObjects.PermissionGroup p)
            {
                // Permission groups are searched recursively; one valid nested permission is
                // enough.
                return p.Permissions.Any(IsPermissionValid);
            }
            return false;
        }

        /// <summary>
        /// Failed to associate with the backend, generate an integration warning
        /// </summary>
        /// <param name="session"></param>
        /// <param name="modified"></param>
        /// <param name="error"></param>
        private void RecordAssociationFailure(ISession session, IXLAVO.Integriti.DbObjects.User modified, string error)
        {
            var inputs = session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(this.ServiceSettings.ID);
            var warning = new IXLAVO.Integriti.DbObjects.IntegrationWarning
            {
                AffectedEntity = modified,
                AffectedCommunicationHandler = inputs,
                WarningType = IXLAVO.Integriti.DbObjects.WarningType.SkycommandAssociationFailure,
                Details = error,
                CreationDate = DateTime.Now,
            };
            WarningCache.Instance.AddOrUpdateWarning(warning);

            // The state object is created on first need, keyed by the user's id.
            if (modified.State == null)
            {
                modified.State = new UserState(modified.ID);
            }
            modified.State.FailedSkycommandRegistration = true;
            session.Save(modified.State);
        }

        /// <summary>
        /// Remove an integration warning - the indicated user is no longer associated as an error to process at all.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="modified"></param>
        private void ClearAssociationFailure(ISession session, IXLAVO.Integriti.DbObjects.User modified)
        {
            var inputs = session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(this.ServiceSettings.ID);
            var warning = new IXLAVO.Integriti.DbObjects.IntegrationWarning
            {
                AffectedEntity = modified,
                AffectedCommunicationHandler = inputs,
                WarningType = IXLAVO.Integriti.DbObjects.WarningType.SkycommandAssociationFailure,
            };
            WarningCache.Instance.ClearWarnings(warning);

            if (modified.State == null)
            {
                modified.State = new UserState(modified.ID);
            }
            // Association results good
            modified.State.FailedSkycommandRegistration = false;
            modified.State.SkycommandUserId = Guid.Empty;
            session.Save(modified.State);
        }
        
        private Task RemoveAssociation(ISession session, IXLAVO.Integriti.DbObjects.User modified)
        {
            ClearAssociationFailure(session, modified);
            reviewSender.SendReviewTransition(string.Concat(ResourceStrings.FromMilliseconds(182700), modified.Name, ResourceStrings.FromMilliseconds(182739)), ReviewBase.Transitions.SkycommandUserAssociationSuccess, ReviewBase.Levels.Information);
            return Task.CompletedTask;
        }

        #endregion


        #region Utility /  Service control methods
        /// <summary>
        /// Sets the Status description and notifies listeners when the status has changed.
        /// </summary>
        /// <param name="newStatus"></param>
        /// <param name="statusText"></param>
        private void UpdateStatus(Level newStatus, string statusText = "")
        {
            // Setting the same level raises no event and leaves StatusText unchanged.
            if (this.Status == newStatus)
            {
                return;
            }
            this.Status = newStatus;
            this.StatusText = statusText;
            this.OnServiceStatusChanged();
        }

        /// <summary>
        /// Starts the processing thread.
        /// </summary>
        public void Refresh()
        {
            // Calling this again while running does nothing, so the message handler is not
            // subscribed twice.
            if (Running)
            {
                return;
            }
            Running = true;
            RetryFailureCount = 0;
            serverConnection.MessagingServices.MessageReceived += Session_MessageRecieved;
            ServiceHandlerThread = new Thread(ProcessService)
            {
                IsBackground = true,
            };
            ServiceHandlerThread.Start();
        }

        /// <summary>
        /// Stops the processing thread.
        /// </summary>
        public void Reset()
        {
            // Running is cleared before the event is set, so the woken thread sees the stop
            // request. The thread then gets 100 ms to finish before it is interrupted; the
            // interrupt is caught inside ProcessService.
            Running = false;
            syncLock.Set();
            serverConnection.MessagingServices.MessageReceived -= Session_MessageRecieved;
            if (ServiceHandlerThread != null && !ServiceHandlerThread.Join(100))
            {
                ServiceHandlerThread.Interrupt();
            }
            UpdateStatus(Level.Zero);
        }
        #endregion

        #region Disposable Pattern Implementation
        /// <summary>
        /// <see cref="IDisposable.Dispose"/>.
        /// </summary>
        public void Dispose()
        {
            Reset();
        }
        #endregion
    }
}
