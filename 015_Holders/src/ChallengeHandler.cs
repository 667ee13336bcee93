/*
 * Routes operator challenge requests from controllers to a verdict that is sent back to the
 * controller. RequestChallenge either handles a request at once or, when custom security
 * enhancements are loaded, queues it so only one ChallengeRequest runs at a time on a background
 * task. The enhancements are checked first, and if none decides, ProcessChallenge applies the
 * matching challenge definitions with a random pass roll. The static enhancement list is rebuilt
 * after a debounce whenever a CustomEnhancement data change message arrives. Start must be called
 * before any request so that challengeDefinitions is set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using IXLAVO.Util;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.Common.SystemActionScheduler;
using IXLAVO.CompilerServices;
using System.Threading.Tasks;

namespace Holders
{
    /// <summary>
    /// Holds the challenge definition query, the enhancement list and a one-at-a-time request
    /// queue; it subscribes to messaging in Start and unsubscribes in Dispose.
    /// </summary>
    public sealed class ChallengeHandler : IDisposable
    {
        /// <summary>
        /// The queued request now running, or null when idle; it is read and written only under
        /// securityAPILock.
        /// </summary>
        private ChallengeRequest pendingRequest = null;
        private Singletons.DatabaseManager db;
        private readonly object securityAPILock = new object();
        /// <summary>
        /// Requests waiting for the pending one to finish; CompleteRequest takes from it in FIFO
        /// order.
        /// </summary>
        private ConcurrentQueue<ChallengeRequest> postponedChallengesQueue = new ConcurrentQueue<ChallengeRequest>();
        /// <summary>
        /// Supplies the bytes for NextRandom, so challenge rolls come from a cryptographic
        /// generator rather than System.Random.
        /// </summary>
        private readonly RandomNumberGenerator cryptoRandom = RandomNumberGenerator.Create();
        /// <summary>
        /// Merges bursts of enhancement change messages into one reload per 500 ms window.
        /// </summary>
        private ThrottledAction enhancementThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(500d));
        
        
        public ChallengeHandler(Singletons.DatabaseManager item)
        {
            this.db = item;
        }
        
        /// <summary>
        /// Static, so it is shared by every handler instance; onEnhancementChanged replaces the
        /// whole reference instead of editing the list, and readers copy the reference before
        /// walking it.
        /// </summary>
        private static List<EnhancementResult> securityEnhancements = new List<EnhancementResult>();
        
        /// <summary>
        /// Ends the given request and starts the next queued one. Passing null while nothing is
        /// pending also starts the queue, which is how RequestChallenge starts it; passing null
        /// while a request runs does nothing.
        /// </summary>
        public void CompleteRequest(ChallengeRequest inst)
        {
            lock (securityAPILock)
            {
                // Skips stale or duplicate completions, e.g. when Run and the fault continuation
                // both report the same request, so a second call cannot start an extra request.
                if ((inst != this.pendingRequest))
                {
                    return;
                }
                this.pendingRequest = null;
                ChallengeRequest next;
                // Start is called inside the lock, so pendingRequest is set before any other
                // caller can check it.
                if (this.postponedChallengesQueue.TryDequeue(out next))
                {
                    this.pendingRequest = next;
                    this.pendingRequest.Start();
                }
            }
        }
        
        private ObjectQuery<ChallengeDefinition> challengeDefinitions;
        
        public void Start()
        {
            // Builds the definition query with a filter that compares a resource-named field
            // against the Never input option, then loads it without waiting.
            this.challengeDefinitions = new ObjectQuery<ChallengeDefinition>((ISessionProvider)this.db, new FilterExpression(StringResources.GetString(1), ChallengeDefinition.ReqiresOperatorInputOptions.Never));
            this.challengeDefinitions.LoadAsync();
            this.db.MessagingServices.MessageReceived += CurrentSession_MessageReceived;
            // Queues the first enhancement load so the list is filled without waiting for a change
            // message.
            this.enhancementThrottle.Debounce(() => this.CustomRequestProcedureReevaluation(), true);
        }
        
        public void Dispose()
        {
            this.enhancementThrottle.Stop();
            this.db.MessagingServices.MessageReceived -= this.CurrentSession_MessageReceived;
        }
        
        /// <summary>
        /// Only DataChangedMessage for CustomEnhancement triggers a reload; every other message is
        /// ignored.
        /// </summary>
        private void CurrentSession_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            DataChangedMessage msg = (e.Message as DataChangedMessage);
            if ((msg != null))
            {
                if ((msg.ObjectType == typeof(CustomEnhancement)))
                {
                    this.enhancementThrottle.Debounce(() => this.CustomRequestProcedureReevaluation(), true);
                }
            }
        }
        
        /// <summary>
        /// Rebuilds the security enhancement list from the database. It takes enabled enhancements
        /// with the Security_Check trigger, keeps those whose entry point resolved with Success,
        /// sorts them by Index, then swaps the static reference. The session is disposed even if
        /// the query throws.
        /// </summary>
        private void onEnhancementChanged()
        {
            var s = this.db.GetSession();
            try
            {
                List<EnhancementResult> tempSecurity = new List<EnhancementResult>();
                // ToList runs the database query first, so the EnhancementResult constructor runs
                // in memory for each row, not inside the LINQ provider.
                var enhancements = (from e in s.CreateLinqQuery<CustomEnhancement>()
                                    where (e.TriggerType == CustomEnhancement.Trigger.Security_Check) && !e.Disabled
                                    select e).ToList().Select((ce) => new EnhancementResult(ce, StringResources.GetString(50649)));
                foreach (EnhancementResult enh in enhancements)
                {
                    if ((enh.result == CustomCodeManager.GetEntryPointResult.Results.Success))
                    {
                        tempSecurity.Add(enh);
                    }
                }
                // Ascending Index sets the order in which TestAllowedAccess asks each enhancement,
                // so a lower Index decides first.
                tempSecurity.Sort(((x, y) =>
                {
                    return x.custEnhancement.Index.CompareTo(y.custEnhancement.Index);
                }));
                ChallengeHandler.securityEnhancements = tempSecurity;
            }
            finally
            {
                s?.Dispose();
            }
        }
        
        /// <summary>
        /// Looks up the user and door. If either is missing, it only logs and no response is sent.
        /// Otherwise it builds the challenge message stamped with the controller's local time and
        /// UTC offset.
        /// </summary>
        public void RequestChallenge(Controller controller, long sessionId, long issuedForOperatorId, long dId, ChallengeDefinition.DoorDirection doorDirection)
        {
            using (AutoLog log = new AutoLog(LogLevel.Verbose, StringResources.GetString(59)))
            {
                using (var s = this.db.GetSession())
                {
                    User userTarg = s.GetObject<User>(issuedForOperatorId);
                    Door door = s.GetObject<Door>(dId);
                    log.AppendToMessage(StringResources.GetString(114), userTarg?.Name ?? StringResources.GetString(165), doorDirection.ToString(), door?.Name ?? StringResources.GetString(184));
                    if (userTarg != null)
                    {
                        if (door != null)
                        {
                            OperatorChallengeMessage requestMessage = new OperatorChallengeMessage(Guid.Empty, new DateTimeOffset(DateTime.Now, controller.TimeZone.GetUtcOffset(DateTime.Now)), controller.ID, sessionId, userTarg.ID, door.ID);
                            requestMessage.SetDoorDirection(doorDirection);
                            OperatorChallengeMessage processedChallengeMessage = requestMessage;
                            // When enhancements exist, the work is queued so the enhancement code
                            // runs off this thread and one request at a time; otherwise the
                            // challenge is handled at once on the caller's thread.
                            if (ChallengeHandler.securityEnhancements.Any())
                            {
                                this.postponedChallengesQueue.Enqueue(new ChallengeRequest(this, userTarg, door, processedChallengeMessage, doorDirection));
                                // Null matches an idle handler's null pendingRequest, so this
                                // starts the request just queued; if one is already running, the
                                // new one waits.
                                this.CompleteRequest(null);
                            }
                            else
                            {
                                this.ProcessChallenge(userTarg, door, processedChallengeMessage, doorDirection, log);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Decides a challenge from the definitions matching this user, door and direction. A
        /// missing license or no matching definition sends an allow response. A disabled location
        /// state on the side being entered or exited sends a deny and stops. Otherwise each
        /// matching definition is rolled and acted on in turn, and the same message object is
        /// overwritten on each pass.
        /// </summary>
        public void ProcessChallenge(User user, Door door, OperatorChallengeMessage processedChallengeMessage, ChallengeDefinition.DoorDirection doorDirection, AutoLog innerLog)
        {
            List<ChallengeDefinition> challengeDefinitionList = this.challengeDefinitions.challengeDefList.Where((cde) => (
                        (cde.OperatorId == user.ID)
                        && (cde.OptionalDoorId == door.ID)
                        && cde.AppliesTo(doorDirection))).ToList();
            // The license check comes after the definition filter, but either way an allow
            // response is sent without any challenge actions running.
            if (!ControllerCoordinator.Instance.LicenseManager.HasFeature(FeatureType.AllowChallenges))
            {
                innerLog.AppendToMessage(StringResources.GetString(203));
                this.SendResponse(processedChallengeMessage);
                return;
            }
            if ((challengeDefinitionList.Count == 0))
            {
                this.SendResponse(processedChallengeMessage);
                return;
            }
            // Entering checks the InLocation and exiting checks the OutLocation. A LocationStateId
            // of 0 or less, or a user with IgnoreLocationState, skips the check.
            if ((doorDirection == ChallengeDefinition.DoorDirection.Entering))
            {
                Location loc = door.LocationNodes.InLocation;
                if (((loc != null) 
                            && (loc.LocationStateId > 0)))
                {
                    if (!user.IgnoreLocationState)
                    {
                        if (this.LocationIsDisabled(processedChallengeMessage, door.LocationNodes.InLocation))
                        {
                            return;
                        }
                    }
                }
            }
            if ((doorDirection == ChallengeDefinition.DoorDirection.Exiting))
            {
                Location loc = door.LocationNodes.OutLocation;
                if (((loc != null) 
                            && (loc.LocationStateId > 0)))
                {
                    if (!user.IgnoreLocationState)
                    {
                        if (this.LocationIsDisabled(processedChallengeMessage, door.LocationNodes.OutLocation))
                        {
                            return;
                        }
                    }
                }
            }
            foreach (ChallengeDefinition challengeDefinition in challengeDefinitionList)
            {
                processedChallengeMessage.ChallengeDefinitionID = challengeDefinition.ID;
                processedChallengeMessage.ClearanceCondition = challengeDefinition.ClearanceCondition.Name;
                // The roll decides approval; see NextRandom for the range.
                bool approved = this.TestIfPostponed(challengeDefinition, processedChallengeMessage);
                processedChallengeMessage.WasAllowed = approved;
                processedChallengeMessage.RandomSelectionMessage = challengeDefinition.ChallengeMessage;
                // The challenge action runs for every matching definition, and the passed action
                // runs only when the roll approves.
                ActionScheduler.Execute(challengeDefinition.ChallengeAction, new ChallengeActionContext(user, door, challengeDefinition, challengeDefinition.ChallengeMessage, doorDirection));
                if (approved)
                {
                    ActionScheduler.Execute(challengeDefinition.PassedAction, new ChallengeActionContext(user, door, challengeDefinition, challengeDefinition.ChallengeMessage, doorDirection));
                }
                // A response is sent here when the definition never needs operator input, or when
                // the roll failed under the Passed option. Other cases send nothing from this
                // method.
                if (((challengeDefinition.ReqiresOperatorInput == ChallengeDefinition.ReqiresOperatorInputOptions.Never) 
                            || ((approved == false) 
                            && (challengeDefinition.ReqiresOperatorInput == ChallengeDefinition.ReqiresOperatorInputOptions.Passed))))
                {
                    processedChallengeMessage.RequiresInteraction = false;
                    processedChallengeMessage.AbortWithNoResponse = true;
                    this.SendResponse(processedChallengeMessage);
                }
                // The failure message is set after any response above, so only the alarm below
                // sees it on this pass.
                processedChallengeMessage.FailureMessage = ChallengeMessages.DefaultFailureMessage();
                if (challengeDefinition.ShouldRaiseAlarm(approved))
                {
                    DrBuilder.RaiseChallengeCloudAlarm(this.db.MessagingServices, processedChallengeMessage);
                }
            }
        }
        
        /// <summary>
        /// Returns true, after sending a deny response, when the location's state converts to true;
        /// a missing state, or one that is not a LocationState, counts as not disabled.
        /// </summary>
        private bool LocationIsDisabled(OperatorChallengeMessage processedChallengeMessage, Location location)
        {
            LocationState state = (location.LocationState as LocationState);
            if ((state != null))
            {
                if (LocationState.LocationStateToBool(state))
                {
                    ChallengeHandler.SendChallengeResponse(OperatorChallengeResponseMessage.Create(processedChallengeMessage.ControllerID, processedChallengeMessage.ControllerEventID, processedChallengeMessage.UserID, false));
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Returns true only when an enhancement has decided and a response has been sent; false
        /// tells Run to fall back to ProcessChallenge.
        /// </summary>
        private bool TestAllowedAccess(User user, Door door, OperatorChallengeMessage processedChallengeMessage, AutoLog innerLog)
        {
            // A local copy of the reference, so a reload during the loop cannot change the list
            // being walked.
            List<EnhancementResult> SecurityFunc = ChallengeHandler.securityEnhancements;
            if (!SecurityFunc.Any())
            {
                return false;
            }
            using (Api securityAPI = new Api(this.db, ControllerCoordinator.Instance.ApiStateSaver))
            {
                AccessRequestParams ar = new AccessRequestParams();
                ar.User = user;
                ar.Door = door;
                AccessRequestParams accessRequest = ar;
                foreach (EnhancementResult step in SecurityFunc)
                {
                    // Each entry point is called by reflection with a null target, so it must be
                    // static and take the request, the API and its own CustomEnhancement.
                    var result = ((CustomEnhancement.AccessResult)(step.fun.Invoke(null, new object[] {
                                accessRequest,
                                securityAPI,
                                step.custEnhancement})));
                    // The first result other than DontCare wins: Grant sends an allow and any
                    // other value sends a deny, and later enhancements are not asked. If all
                    // return DontCare, nothing is sent.
                    if ((result != CustomEnhancement.AccessResult.DontCare))
                    {
                        bool approve = (result == CustomEnhancement.AccessResult.Grant);
                        ChallengeHandler.SendChallengeResponse(OperatorChallengeResponseMessage.Create(processedChallengeMessage.ControllerID, processedChallengeMessage.ControllerEventID, processedChallengeMessage.UserID, approve));
                        innerLog.AppendToMessage(StringResources.GetString(264), step.name ?? "", result.ToString());
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Sends a response for the message's controller, event and user with true as the last
        /// argument.
        /// </summary>
        private void SendResponse(OperatorChallengeMessage processedChallengeMessage)
        {
            ChallengeHandler.SendChallengeResponse(OperatorChallengeResponseMessage.Create(processedChallengeMessage.ControllerID, processedChallengeMessage.ControllerEventID, processedChallengeMessage.UserID, true));
        }
        
        /// <summary>
        /// Returns whether the roll beats the definition's chance. With a range of 100 and a chance
        /// of 25, rolls 0 to 24 of 0 to 99 pass.
        /// </summary>
        private bool TestIfPostponed(ChallengeDefinition challengeDefinition, OperatorChallengeMessage processedChallengeMessage)
        {
            return (this.NextRandom(challengeDefinition.RandomChallengeRange) < challengeDefinition.RandomChallengeChance);
        }
        
        /// <summary>
        /// Returns a value from 0 to maxValue minus 1, or 0 when maxValue is zero or negative. With
        /// a range of 0, a definition then passes only if its chance is above 0.
        /// </summary>
        private int NextRandom(int maxValue)
        {
            if (maxValue <= 0)
            {
                return 0;
            }
            byte[] bytes = new byte[4];
            this.cryptoRandom.GetBytes(bytes);
            // Four random bytes form an unsigned 32-bit number; taking it modulo maxValue maps it
            // into range, e.g. 1,000,000,007 % 100 is 7.
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxValue);
        }
        
        /// <summary>
        /// Drops the response silently when no connection is found for the controller ID.
        /// </summary>
        internal static void SendChallengeResponse(OperatorChallengeResponseMessage msg)
        {
            ControllerConnection3 ce = ControllerCoordinator.Instance.FindReviewForController(msg.ControllerId);
            if ((ce == null))
            {
                return;
            }
            ce.ProcessChallengeResponse(msg);
        }
        
        /// <summary>
        /// The throttle target; reloads the enhancement list.
        /// </summary>
        private void CustomRequestProcedureReevaluation()
        {
            this.onEnhancementChanged();
        }
        
        /// <summary>
        /// One queued challenge. It keeps everything Run needs, since it runs later on a pool
        /// thread, and it owns the continuation that releases the queue slot if Run throws.
        /// </summary>
        public sealed class ChallengeRequest
        {
            private ChallengeHandler handler;
            private readonly User user;
            private Door door;
            private ChallengeDefinition.DoorDirection doorDirection;
            private OperatorChallengeMessage message;
            private ResponseContinuation continuation;
            
            public ChallengeRequest(ChallengeHandler handler, User user, Door door, OperatorChallengeMessage message, ChallengeDefinition.DoorDirection doorDirection)
            {
                this.handler = handler;
                this.user = user;
                this.door = door;
                this.message = message;
                this.doorDirection = doorDirection;
                this.continuation = new ResponseContinuation(this, handler);
            }
            
            public void Start()
            {
                // The flags mean the continuation runs only when Run faults, not when it finishes
                // or is cancelled.
                Task.Run(new System.Action(this.Run)).ContinueWith(this.continuation.GetContinuation(), TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);
            }
            
            /// <summary>
            /// Enhancements decide first, and ProcessChallenge runs only if none did.
            /// CompleteRequest then releases the slot and starts the next queued request.
            /// </summary>
            private void Run()
            {
                using (AutoLog log = new AutoLog(LogLevel.Verbose, StringResources.GetString(50564)))
                {
                    log.AppendToMessage(StringResources.GetString(114), this.user?.Name ?? StringResources.GetString(165), this.doorDirection.ToString(), this.door?.Name ?? StringResources.GetString(184));
                    if (!this.handler.TestAllowedAccess(this.user, this.door, this.message, log))
                    {
                        this.handler.ProcessChallenge(this.user, this.door, this.message, this.doorDirection, log);
                    }
                    // Not reached if an exception is thrown above; in that case OnFaulted calls
                    // CompleteRequest instead, so the queue does not stall.
                    this.handler.CompleteRequest(this);
                }
                this.continuation = null;
            }
            
            public void ClearContinuation()
            {
                this.continuation = null;
            }
            
            private sealed class ResponseContinuation
            {
                private ChallengeRequest request;
                private ChallengeHandler handler;
                
                public ResponseContinuation(ChallengeRequest request, ChallengeHandler handler)
                {
                    this.request = request;
                    this.handler = handler;
                }
                
                public Action<Task> GetContinuation()
                {
                    return new Action<Task>(this.OnFaulted);
                }
                
                /// <summary>
                /// task.Wait rethrows the task's fault, so the catch logs it and then releases this
                /// request's queue slot.
                /// </summary>
                private void OnFaulted(Task task)
                {
                    try
                    {
                        task.Wait();
                    }
                    catch (Exception ex)
                    {
                        LogFactory.Global.Log(LogLevel.Error, ex, StringResources.GetString(51307));
                        this.handler.CompleteRequest(this.request);
                        this.request.ClearContinuation();
                    }
                }
            }
        }
    }
}
