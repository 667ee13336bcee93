/*
 * Runs visitor check-in and check-out against a database connection and reports each outcome in a
 * reply object. Start attaches a message handler, runs CheckOutVisitors and starts a non-reentrant
 * timer that calls UpdateVisitorCounts. Stop runs CheckInVisitors, detaches the handler and
 * suspends the timer. Each public operation opens its own session and starts with Success false.
 * It sets Success to true only if nothing throws; otherwise it logs the exception and copies its
 * message into ErrorMessage. Check-in and check-out load a visit by id, apply the configuration's
 * defaults for that stage, save the changes and start any configured serialized action with the
 * visit and the cached operator.
 */
#region

using System;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System.Collections.Generic;
using static IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration;
using static IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.Scheduler.Actions;
#endregion

namespace Singletons
{
    public partial class VisitorService
    {
        /// <summary>
        /// Supplies both the sessions opened by every operation and the messaging service that
        /// Start and Stop subscribe to.
        /// </summary>
        private readonly DatabaseManager Connection;
        /// <summary>
        /// Static, so it is shared by every VisitorService instance; a null operatorId leaves it
        /// unchanged, so the action context then gets whichever operator was loaded last, or null.
        /// </summary>
        private static Operator cachedOperator;
        /// <summary>
        /// Set by Start and checked by Stop, which does nothing before Start has run.
        /// </summary>
        private bool started;
        private EventHandler statusChanged;
        private DateTimeOffset lastSyncTime;
        /// <summary>
        /// Created in Start; Stop sets both its due time and its period to Timeout.Infinite, which
        /// halts the callbacks without disposing the timer.
        /// </summary>
        private NonReEntrantTimer timer;
        private readonly ThrottledAction insertThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(500d));
        private readonly ThrottledAction clearThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(500d));
        private readonly object syncLock = new object();
        private Dictionary<string, DoorEntry> endVisitSessions = new Dictionary<string, DoorEntry>();

        public VisitorService(DatabaseManager connection)
        {
            Connection = connection;
        }

        private Dictionary<string, DoorEntry> CurrentEndVisitSessions
        {
            get { return endVisitSessions; }
            set { endVisitSessions = value; }
        }

        private event EventHandler Updated
        {
            add { statusChanged += value; }
            remove { statusChanged -= value; }
        }

        public void Start()
        {
            // The handler is attached before CheckOutVisitors runs, so messages raised during that
            // pass already reach OnReviewInserted.
            Connection.MessagingServices.MessageReceived += OnReviewInserted;
            started = true;
            CheckOutVisitors();
            // The 30-second interval becomes 30000 ms and is passed as the timer's last argument.
            TimeSpan interval = TimeSpan.FromSeconds(30d);
            timer = new NonReEntrantTimer(UpdateVisitorCounts, ResourceStrings.FromMilliseconds(105506), null, (int)interval.TotalMilliseconds);
        }

        public void Stop()
        {
            // Without this guard, a Stop before Start would reach timer.Change while timer is
            // still null.
            if (!started)
            {
                return;
            }
            // CheckInVisitors runs while the message handler is still attached; the handler is
            // detached only afterwards.
            CheckInVisitors();
            Connection.MessagingServices.MessageReceived -= OnReviewInserted;
            timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public VisitorManagementVisitReply ApplyVisitorDefaults(Guid configurationId)
        {
            var reply = new VisitorManagementVisitReply { Success = false };
            try
            {
                using (ISession session = Connection.GetSession())
                {
                    VisitorManagementConfiguration configuration = session.GetObject<VisitorManagementConfiguration>(configurationId);
                    // Passing null as the visit means the defaults for the Saved stage fill a
                    // visit produced from the configuration alone.
                    reply.Visit = CreateVisitFromDefaults(configuration, VisitorDefaultSetOn.Saved, null);
                }
                // Success is set only after the session is disposed, so an exception thrown while
                // the session closes still leaves Success false.
                reply.Success = true;
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, ResourceStrings.FromMilliseconds(105565));
                reply.ErrorMessage = e.Message;
            }
            return reply;
        }

        public VisitorManagementVisitReply ProcessVisit(VisitorManagerVisit visit, User user)
        {
            var reply = new VisitorManagementVisitReply { Success = false };
            try
            {
                // Delegates to the two-argument SaveVisit; the visit it returns is placed in the
                // reply.
                reply.Visit = SaveVisit(visit, user);
                reply.Success = true;
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, ResourceStrings.FromMilliseconds(105662));
                reply.ErrorMessage = e.Message;
            }
            return reply;
        }

        public VisitorManagementVisitReply ProcessVisitRecord(VisitorManagerVisit visit, User user)
        {
            var reply = new VisitorManagementVisitReply { Success = false };
            try
            {
                // Follows the same flow as ProcessVisit; only the resource message written to the
                // log differs.
                reply.Visit = SaveVisit(visit, user);
                reply.Success = true;
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, ResourceStrings.FromMilliseconds(105751));
                reply.ErrorMessage = e.Message;
            }
            return reply;
        }

        public VisitorManagementReply SaveVisit(VisitorManagerVisit visit)
        {
            var reply = new VisitorManagementReply { Success = false };
            try
            {
                using (ISession session = Connection.GetSession())
                {
                    // The visitor is saved only when ResetVisitor returns true; the visit itself
                    // is deleted in either case, within the same session.
                    if (ResetVisitor(session, visit.AssociatedVisitConfiguration, visit.Visitor))
                    {
                        session.Save(visit.Visitor);
                    }
                    session.Delete(visit);
                }
                reply.Success = true;
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, ResourceStrings.FromMilliseconds(105840));
                reply.ErrorMessage = e.Message;
            }
            return reply;
        }

        public VisitorManagementReply CheckInVisitor(Guid visitId, long? operatorId)
        {
            var reply = new VisitorManagementReply { Success = false };
            try
            {
                using (ISession session = Connection.GetSession())
                {
                    // Example: with cached operator ID 5, operatorId 7 reloads the operator, while
                    // operatorId 5 or null keeps the cached one.
                    if (operatorId.HasValue && (cachedOperator == null || cachedOperator.ID != operatorId.Value))
                    {
                        cachedOperator = session.GetObject<Operator>(operatorId);
                    }

                    VisitorManagerVisit visit = session.GetObject<VisitorManagerVisit>(visitId);
                    // Loads the visitor again as a User by its ID, so that its state and its
                    // Disabled flag can be changed and saved.
                    User user = session.GetObject<User>(visit.Visitor.ID);

                    // The user's state is recalculated only when the configuration names a default
                    // check-in location; the state is saved before the user.
                    if (visit.AssociatedVisitConfiguration.DefaultCheckInVisitorLocation != null)
                    {
                        UserState state = CalculateUserState(user, visit.AssociatedVisitConfiguration.DefaultCheckInVisitorLocation);
                        user.State = state;
                        session.Save(user.State);
                        session.Save(user);
                    }

                    // Only visitors configured to activate at check-in are enabled here; for any
                    // other activation time, Disabled is left as it was.
                    if (visit.AssociatedVisitConfiguration.ActivationTime == VisitorActivationTime.CheckIn)
                    {
                        user.Disabled = false;
                    }
                    session.Save(user);

                    // The check-in time is set before the defaults are applied. The visit returned
                    // by CreateVisitFromDefaults replaces the local one and is what is saved,
                    // messaged and passed to the action.
                    visit.CheckInTime = new DateTimeOffset(DateTime.Now);
                    visit = CreateVisitFromDefaults(visit.AssociatedVisitConfiguration, VisitorDefaultSetOn.CheckIn, visit);
                    session.Save(visit);
                    session.Save(user);

                    // The host is messaged automatically only when the configuration's
                    // ContactHostType is Auto.
                    if (visit.AssociatedVisitConfiguration.ContactHostType == HostContactOptions.Auto)
                    {
                        QueueVisitorMessage(visit);
                    }

                    if (!string.IsNullOrEmpty(visit.AssociatedVisitConfiguration.CheckInAction))
                    {
                        // The returned task is not awaited, so reply.Success does not depend on
                        // whether the action completes.
                        TaskAction.ExecuteSerializedActionAsync(visit.AssociatedVisitConfiguration.CheckInAction, new VisitorManagementContext { Visit = visit, Operator = cachedOperator });
                    }
                }
                reply.Success = true;
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, ResourceStrings.FromMilliseconds(105933));
                reply.ErrorMessage = e.Message;
            }
            return reply;
        }

        public VisitorManagementReply CheckOutVisitor(Guid visitId, long? operatorId)
        {
            var reply = new VisitorManagementReply { Success = false };
            try
            {
                using (ISession session = Connection.GetSession())
                {
                    if (operatorId.HasValue && (cachedOperator == null || cachedOperator.ID != operatorId.Value))
                    {
                        cachedOperator = session.GetObject<Operator>(operatorId);
                    }

                    VisitorManagerVisit visit = session.GetObject<VisitorManagerVisit>(visitId);
                    // The check-out time is set before the CheckOut defaults are applied, and the
                    // visit they return is the one used from here on.
                    visit.CheckOutTime = new DateTimeOffset(DateTime.Now);
                    visit = CreateVisitFromDefaults(visit.AssociatedVisitConfiguration, VisitorDefaultSetOn.CheckOut, visit);

                    if (ResetVisitor(session, visit.AssociatedVisitConfiguration, visit.Visitor))
                    {
                        session.Save(visit.Visitor);
                    }

                    // If the visitor still has an active visit at the current time, their latest
                    // visit is handed to the two-argument SaveVisit together with that visit's own
                    // visitor.
                    if (HasActiveVisit(visit.Visitor, DateTimeOffset.Now))
                    {
                        VisitorManagerVisit latestVisit = FindLatestVisit(visit.Visitor);
                        if (latestVisit != null)
                        {
                            SaveVisit(latestVisit, latestVisit.Visitor);
                        }
                    }

                    if (!string.IsNullOrEmpty(visit.AssociatedVisitConfiguration.CheckOutAction))
                    {
                        TaskAction.ExecuteSerializedActionAsync(visit.AssociatedVisitConfiguration.CheckOutAction, new VisitorManagementContext { Visit = visit, Operator = cachedOperator });
                    }

                    // The visit is saved only when change tracking reports edits on the visit or
                    // on its visitor.
                    if (visit.GetChanges().HasChanges || visit.Visitor.GetChanges().HasChanges)
                    {
                        session.Save(visit);
                    }

                    // With KeepVisitor set to Never, the visit is deleted first and then its
                    // visitor, in the same session.
                    if (visit.AssociatedVisitConfiguration.KeepVisitor == VisitorPersistor.Never)
                    {
                        session.Delete(visit);
                        session.Delete(visit.Visitor);
                    }
                }
                reply.Success = true;
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, ResourceStrings.FromMilliseconds(106018));
                reply.ErrorMessage = e.Message;
            }
            return reply;
        }
    }
}
