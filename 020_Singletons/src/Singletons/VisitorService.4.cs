using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Integriti.Common;
using static IXLAVO.Integriti.DbObjects.VisitorManagementDefaultProperties;


namespace Singletons
{
    public partial class VisitorService
    {
        private VisitorManagerVisit SaveVisit(VisitorManagerVisit visit, User user)
        {
            ISession session = Connection.Session;
            VisitorManagementConfiguration visitorConfig = session.CreateLinqQuery<VisitorManagementConfiguration>()
                .Where(x => x.ID == visit.AssociatedVisitConfiguration.ID).FirstOrDefault();
            CustomFieldDefinition cf = session.GetObject<CustomFieldDefinition>(visitorConfig.AssociatedCustomPersonField.ID);
            object personValue = user.CustomFields[cf.Name];
            ConvertCustomFieldValue(personValue, visitorConfig.AssociatedCustomPersonField);

            if (visit.Visitor == null)
            {
                throw new IntegritiException("Visit has no visitor with it!");
            }
            User visiting = GetVisitorByCustomField(cf.Name, personValue.ToString()).User;

            if (visiting != null)
            {
                // The visit is merged onto the existing person, and submitted names win unless
                // they are empty.
                visit.Visitor.ID = visiting.ID;
                user.FirstName = string.IsNullOrEmpty(user.FirstName) ? visiting.FirstName : user.FirstName;
                user.LastName = string.IsNullOrEmpty(user.LastName) ? visiting.LastName : user.LastName;
                user.ID = visiting.ID;
                // The matching field is already stored on that person, so it is not written again.
                user.CustomFields.Remove(cf.Name);
                visit.Visitor.CustomFields.Remove(cf.Name);
            }

            // Taken before saving, while IsNew still reflects whether the user has been stored.
            bool needsAddress = user.IsNew && user.Address == 0;
            visit.AssociatedVisitConfiguration = visitorConfig;

            DateTimeOffset? activationTime = GetActivationTime(visit);
            // Without an activation time, the visit's creation time is used to test for an
            // overlapping active visit.
            DateTimeOffset visitDateTime = activationTime ?? visit.CreatedAt;
            bool hasActiveVisit = HasActiveVisit(user, visitDateTime);
            user.IsVisitor = true;

            // Permissions and the access window are granted only when no visit is active at that
            // time; otherwise the user's current access is kept.
            if (!hasActiveVisit)
            {
                (PermissionGroup txVisitingPermissionGroup, List<UserPermission> txVisitingPermissions) = GetVisitorPermissions(visitorConfig, visit.Visitor);
                DateTimeOffset? visitingPGExp = GetDeactivationTime(visit);

                // Clearing first leaves only the visitor permissions, dropping anything the
                // submitted user carried.
                user.Permissions.Clear();
                user.AssociatedPermissionGroup = txVisitingPermissionGroup;
                user.AddPermissions(txVisitingPermissions);
                user.AccessStartDate = activationTime;
                user.AccessExpiryDate = visitingPGExp;
                user.IsVisitor = true;
                visit = CreateVisitFromDefaults(visit.AssociatedVisitConfiguration, VisitorDefaultSetOn.SignIn, visit);
            }

            if (user.ActiveVisits.Any())
            {
                throw new IntegritiException("A visit for this visitor is already signed-in.");
            }

            if (needsAddress)
            {
                // The controller address is allocated within the user's customer, whose ID must
                // fit in a ushort.
                user.SetAddress(ControllerIdAllocator.FindAllocatedId(session, (ushort)user.CustomerID, user.GetType()));
                session.Save(user);
                session.Save(visit);
            }
            else
            {
                session.Save(user);
                session.Save(visit);
            }

            // User and visit are committed together.
            session.Commit();

            VisitorManagerVisit ret = visit.AcceptEntityChanges();
            User visitorPerson = visit.Visitor.AcceptEntityChanges();
            VisitorManagementConfiguration config = visit.AssociatedVisitConfiguration.AcceptEntityChanges();
            CustomFieldDefinition cfd = visit.AssociatedVisitConfiguration.AssociatedCustomPersonField.AcceptEntityChanges();

            return visit;
        }

        private DateTimeOffset? GetActivationTime(VisitorManagerVisit visit)
        {
            switch (visit.AssociatedVisitConfiguration.VisitorActivationTimeProp)
            {
                case VisitorManagementConfiguration.VisitorActivationTime.AsAmount:
                    DateTimeOffset fromNow = visit.CreatedAt;
                    // AsAmount counts from the moment the visit was created; e.g. created at 09:00
                    // with a 30-minute offset activates at 09:30.
                    return (DateTimeOffset?)fromNow.Add(visit.AssociatedVisitConfiguration.VisitorActivationTimeAsOffset);
                case VisitorManagementConfiguration.VisitorActivationTime.AtTime:
                    fromNow = visit.CreatedAt;
                    DateTime activationDate = fromNow.Date;
                    // AtTime keeps the creation date and replaces the time of day. A 17:00 setting
                    // on a visit created at 14:20 gives 17:00 that day. It is not moved to the
                    // next day if that hour has already passed. The offset comes from the local
                    // zone, not from CreatedAt.
                    return new DateTimeOffset(activationDate.Add(visit.AssociatedVisitConfiguration.VisitorActivationTimeAtTime));
                default:
                    // With no activation rule, null leaves the access start unbounded.
                    return null;
            }
        }

        private DateTimeOffset? GetDeactivationTime(VisitorManagerVisit visit)
        {
            switch (visit.AssociatedVisitConfiguration.VisitorDeactivationTimeProp)
            {
                case VisitorManagementConfiguration.VisitorDeactivationTime.AsAmount:
                    DateTimeOffset fromNow = visit.StartTime;
                    // Deactivation counts whole minutes from StartTime, not CreatedAt; e.g.
                    // StartTime 10:00 plus 120 gives 12:00.
                    return (DateTimeOffset?)fromNow.AddMinutes(visit.AssociatedVisitConfiguration.VisitorDeactivationTimeAsOffset);
                case VisitorManagementConfiguration.VisitorDeactivationTime.AtTime:
                    fromNow = visit.StartTime;
                    DateTime deactivationDate = fromNow.Date;
                    return new DateTimeOffset(deactivationDate.Add(visit.AssociatedVisitConfiguration.VisitorDeactivationTimeAtTime));
                default:
                    return null;
            }
        }
    }
}
