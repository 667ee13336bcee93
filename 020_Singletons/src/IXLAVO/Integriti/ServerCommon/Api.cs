/*
 * Exposes server-side data access, action dispatch and logging to API callers, using one ORM
 * session that all object reads, writes and queries run through unless the caller passes its own
 * session. AssignOperator swaps that session for one bound to an operator, and the operator's
 * feature permissions then gate SendAction and supply the actor for reviews. Saves are routed by
 * object type: reviews go to the provider's review tracking, state types go to the write-behind
 * cache, and everything else goes to the session after any missing ID is allocated. Bus messages
 * are re-raised to this object's own subscribers, and Dispose must be called to release the
 * session and the bus subscription.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes.DTO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.ORM.XML;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Permissions;
using Singletons;
using IXLAVO.Logging;
using RS = Singletons.Strings;

namespace IXLAVO.Integriti.ServerCommon
{
    public partial class Api : IApi, IDisposable
    {

        /// <summary>
        /// Counts live instances in a static counter shared by all Api objects, opens the default
        /// session and subscribes to the shared message bus.
        /// </summary>
        public Api(DatabaseManager dbManager,WriteBehindCache stateSaver)
        {
            var num = System.Threading.Interlocked.Increment(ref sm_instanceCount);
            // The counter is only reported, never enforced: the eleventh concurrent instance and
            // every later one each write an info log line.
            if (num > 10) Log.Write(LogLevel.Info, RS.Api_LogInstanceCountHigh, num);

            m_dbManager = dbManager;
            m_stateSaver = stateSaver;
            Session = m_dbManager.GetSession();
            m_messageBus = m_dbManager.MessagingServices;
            // The bus holds a reference to this handler, so an Api that is never disposed keeps
            // receiving and relaying messages.
            m_messageBus.MessageReceived += m_messageBus_MessageReceived;
        }

        private ISession Session { get; set; }
        /// <summary>
        /// Updated only through Interlocked, so instances created or disposed on different threads
        /// keep the count consistent.
        /// </summary>
        private static int sm_instanceCount;
        private DatabaseManager m_dbManager = null;
        private WriteBehindCache m_stateSaver = null;
        private Operator m_sessionOperator;
        /// <summary>
        /// When true, SaveReview drops reviews without tracking them.
        /// </summary>
        public bool IsThirdParty { get; set; } = false;

        public void Dispose()
        {
            // Disposes whichever session is current, either the default one or the operator
            // session installed by AssignOperator.
            if (Session != null) Session.Dispose();
            var count = System.Threading.Interlocked.Decrement(ref sm_instanceCount);
            m_messageBus.MessageReceived -= m_messageBus_MessageReceived;
        }

        /// <summary>
        /// Everything that uses Session afterwards runs under the operator session, and SendAction
        /// and reviews read their permissions and actor from this operator.
        /// </summary>
        public void AssignOperator(Operator op)
        {
            m_sessionOperator = op;

            if (Session != null) Session.Dispose();
            // The old session is disposed first, so objects loaded through it should not be reused
            // after this call.
            Session = new OperatorSession(m_dbManager.GetSession(), m_sessionOperator);
        }

        private IXLAVO.ORM.IMessagingServices m_messageBus;

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Relays bus messages to this object's subscribers with this Api as the sender, not the
        /// bus.
        /// </summary>
        private void m_messageBus_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Takes one snapshot of the subscriber list, so handlers added or removed during
            // dispatch do not affect this round, and it returns early when nobody listens.
            var del = MessageReceived?.GetInvocationList();
            if (del == null || !del.Any()) return;
            // A data-change message is rebuilt as a new DataChangedMessage object, and its header
            // fields (ID, RequestID, operator context, sender, target, bus) are copied across so
            // replies can still be correlated.
            var dataChanged = e.Message as IXLAVO.ORM.DataChangedMessage;
            if (dataChanged!=null)
            {
                var chType = dataChanged.ChangeType;
                var tyName = dataChanged.TypeName;
                var items = dataChanged.Identities;
                var dataChangedMessage = new IXLAVO.ORM.DataChangedMessage(chType, tyName, items);//change the type
                e = new MessageReceivedEventArgs(dataChangedMessage);
                e.Message.ID = dataChanged.ID;
                e.Message.RequestID = dataChanged.RequestID;
                e.Message.OperatorContext = dataChanged.OperatorContext;
                e.Message.Sender = dataChanged.Sender;
                e.Message.Target = dataChanged.Target;
                e.Message.MessagingServices = dataChanged.MessagingServices;
            }

            foreach (var handler in del.OfType<EventHandler<MessageReceivedEventArgs>>())
            {
                handler(this, e);
            }
        }

        public void LogError(string sMessage)
        {
            Log.Write(LogLevel.Error, RS.Common_String, sMessage);
        }

        public void LogWarning(string sMessage)
        {
            Log.Write(LogLevel.Warn, RS.Common_String, sMessage);
        }

        public void LogTrace(string sMessage)
        {
            Log.Write(LogLevel.Trace, RS.Common_String, sMessage);
        }

        /// <summary>
        /// Records a review immediately through the provider. Unlike SaveReview, it does not check
        /// IsThirdParty.
        /// </summary>
        public void WriteReview(string sMessage, ReviewBase.Levels level)
        {


            var now = DateTimeOffset.Now;
            // Uses the operator's actor when an operator is assigned, otherwise the server
            // instance's actor, and a null actor if neither exists.
            var actor = m_sessionOperator?.Actor ?? m_dbManager.ServerInstance?.Actor;

            var rev = new Review(now, actor, ReviewBase.Transitions.API, level, sMessage, null);
            m_dbManager.CurrentProvider.TrackReview(rev);
        }

        /// <summary>
        /// Returns the stored properties for the site, or a new object when none exist. Nothing is
        /// saved here, so the caller decides whether to persist the filled-in values.
        /// </summary>
        public SiteProperties GetEffectiveSiteProperties(int siteId)
        {
           
            var siteProps = Session.GetObject<SiteProperties>(siteId) ?? new SiteProperties(siteId);
            // Null or MinValue fields act as "unset" markers. If any single one is unset, all
            // seven fields are overwritten from the site defaults, including those that were
            // already set.
            if (siteProps.LockOutDuration == null||siteProps.LoginTimeout==null ||siteProps.MinimumPasswordLen==TimeSpan.MinValue||siteProps.MinimumPasswordPeriod==DateTime.MinValue|| siteProps.PasswordExpiryDuration== DateTime.MinValue||siteProps.PensionerAccessDisable==null||siteProps.BackendRetentionPolicy==null)
            {
                // Example: a stored row with LoginTimeout set but LockOutDuration null gets both
                // values replaced from the defaults table. TimeSpan.Parse throws FormatException
                // if a default string is not a valid time span.
                var table = ControllerIdAllocator.LoadSiteDefaults(Session, siteId);
                siteProps.LockOutDuration = TimeSpan.Parse(table.LockOutDuration);
                siteProps.LoginTimeout = TimeSpan.Parse(table.LoginTimeout);
                var minimumPasswordLen = table.MinimumPasswordLen;
                // A default with no value leaves MinimumPasswordPeriod or PasswordExpiryDuration
                // at DateTime.MinValue, which still counts as unset, so the defaults are loaded
                // again on the next call.
                siteProps.MinimumPasswordLen = minimumPasswordLen.HasValue ? minimumPasswordLen.Value : TimeSpan.Zero;
                var minimumPasswordPeriod = table.MinimumPasswordPeriod;
                siteProps.MinimumPasswordPeriod = minimumPasswordPeriod.HasValue ? minimumPasswordPeriod.Value : DateTime.MinValue;
                var passwordExpiryPeriod = table.PasswordExpiryDuration;
                siteProps.PasswordExpiryDuration = passwordExpiryPeriod.HasValue ? passwordExpiryPeriod.Value : DateTime.MinValue;
                siteProps.PensionerAccessDisable = table.PensionerAccessDisable;
                siteProps.BackendRetentionPolicy = table.KeepBackendDaysDefault;
            }
          return siteProps;
        }

        /// <summary>
        /// Runs permission checks, then serializes and broadcasts the action without waiting for
        /// any result.
        /// </summary>
        public void SendAction(IXLAVO.Integriti.DbObjects.Action action, IXLAVO.Integriti.DbObjects.ActionEdgeType edge)
        {
            // The null-conditional chain gives a bool?, and only an explicit false blocks. With no
            // operator assigned, every value is null and none of the three checks applies.
            var hasCoreLogic = m_sessionOperator?.OperatorType?.FeaturePermissions?.CoreLogicPresence;
            if (hasCoreLogic == false)
            {
                throw new IXLAVO.Integriti.Common.Exceptions.IntegritiException(RS.Api_ExThirdPartyCoreLogicDisabled);
            }

            var hasDoorAutoActions = m_sessionOperator?.OperatorType?.FeaturePermissions?.SendOverrideCommands;
            if (hasDoorAutoActions == false)
            {
                // Without override permission, SetController actions and door actions of any
                // non-Normal genre are rejected, while Normal door actions pass on to the next
                // check.
                if (action.ActionType == IXLAVO.Integriti.DbObjects.ActionType.SetController || ((action is IXLAVO.Integriti.DbObjects.DoorActionBase drActn) && drActn.Genre != IXLAVO.Integriti.DbObjects.DoorActionGenre.Normal))
                {
                    throw new IXLAVO.Integriti.Common.Exceptions.IntegritiException(RS.Api_ExThirdPartyDisabled);
                }
            }
            var hasDoorConsts = m_sessionOperator?.OperatorType?.FeaturePermissions?.CanLatchUnlockDoors;
            if (hasDoorConsts == false)
            {
                if (action is IXLAVO.Integriti.DbObjects.DoorActionBase drActn1)
                {
                    // Without latch/unlock permission, an unlock with a zero UnlockTime is
                    // rejected. Example: an unlock lasting five seconds passes, while one with
                    // TimeSpan.Zero throws.
                    if (drActn1.GetActionToTake(edge) == IXLAVO.Integriti.DbObjects.ActionPredicate.Unlock)
                    {
                        if (drActn1.UnlockTime == TimeSpan.Zero)
                        {
                            throw new IXLAVO.Integriti.Common.Exceptions.IntegritiException(RS.Api_ExMustUseLocalLogic);
                        }
                    }
                }
            }

            var ser = new DBObjectXMLSerializer(Session as IDBObjectGetter);
            // Runs before Serialize(action), so anything it changes on the action is included in
            // the broadcast payload.
            Action_SetAuth(action);
            var msg = new IXLAVO.Integriti.DbObjects.Messages.InvokeActionMessage(
                        Guid.NewGuid(), ser.Serialize(action),
            m_sessionOperator != null ? ser.Serialize(m_sessionOperator) : null,
            edge);

            // Runs before the broadcast, in both SendAction and SendAction_WaitForResponse.
            SubAction(action, edge);
            m_messageBus.BroadcastMessage(msg);
        }

        /// <summary>
        /// Builds the same message as SendAction but performs none of its feature-permission checks
        /// before sending.
        /// </summary>
        public IXLAVO.Integriti.DbObjects.Messages.AsyncOperationState SendAction_WaitForResponse(IXLAVO.Integriti.DbObjects.Action action, IXLAVO.Integriti.DbObjects.ActionEdgeType edge, TimeSpan timeout)
        {
            var ser = new DBObjectXMLSerializer(Session as IDBObjectGetter);
            Action_SetAuth(action);
            var msg = new IXLAVO.Integriti.DbObjects.Messages.InvokeActionMessage(
                        Guid.NewGuid(), ser.Serialize(action),
            m_sessionOperator != null ? ser.Serialize(m_sessionOperator) : null,
                        edge);
            SubAction(action, edge);

            return WaitForMessageResponse(msg, timeout);
        }

        public void InvokeNonProgrammableAction(InvokeNonProgrammableActionMessage msg)
        {
            m_messageBus.BroadcastMessage(msg);
        }

        public IXLAVO.Integriti.DbObjects.Messages.AsyncOperationState InvokeNonProgrammableAction_WaitForResponse(InvokeNonProgrammableActionMessage msg, TimeSpan timeout)
        {
            return WaitForMessageResponse(msg, timeout);
        }

        /// <summary>
        /// Sends the message and blocks until a reply reaches a final state or the timeout expires,
        /// then returns the last state seen.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Messages.AsyncOperationState WaitForMessageResponse(IXLAVO.ORM.Message message, TimeSpan timeout)
        {
            IXLAVO.ORM.SynchronousRequestManager msgMgr = new IXLAVO.ORM.SynchronousRequestManager(m_dbManager.MessagingServices);

            try
            {
                // Stays Waiting if the wait ends without any reply, and otherwise ends as the
                // state of the last InvokeActionStatusMessage received, which can be a non-final
                // state such as progress.
                AsyncOperationState ret = AsyncOperationState.Waiting;
                string description = null;


                // The timeout is truncated to whole milliseconds and cast to int, so a 1.5 ms
                // timeout becomes 1.
                var response = msgMgr.SendWaitForCondition<IXLAVO.Integriti.DbObjects.Messages.InvokeActionStatusMessage>(message, (int)timeout.TotalMilliseconds, reply =>
                {
                    ret = reply.State;
                    description = reply.Description;

                    // Success, Failed and Cancelled end the wait, and any other state keeps it
                    // open for further replies.
                    if ((reply.State == AsyncOperationState.Success) || (reply.State == AsyncOperationState.Failed) || (reply.State == AsyncOperationState.Cancelled))
                    {
                        ret = reply.State;
                        return true;
                    }
                    else
                    {
                        // not a final state, wait for another response
                        return false;
                    }
                });

                return ret;
            }
            finally
            {
                // The request manager is disposed on every path, including when the wait throws.
                if (msgMgr != null)
                    msgMgr.Dispose();
            }
        }

        /// <summary>
        /// Save the obj, uses the users current session.
        /// </summary>
        /// <param name="obj"></param>
        public void Save(object obj)
        {
            DoSave(Session, obj);
        }

        /// <summary>
        /// The type checks are independent, so one object can match several branches. An ID is
        /// allocated only when the entity passes the hardware-limit check and its ID is still 0,
        /// and an existing nonzero ID is never replaced.
        /// </summary>
        private void DoSave(ISession s, object obj)
        {
            if (obj is IXLAVO.Integriti.DbObjects.GlobalEntity entity)
            {
                // The unbraced inner if means the ID is allocated only when the limit check
                // returns true.
                if (CheckHardwareLimits(entity))
                    if (entity.ID == 0)
                    {
                        entity.ID = ControllerIdAllocator.FindAllocatedId(s, (ushort)entity.PartitionOrControllerID, entity.GetType());

                    }
            }
            if (obj is IXLAVO.Integriti.DbObjects.ControllerEntity controllerEntity)
            {
                if (CheckHardwareLimits(controllerEntity))
                {
                    if (controllerEntity.ID == 0)
                    {
                        controllerEntity.ID = ControllerIdAllocator.FindAllocatedId(s, (ushort)controllerEntity.ControllerID, controllerEntity.GetType());
                    }
                }
            }
            if (obj is IXLAVO.Integriti.DbObjects.ControllerBase controllerBase)
            {
                if (CheckHardwareLimits(controllerBase))
                {
                    if (controllerBase.ID == 0)
                    {
                        // The new controller ID is allocated for this machine and then has the
                        // controller type encoded into it.
                        controllerBase.ID = IXLAVO.Integriti.DbObjects.ControllerBase.SetControllerTypeInID(ControllerIdAllocator.AllocateControllerId(s, MachineSettings.MachineId, controllerBase.ControllerType), controllerBase.ControllerType);
                    }
                }
            }
            // Reviews and state types return early and never reach the session's Save.
            if (obj is IXLAVO.Integriti.DbObjects.Review review)
            {

                SaveReview(review);
                return;
            }
            else if (obj is IXLAVO.ORM.DBObject dbobj)
            {
                // State types are queued on the write-behind cache instead of being written
                // through the session passed in, so the session argument has no effect on them.
                if (WriteBehindCache.IsStateType(dbobj.GetType()))
                {
                    m_stateSaver.Enqueue(dbobj);
                    return;
                }
            }

            s.Save(obj);
        }

        /// <summary>
        /// Fills in a missing actor, then hands the review to the provider. Third-party APIs drop
        /// reviews silently.
        /// </summary>
        private void SaveReview(IXLAVO.Integriti.DbObjects.Review rev)
        {
            if (IsThirdParty) return;

            // An Actor_ID of 0 means no actor has been set, so the same operator-then-server
            // fallback as in WriteReview is applied.
            if (rev.Actor_ID == 0)
            {
                rev.SetActor(m_sessionOperator?.Actor ?? m_dbManager.ServerInstance?.Actor);
            }
            m_dbManager.CurrentProvider.TrackReview(rev);
        }

        /// <summary>
        /// De-Serialize the given string into the specified class
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="src"></param>
        /// <returns></returns>
        public T DeSerialize<T>(string src) where T : class
        {
            return SerializeHelper.DeserializeItem<T>(src);
        }

        /// <summary>
        /// Serialize the given item to a string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        public string Serialize<T>(T item) where T : class
        {
            return SerializeHelper.SerializeItemForHumans(item);
        }

        /// <summary>
        /// Remove the given object in the current session
        /// </summary>
        /// <param name="obj"></param>
        public void Remove(object obj)
        {
            Session.Delete(obj);
        }

        /// <summary>
        /// Get the specific object from the current session
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <returns></returns>
        public T GetObject<T>(object id)
        {
            T o = Session.GetObject<T>(id);
            return o;
        }

        /// <summary>
        /// Get a queryable for the specific type in the current session
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public System.Linq.IOrderedQueryable<T> Query<T>()
        {
            var session = Session;
            var query = session.CreateLinqQuery<T>();
            return query;
        }

        /// <summary>
        /// Get a new session object for this api
        /// </summary>
        /// <returns></returns>
        public object GetSession()
        {
            if (m_sessionOperator != null)
            {
                return new OperatorSession(m_dbManager.GetSession(), m_sessionOperator);
            }

            return m_dbManager.GetSession();
        }

        /// <summary>
        /// End an api session object
        /// </summary>
        /// <param name="session"></param>
        public void EndSession(object session)
        {
            // The is check fails for null as well as for non-session objects, so both cases throw
            // ArgumentException.
            var ormSession = session as IXLAVO.ORM.ISession;
            if (!(session is IXLAVO.ORM.ISession))
            {
                throw new ArgumentException(RS.Api_ExInvalidSession);
            }
            ormSession.Dispose();
        }

        /// <summary>
        /// Save the obj
        /// </summary>
        /// <param name="obj"></param>
        public void Save(object obj, object session)
        {
            // Session objects from GetSession are accepted here, and save routing follows DoSave,
            // so reviews and state types ignore this session.
            var IntSession = session as IXLAVO.ORM.ISession;
            if (IntSession == null) throw new ArgumentException(RS.Api_ExInvalidSession);
            DoSave(IntSession, obj);
        }

        /// <summary>
        /// Remove the specificd object from the object session
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="session"></param>
        public void Remove(object obj, object session)
        {
            var IntSession = session as IXLAVO.ORM.ISession;
            if (!(session is IXLAVO.ORM.ISession))
            {
                throw new ArgumentException(RS.Api_ExInvalidSession);
            }
            IntSession.Delete(obj);
        }

        /// <summary>
        /// Get the specific object from the session
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        public T GetObject<T>(object id, object session)
        {
            var IntSession = session as IXLAVO.ORM.ISession;
            if (!(session is IXLAVO.ORM.ISession))
            {
                throw new ArgumentException(RS.Api_ExInvalidSession);
            }
            return IntSession.GetObject<T>(id);
        }

        /// <summary>
        /// Get a queryable object for the given object type from the session specified
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="session"></param>
        /// <returns></returns>
        public System.Linq.IOrderedQueryable<T> Query<T>(object session)
        {
            var IntSession = session as IXLAVO.ORM.ISession;
            if (!(session is IXLAVO.ORM.ISession))
            {
                throw new ArgumentException(RS.Api_ExInvalidSession);
            }
            var query = IntSession.CreateLinqQuery<T>();
            return query;
        }

        //---------------------------------
#region IApiSession
        /// <summary>
        ///  Create a new session that can use used independently from the Api Session and can be shared between the threads
        /// </summary>
        /// <returns></returns>
        public IApiSession CreateSession()
        {
            return new ApiSession(this);
        }

#endregion
    }
}
