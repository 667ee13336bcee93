/*
 * Saves a visit for a user. It loads the visit's configuration and the custom field that
 * identifies a person, then merges the submitted user with any existing visitor that has the same
 * field value. If the person has no active visit at the visit's time, their permissions are
 * replaced with the configured visiting group and a start and expiry window. It then refuses the
 * save if another visit of this visitor is checked in but not checked out. Otherwise it saves the
 * user and the visit, commits, and calls AcceptChanges on the visit graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Exceptions;
using static IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties;


namespace Singletons
{
    public partial class VisitorService
    {
        private VisitorManagerVisit SaveVisit(VisitorManagerVisit visit, User user)
        {
            ISession session = Connection.GetSession();
            VisitorManagementConfiguration visitorConfig = session.CreateLinqQuery<VisitorManagementConfiguration>()
                .Where(x => x.ID == visit.AssociatedVisitConfiguration.ID).FirstOrDefault();
            // The identifying field is looked up by the configuration's field ID, and its value is
            // read from the submitted user.
            CustomFieldDefinition cf = session.GetObject<CustomFieldDefinition>(visitorConfig.CustomField.ID);
            object personValue = user.CustomFieldAccessor.GetValue(cf.ID);
            ConvertCustomFieldValue(personValue, visitorConfig.CustomField);

            if (visit.Visitor == null)
            {
                throw new IntegritiException("Visit has no visitor with it!");
            }
            // Both the field value and the field ID are passed as strings to find an existing
            // visitor record.
            User visiting = GetVisitorByCustomField(personValue.ToString(), cf.ID.ToString()).Visitor;

            // On a match, the visit and user take the existing ID. Blank names are filled from the
            // stored record, and the identifying field value is reset on both the user and the
            // visitor.
            if (visiting != null)
            {
                visit.Visitor.ID = visiting.ID;
                user.FirstName = string.IsNullOrEmpty(user.FirstName) ? visiting.FirstName : user.FirstName;
                user.SecondName = string.IsNullOrEmpty(user.SecondName) ? visiting.SecondName : user.SecondName;
                user.ID = visiting.ID;
                user.CustomFieldAccessor.ResetValue(cf.ID);
                visit.Visitor.CustomFieldAccessor.ResetValue(cf.ID);
            }

            // This is evaluated before any permission changes. Only a new user with no existing
            // match still has ID 0.
            bool needsAddress = user.IsNew() && user.ID == 0;
            visit.AssociatedVisitConfiguration = visitorConfig;

            DateTimeOffset? activationTime = GetActivationTime(visit);
            // If the configuration has neither activation mode, the activation time is null and
            // the scheduled arrival is used instead.
            DateTimeOffset visitDateTime = activationTime ?? visit.ScheduledArrivalTime;
            bool hasActiveVisit = HasActiveVisit(user, visitDateTime);
            user.IsVisitor = true;

            // Permissions and the start and expiry window are only replaced when no visit is
            // already active. Otherwise the user keeps their current ones.
            if (!hasActiveVisit)
            {
                (PermissionGroup txVisitingPermissionGroup, List<UserPermission> txVisitingPermissions) = CalculatePermissionGroup(visitorConfig, visit.Visitor);
                DateTimeOffset? visitingPGExp = GetDeactivationTime(visit);

                user.Permissions.Clear();
                user.PrimaryPermissionGroup = txVisitingPermissionGroup;
                user.Permissions.AddRange(txVisitingPermissions);
                user.StartDateTime = activationTime;
                user.ExpiryDateTime = visitingPGExp;
                user.IsVisitor = true;
                // The visit is replaced by the object this call returns. Everything after this
                // line saves and returns that object.
                visit = CreateVisitFromDefaults(visit.AssociatedVisitConfiguration, VisitorDefaultSetOn.Saved, visit);
            }

            // The visit being saved is excluded by its ID, so re-saving a checked-in visit passes
            // this check.
            if (session.CreateLinqQuery<VisitorManagerVisit>().Where(x => x.Visitor.ID == user.ID && x.ID != visit.ID && x.CheckInTime != null && x.CheckOutTime == null).ToList().Any())
            {
                throw new IntegritiException("A visit for this visitor is already signed-in.");
            }

            if (needsAddress)
            {
                // The new user gets an ID allocated within its partition or controller, which is
                // cast to ushort.
                user.ID = ControllerIdAllocator.FindAllocatedId(session, (ushort)user.PartitionOrControllerID, user.GetType());
                session.Save(user);
                session.Save(visit);
            }
            else
            {
                session.Save(user);
                session.Save(visit);
            }

            // Commit happens only when the session has an open transaction.
            session.Transaction?.Commit();

            visit.AcceptChanges();
            visit.Visitor.AcceptChanges();
            visit.AssociatedVisitConfiguration.AcceptChanges();
            visit.AssociatedVisitConfiguration.CustomField.AcceptChanges();

            return visit;
        }

        private DateTimeOffset? GetActivationTime(VisitorManagerVisit visit)
        {
            switch (visit.AssociatedVisitConfiguration.ActivationTime)
            {
                case VisitorManagementConfiguration.VisitorActivationTime.OffsetTime:
                    DateTimeOffset fromNow = visit.ScheduledArrivalTime;
                    // For an arrival at 09:00 and an offset of -00:30, this returns 08:30 with the
                    // arrival's UTC offset.
                    return (DateTimeOffset?)fromNow.Add(visit.AssociatedVisitConfiguration.DefaultActivationOffsetTime);
                case VisitorManagementConfiguration.VisitorActivationTime.FixedTime:
                    fromNow = visit.ScheduledArrivalTime;
                    DateTime activationDate = fromNow.Date;
                    // For an arrival at 14:20 and a set time of 08:00, this gives 08:00 on the
                    // arrival's date. Because Date is an unspecified-kind DateTime, the local time
                    // zone offset is used rather than the arrival's offset.
                    return new DateTimeOffset(activationDate.Add(visit.AssociatedVisitConfiguration.DefaultSetActivationTime));
                default:
                    return null;
            }
        }

        private DateTimeOffset? GetDeactivationTime(VisitorManagerVisit visit)
        {
            switch (visit.AssociatedVisitConfiguration.DeactivationTime)
            {
                case VisitorManagementConfiguration.VisitorDeactivationTime.OffsetTime:
                    DateTimeOffset fromNow = visit.ScheduledDepatureTime;
                    return (DateTimeOffset?)fromNow.Add(visit.AssociatedVisitConfiguration.DefaultDeactivationOffsetTime);
                case VisitorManagementConfiguration.VisitorDeactivationTime.FixedTime:
                    fromNow = visit.ScheduledDepatureTime;
                    DateTime deactivationDate = fromNow.Date;
                    // This mirrors the activation logic but uses the scheduled departure. A null
                    // result leaves the user's expiry unset.
                    return new DateTimeOffset(deactivationDate.Add(visit.AssociatedVisitConfiguration.DefaultSetDeactivationTime));
                default:
                    return null;
            }
        }
    }
}
