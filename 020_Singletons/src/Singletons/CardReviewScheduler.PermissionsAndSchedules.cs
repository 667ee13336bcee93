/*
 * Runs separate maintenance passes, and each pass opens its own session from CreateSession and
 * disposes it when done. The permissions pass builds a credential filter for the current time and
 * rewrites UserActive on the matching rows of two permission tables. It then runs a stored command
 * over the enabled permission-group IDs in batches. The operator pass disables operators whose
 * security-policy period has run out since they were last verified, and it logs a warning review
 * for each one. The door pass loads schedules whose state disagrees with the clock, plus every
 * in-schedule row, and UpdateDoorSchedules sets their states and queues door reviews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.XML;
using IXLAVO.Integriti.Common;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        #region Regular Functionality

        private void ExpirePermissions()
        {
            using (ISession session = CreateSession())
            {
                DateTimeOffset now = DateTimeOffset.Now;

                // The enabled group IDs are read before any row is saved. They are used only by
                // the batched command after both loops.
                HashSet<long> enabledPermissionGroups = PermissionGroup.GetEnabledPermissionGroupIDs();

                // One filter built for a single instant is applied to both permission tables.
                FilterExpression filter = BuildCredentialFilter(now, ResourceStrings.FromMilliseconds(18243));

                // ToList materialises the matches before any Save runs in the loop.
                foreach (var perm in session.CreateQuery<PermissionGroupPermission>().Where(filter).ToList())
                {
                    perm.UserActive = !perm.IsActive;
                    session.Save(perm);
                }

                foreach (var perm in session.CreateQuery<UserPermission>().Where(filter).ToList())
                {
                    perm.UserActive = !perm.IsActive;
                    session.Save(perm);
                }

                // Each batch holds at most 500 IDs. For example, 1,200 enabled groups give batches
                // of 500, 500 and 200, so the command runs three times. With no enabled groups it
                // never runs.
                foreach (IEnumerable<long> chunk in Misc.SplitEnumerable<long>(enabledPermissionGroups, 500))
                {
                    session.ExecuteNonQuery(ResourceStrings.FromMilliseconds(19514), new object[] { chunk.ToList() });
                }
            }
        }

        #endregion

        private void ReviewOperatorPolicies()
        {
            using (ISession session = CreateSession())
            {
                SystemSettings _settings = session.CreateQuery<SystemSettings>().FirstOrDefault();

                foreach (Operator op in session.CreateQuery<Operator>()
                    .Where(new EqualsCriteria(nameof(Operator.UserIsDisabled), false)).ToList())
                {
                    // An operator is skipped if the policy is null or its Days is zero or less.
                    SecurityPolicy policy = _settings.GetSecurityPolicy(op.SecurityPolicyID);

                    if (policy != null && policy.Days > 0)
                    {
                        // has the period expired
                        DateTimeOffset lastverify = op.LastVerified;
                        // Example: an operator last verified 10 days ago under a 7-day policy
                        // passed the limit 3 days ago, so the operator is disabled.
                        if (lastverify.AddDays(policy.Days) < DateTimeOffset.Now)
                        {
                            op.UserIsDisabled = true;
                            session.Save(op);

                            //Write a warning to the Historic Event log
                            Review review =
                                new Review(DateTimeOffset.Now, context.LocalServer.Name, ReviewBase.Transitions.Operator_Disabled,
                                    ReviewBase.Levels.Warn, ResourceStrings.FromMilliseconds(19711).Fmt(op.ID), null);

                            // Links the warning review to the operator that was disabled.
                            review.EventOriginUserURN = op.URN;

                            context.CurrentProvider.AddReview(review);
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Process one humongus query for all door schedule changes
        /// </summary>
        private void ProcessDoorSchedules()
        {
            using (ISession session = CreateSession())
            {
                DateTimeOffset now = DateTimeOffset.Now;

                var queryable = session.CreateLinqQuery<DoorSchedule>();

                // & binds tighter than |, so this is an OR of four cases. The plain InSchedule
                // case fetches every in-schedule row on each pass.
                var changed = queryable.Where(m => m.StartTime > now & m.State != DoorScheduleState.Pending
                    | m.StartTime <= now & m.EndTime >= now & m.State != DoorScheduleState.InSchedule
                    | m.State == DoorScheduleState.InSchedule
                    | m.EndTime <= now & m.State != DoorScheduleState.OutSchedule).ToList();

                // When nothing matches, UpdateDoorSchedules is skipped and no serializer is
                // created.
                if (changed.Any())
                {
                    UpdateDoorSchedules(session, now, changed);

                }
            }
        }

        /// <summary>
        /// Handle the state change of the door schedules
        /// </summary>
        /// <param name="session"></param>
        /// <param name="now"></param>
        /// <param name="schedules"></param>
        private void UpdateDoorSchedules(ISession session, DateTimeOffset now, List<DoorSchedule> schedules)
        {
            DBObjectXMLSerializer xml = new DBObjectXMLSerializer(session);


            foreach (var schedule in schedules.Where(x => x != null))
            {
                //This schedule has not started yet
                if (schedule.StartTime > now)
                {
                    schedule.State = DoorScheduleState.Pending;
                    session.Save(schedule);
                }
                //This schedule has ended
                else if (schedule.EndTime <= now)
                {
                    schedule.State = DoorScheduleState.OutSchedule;
                    session.Save(schedule);
                    QueueDoorActionReview(xml, schedule.Door, schedule);
                }
                else
                {
                    //This door is inside the schedule
                    bool changed = schedule.State != DoorScheduleState.InSchedule;
                    if (changed)
                    {
                        schedule.State = DoorScheduleState.InSchedule;
                        session.Save(schedule);
                    }
                    //Only Publish if object changed
                    QueueDoorStateReview(xml, schedule.Door, schedule, changed);
                }
            }
        }
    }
}
